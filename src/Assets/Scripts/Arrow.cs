/*
 * Shows a charging arrow sprite. Hold reveals it on the first call, mirrored when flipped, and
 * grows it on every call; Release hides it.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {

    public Constants constants;

    private Vector3 initialScale;
    private SpriteRenderer sprite;

	void Start () {
        initialScale = transform.localScale;
        sprite = GetComponent<SpriteRenderer>();
        sprite.enabled = false;
	}

    public void Hold(bool flipped, float dt) {
        if (!sprite.enabled) {
            sprite.enabled = true;
            // The scale restarts from the initial one only when the sprite was hidden, so each
            // charge starts small.
            transform.localScale = new Vector3(initialScale.x * (flipped ? -1 : 1), initialScale.y, initialScale.z);
        }
        // The x growth keeps the sign of the mirroring, so the arrow lengthens in its facing
        // direction.
        transform.localScale += new Vector3(flipped ? -1 : 1, 1, 1) * dt * constants.ARROW_SCALE_SPEED;
    }

    public void Release() {
        if( sprite != null ) sprite.enabled = false;
    }
}
