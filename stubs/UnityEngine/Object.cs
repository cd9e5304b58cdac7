// Stand-in for the Unity engine: the object model (objects, components, the transform hierarchy).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public override bool Equals(object other) {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj) {
            // Only GameObjects are accepted; destroying a component throws InvalidCastException
            // here, while Unity removes just that component.
            Engine.toDestroy.Add((GameObject)obj);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            GameObject copy = Copy(original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            List<GameObject> tree = Engine.Tree(copy);
            Engine.objects.AddRange(tree);
            foreach (GameObject go in tree) {
                foreach (Component c in go.components) {
                    Engine.Send(c, "Awake");
                }
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent) {
            var go = new GameObject(original.name);
            go.tag = original.tag;
            go.components.Clear();
            foreach (Component c in original.components) {
                // MemberwiseClone copies fields shallowly, so references to objects inside the
                // prefab still point to the prefab's own objects; Unity remaps them to the copies.
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = go;
                go.components.Add(clone);
            }
            go.transform = (Transform)go.components[0];
            go.transform.children = new List<Transform>();
            go.transform.parent = parent;
            foreach (Transform child in original.transform.children) {
                Copy(child.gameObject, go.transform);
            }
            return go;
        }

        public static T FindObjectOfType<T>() where T : Object {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object {
            var found = new List<T>();
            foreach (GameObject go in Engine.objects) {
                foreach (Component c in go.components) {
                    if (c is T t) found.Add(t);
                }
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();

        public Transform transform { get; internal set; }

        // An object made while a scene is built belongs to that scene; one made outside is an asset (a prefab).
        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            if (Engine.building) Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() {
            // Unlike Unity, no Awake is sent when a component is added.
            var c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() {
            foreach (Component c in components) {
                if (c is T t) return t;
            }
            return default(T);
        }
    }

    public class Component : Object {
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get { return gameObject.transform; }
        }

        public override string name {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public bool CompareTag(string tag) {
            return gameObject.tag == tag;
        }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component {
        /// <summary>
        /// This is a plain field, so changing it triggers no OnEnable or OnDisable as in Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        public void StartCoroutine(IEnumerator routine) {
            Engine.StartCoroutine(this, routine);
        }
    }

    public class ScriptableObject : Object {
    }

    // No rotation maths: the scripts only reset the rotation.
    public class Transform : Component {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent {
            get { return parentTransform; }
            // The local position is kept, so the world position moves; Unity's parent setter keeps
            // the world position instead.
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        internal Vector3 lossyScale {
            get { return parent == null ? localScale : Scale(parent.lossyScale, localScale); }
        }

        public Vector3 position {
            get { return parent == null ? localPosition : parent.position + Scale(parent.lossyScale, localPosition); }
            set {
                if (parent == null) {
                    localPosition = value;
                    return;
                }
                Vector3 scale = parent.lossyScale, offset = value - parent.position;
                localPosition = new Vector3(Divide(offset.x, scale.x), Divide(offset.y, scale.y), Divide(offset.z, scale.z));
            }
        }

        public Transform Find(string name) {
            // Only direct children are matched by exact name; Unity also accepts paths separated
            // by "/".
            return children.Find(child => child.name == name);
        }

        public void Translate(float x, float y, float z) {
            Translate(new Vector3(x, y, z));
        }

        public void Translate(Vector3 translation) {
            position += translation;
        }

        static float Divide(float a, float b) {
            return b == 0 ? 0 : a / b;
        }

        static Vector3 Scale(Vector3 a, Vector3 b) {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }
    }
}
