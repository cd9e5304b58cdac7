/*
 * Scrolls the object down each frame at localScale.y divided by depth units per second, so deeper
 * layers move slower.
 */
using UnityEngine;

public class Parallax : MonoBehaviour {

    public float depth = 1;

	void Start () {
	
	}
	
	void Update () {
        var speed = -transform.localScale.y / depth * Time.deltaTime;
        transform.Translate(new Vector3(0, speed, 0));
    }
}
