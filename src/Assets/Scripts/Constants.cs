/*
 * Holds tuning values in an editor-created asset, plus helpers derived from them. GetValueInRange
 * turns a three-point range into a value that follows the current height.
 */
using UnityEngine;

[CreateAssetMenu]
public class Constants : ScriptableObject {

    public Gradient SKY_COLORS, STAR_COLORS;

    [Header("Game")]
    public float BOOST_DURATION = 1; // In seconds
    public float SCROLLING_SPEED = 1.5f; // In u/s
    public float CAMERA_DEATH_MARGIN = 1f; // In units
    public float CAMERA_TRACKING_MARGIN = 0.5f; // In units
    public float CAMERA_TRACKING_SPEED = 5;
    public float OFFSCREEN_DISTANCE = 70;

    [Header("Rocket")]
    public float ROCKET_SPEED = 3.5f; // In u/s
    public float BOUNCE_FORCE = 30f;

    [Header("Player")]
    public float PLAYER_WIDTH = 0.24f;
    public float SLIDING_SPEED = 1f; // In u/s
    public float JUMP_MIN_DELAY = 0.25f; // In seconds
    public float JUMP_INITIAL_FORCE = 120f;
    public float JUMP_MAX_FORCE = 350f;
    public float JUMP_MIX_TO_MAX_SECONDS = 1;
    public float JUMP_VERTICAL_MULT = 2;
    public float AIR_JUMP_FORCE = 160f;
    public float AIR_JUMP_HORIZONTAL_MULT = 2;
    public float AIR_JUMP_COST = 0.25f; // In percentages of maximum oxygen
    public float GRAVITY_SCALE = 1.5f;

    /// <summary>
    /// This is the vertical speed of a body sliding on a moving rocket, added to the rocket's own
    /// speed in Player.Stick. With the defaults it is 1.5 - 3.5 - 1 = -3 u/s.
    /// </summary>
    public float AbsSlidingSpeed {
        get {
            return SCROLLING_SPEED - ROCKET_SPEED - SLIDING_SPEED;
        }
    }

    /// <summary>
    /// This is the charge gain per second of holding; the defaults give (350 - 120) / 1 = 230.
    /// </summary>
    public float JumpForcePerSecond {
        get { return (JUMP_MAX_FORCE - JUMP_INITIAL_FORCE) / JUMP_MIX_TO_MAX_SECONDS; }
    }

    [Header("Arrow")]
    public float ARROW_SCALE_SPEED = 0.01f;

    [Header("Level")]
    public float LX_HEIGHT = 100; // In Mu
    public float LY_HEIGHT = 1000; // In Mu
    public float LZ_HEIGHT = 2000; // In Mu
    public float SKY_COLORS_END_HEIGHT = 2000; // In Mu
    /// <summary>
    /// x, y and z are the values at the LX, LY and LZ heights, as read by GetValueInRange.
    /// </summary>
    public Vector3 DELAY_LANE_SPAWNS = new Vector3(1, 3, 4); // In seconds
    public Vector3 ROCKET_SCALE_RANGE = new Vector3(2, 1.5f, 0.9f);

    /// <summary>
    /// Lerps from x to y between LX and LY, and from y to z between LY and LZ. Mathf.Lerp clamps
    /// its factor, so heights below LX give x. For example, DELAY_LANE_SPAWNS at height 550 gives a
    /// factor of (550-100)/900 = 0.5 and a value of 2, which a randomization factor of 0.2 then
    /// scales by a random 0.8 to 1.2.
    /// </summary>
    public float GetValueInRange(Vector3 range, float currentHeight, float randomizationFactor = 0 /* 0 to 1 */) {
        float r = range.x;
        if (currentHeight < LY_HEIGHT) {
            r = Mathf.Lerp(range.x, range.y, (currentHeight - LX_HEIGHT) / (LY_HEIGHT - LX_HEIGHT));
        } else if (currentHeight < LZ_HEIGHT) {
            r = Mathf.Lerp(range.y, range.z, (currentHeight - LY_HEIGHT) / (LZ_HEIGHT - LY_HEIGHT));
        } else {
            r = range.z;
        }
        return (1 + Random.Range(-randomizationFactor, randomizationFactor)) * r;
    }
}
