/*
 * Fires one-off events when the game height first passes a threshold; here, it refills the
 * player's oxygen to 1 at height 400.
 */
using UnityEngine;

public class GameTriggers : MonoBehaviour
{

    private GameController g;
    private Player p;
    private float lastTrigger;


    private void Start() {
        g = FindObjectOfType<GameController>();
        p = FindObjectOfType<Player>();
    }

    private void Update() {
        if (Trigger(400)) {
            Debug.Log("Trigger: Oxygen");
            p.oxygen = 1;
        }
    }

    /// <summary>
    /// Returns true once, on the first call where the height is exceeded, then remembers that
    /// height. Any threshold at or below the last fired one never fires again.
    /// </summary>
    private bool Trigger(float height) {
        if (lastTrigger < height && g.CurrentHeight > height) {
            lastTrigger = height;
            return true;
        } else {
            return false;
        }
    }
}
