/*
 * Spawns rockets at this lane's x position on a countdown that runs faster under the controller's
 * boost factor and pauses while the detector reports the lane busy. Each successful spawn resets
 * the countdown and picks a vertical scale, both taken from constants ranges at the current
 * height.
 */
using UnityEngine;

public class RocketLane : DetectorListener {

    public Constants constants;
    public GameObject rocketPrefab;
    public float initialOffset;

    private bool laneBusy;
    private float nextCheck;
    private float remainingDelay;
    private GameController g;
    private Rocket lastCreatedRocket;

    public void Start() {
        g = FindObjectOfType<GameController>();
        // The first countdown adds initialOffset to a spawn-delay value.
        remainingDelay = initialOffset + constants.GetValueInRange(constants.DELAY_LANE_SPAWNS, 10f, 0.1f);
    }

    public void FixedUpdate () {
        if (!laneBusy) {
            if (remainingDelay < 0) {
                GenerateRocket(transform.position.y);
            } else {
                remainingDelay -= Time.fixedDeltaTime * g.BoostFactor;
            }
        }
    }

    public override void OnDetectorEnter(GameObject rocket) {
        laneBusy = true;
    }

    public override void OnDetectorExit(GameObject rocket) {
        laneBusy = false;
    }

    private int i = 1;
    public Rocket GenerateRocket(float y) {
        // Spawns only if no rocket exists yet or the last one's bottom is above y, so rockets do
        // not overlap. Otherwise it returns null without resetting the delay, and FixedUpdate
        // retries every step.
        if (lastCreatedRocket == null || lastCreatedRocket.BottomY > y) {
            GameObject rocket = Instantiate(rocketPrefab, new Vector3(transform.position.x, y), Quaternion.identity);
            // i gives each of this lane's rockets a distinct name.
            rocket.name = gameObject.name + "-Rocket" + i++;
            
            lastCreatedRocket = rocket.transform.Find("RocketMain").GetComponent<Rocket>();
            rocket.transform.Find("RocketMain").name = rocket.name + "-Main";
            rocket.transform.localScale = new Vector3(1f, constants.GetValueInRange(constants.ROCKET_SCALE_RANGE, g.CurrentHeight, 0.3f));

            remainingDelay = constants.GetValueInRange(constants.DELAY_LANE_SPAWNS, g.CurrentHeight, 0.2f);

            return lastCreatedRocket;
        }
        return null;
    }
}
