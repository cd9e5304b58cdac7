/*
 * Forwards trigger contacts with the first collider carrying matchingTag to its listener. Later
 * matches are ignored until that object leaves, and only its exit is reported.
 */
using UnityEngine;

public class Detector : MonoBehaviour {

    public DetectorListener listener;
    public string matchingTag;
    private GameObject matchingObject;

    public void OnTriggerEnter2D(Collider2D collider) {
        if (collider.CompareTag(matchingTag) && matchingObject == null) {
            matchingObject = collider.gameObject;
            listener.OnDetectorEnter(matchingObject);
        }
    }

    public void OnTriggerExit2D(Collider2D collider) {
        if (collider.gameObject == matchingObject) {
            listener.OnDetectorExit(matchingObject);
            matchingObject = null;
        }
    }
}
