/*
 * Runs once in Awake and randomly mirrors the object on each enabled axis with even odds. When
 * scaleRange.x is non-negative, it then multiplies the whole scale by a random factor between
 * scaleRange.x and scaleRange.y.
 */
using UnityEngine;

public class SpriteRandomizer : MonoBehaviour {

    private SpriteRenderer s;
    public bool flippableX;
    public bool flippableY;
    public Vector2 scaleRange;

    void Awake() {
        s = GetComponent<SpriteRenderer>();

        if (flippableX) {
            transform.localScale = new Vector3((transform.localScale.x * (Random.Range(0f,1f) < 0.5f ? -1f : 1f)), transform.localScale.y, 1);
        }

        if (flippableY) {
            transform.localScale = new Vector3(transform.localScale.x, (transform.localScale.y * (Random.Range(0f, 1f) < 0.5f ? -1f : 1f)), 1);
        }

        if (scaleRange.x >= 0) {
            transform.localScale *= Random.Range(scaleRange.x, scaleRange.y);
        }
    }
}
