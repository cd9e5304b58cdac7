// Stand-in for the Unity engine: the components the scripts call, with their state only (no renderer, no UI drawing).
using System.Collections.Generic;

namespace UnityEngine {
    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1;
        internal Vector2 force;

        public void AddForce(Vector2 force) {
            this.force += force;
        }
    }

    public class Collider2D : Behaviour {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D {
    }

    public class Collision2D {
        public GameObject gameObject;
        public Transform transform;
        public Rigidbody2D rigidbody;

        internal Collision2D(Collider2D other) {
            gameObject = other.gameObject;
            transform = other.transform;
            rigidbody = other.GetComponent<Rigidbody2D>();
        }
    }

    public class SpriteRenderer : Behaviour {
        public Color color = new Color(1, 1, 1);
    }

    public class Material : Object {
        public Color color = new Color(1, 1, 1);
    }

    public class ParticleSystemRenderer : Component {
        public Material material = new Material();
    }

    public class Camera : Behaviour {
        public float orthographicSize = 5;
        public Color backgroundColor;
    }

    public struct AnimatorStateInfo {
    }

    public class StateMachineBehaviour : ScriptableObject {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        }
    }

    // One state: the host lists its behaviours; the Animator enters it on its first frame.
    public class Animator : Behaviour {
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        bool entered;

        void Update() {
            if (!entered) {
                entered = true;
                behaviours.ForEach(b => b.OnStateEnter(this, new AnimatorStateInfo(), 0));
            }
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text;
    }

    public class Image : Behaviour {
    }

    public class Scrollbar : Behaviour {
        public float value;
    }
}
