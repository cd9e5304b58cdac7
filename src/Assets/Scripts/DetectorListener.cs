/*
 * Base for components that are told when a Detector gains or loses its matched object.
 */
using UnityEngine;

public abstract class DetectorListener : MonoBehaviour {
    public abstract void OnDetectorEnter(GameObject rocket);
    public abstract void OnDetectorExit(GameObject rocket);
}
