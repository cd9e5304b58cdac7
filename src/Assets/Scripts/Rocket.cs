/*
 * Moves a 2D rigidbody straight upward at a speed scaled by the game controller's boost factor,
 * and removes the whole rocket once it drifts too far vertically from the controller. While a
 * Player touches it, it pushes that player sideways away from its centre. The Left, Right and
 * Bottom child transforms, found in Start, supply the edge coordinates that the properties return.
 */
using UnityEngine;

public class Rocket : MonoBehaviour {

    public Constants constants;
    private Rigidbody2D r;
    private GameController g;
    private Transform left;
    private Transform right;
    private Transform bottom;
    public bool isStatic;
    public bool ignoreBoost;

    // Use this for initialization
    void Start () {
        g = FindObjectOfType<GameController>();
        r = GetComponent<Rigidbody2D>();
        left = transform.Find("Left");
        right = transform.Find("Right");
        bottom = transform.Find("Bottom");
		
	}
	
	void FixedUpdate () {
        if (!isStatic) {
            // A static rocket's velocity is left untouched, and ignoreBoost fixes the multiplier
            // at 1.
            r.velocity = new Vector2(0, constants.ROCKET_SPEED * (ignoreBoost ? 1f : g.BoostFactor));
        }
        
        if (Mathf.Abs(transform.position.y - g.transform.position.y) > constants.OFFSCREEN_DISTANCE) {
            // This destroys the parent, so the whole prefab instance goes, not just this child.
            Destroy(gameObject.transform.parent.gameObject);
        }
    }

    private void OnCollisionStay2D(Collision2D collision) {
        if (collision.gameObject.tag == "Player") {
            // A player exactly level in x is pushed left (-1).
            int direction = transform.position.x < collision.transform.position.x ? 1 : -1;
            collision.rigidbody.AddForce(new Vector2(direction * constants.BOUNCE_FORCE, 0));
        }
    }

    public float LeftX {
        get {
            return left.position.x;
        }
    }

    public float RightX {
        get {
            return right.position.x;
        }
    }

    public float BottomY {
        get {
            return bottom.position.y;
        }
    }

    public float VerticalSpeed {
        get {
            return r.velocity.y;
        }
    }
}
