/*
 * Runs one play session: it scrolls this object (which holds the camera) upward, grows the score
 * from elapsed time, keeps the player in view and ends the run when the player drops below the
 * view. Start fills boostRemaining, and Update counts it down to zero. Scrolling and background
 * refreshes only start once it reaches zero. Game over runs once: it kills the player, then after
 * two seconds records the floored score and loads a scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

    public Constants constants;
    public Text scoreLabel;
    float score;
    bool gameOver;
    public float CameraSize {
        get {
            return camera.orthographicSize;
        }
    }
    public int CurrentHeight {
        get {
            return Mathf.FloorToInt(score);
        }
    }

    float boostRemaining;
    public float BoostFactor {
        // For example, 1.5 seconds of boost left gives 1 + 2.5 = 3.5, and no boost left gives 1.
        get { return 1 + (boostRemaining > 0 ? boostRemaining + 1 : 0); }
    }

    [Header("Debug")]
    public bool debugDisableGameOver;
    public bool debugRestartOnGameOver;
    public bool debugAIBasedGeneration;


	void Start () {
        boostRemaining = constants.BOOST_DURATION;
        transform.position = new Vector3(0, CameraSize);
        RefreshBackground();
	}

    public new Camera camera;
    public Player player;
    public ParticleSystemRenderer starParticles;

    void Update() {
        // Checking for exactly zero works because the countdown below is clamped to 0 by
        // Mathf.Max.
        if (boostRemaining == 0) {
            transform.Translate(0, constants.SCROLLING_SPEED * Time.deltaTime, 0);
            // Refreshes the sky only on every fifth frame.
            if (Time.frameCount % 5 == 0) {
                RefreshBackground();
            }
        }

        if (!gameOver) {
            // The rate grows with time: 5 seconds in, each frame adds (10 + 5) * deltaTime.
            score += Time.deltaTime * (10 + Time.timeSinceLevelLoad);
            scoreLabel.text = CurrentHeight + "m";
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            GameOver();
        }

        // Death on camera bottom border crossing
        if (transform.position.y - player.transform.position.y > camera.orthographicSize + constants.CAMERA_DEATH_MARGIN && !debugDisableGameOver) {
            GameOver();
        }
        // Camera catch up when player rises above some range
        else {
            if (player.transform.position.y - transform.position.y > camera.orthographicSize - constants.CAMERA_TRACKING_MARGIN) {
                transform.Translate(new Vector3(0, Time.deltaTime * constants.CAMERA_TRACKING_SPEED));
            }
        }

        if (boostRemaining > 0) {
            boostRemaining = Mathf.Max(0, boostRemaining - Time.deltaTime);
        }

    }

    private void RefreshBackground() {
        // Heights up to 100 give factor 0, and the factor is held at 1 once height passes 100 by
        // SKY_COLORS_END_HEIGHT.
        float factor = Mathf.Clamp((CurrentHeight - 100) / constants.SKY_COLORS_END_HEIGHT, 0, 1);
        camera.backgroundColor = constants.SKY_COLORS.Evaluate(factor);
        starParticles.material.color = constants.STAR_COLORS.Evaluate(factor);
    }

    private void GameOver() {
        // Escape or staying below the camera can call this on many frames, so the guard stops the
        // label scale from compounding.
        if (!gameOver) {
            gameOver = true;
            scoreLabel.transform.parent.localScale *= 1.5f;
            player.Kill();
            StartCoroutine(DoGameOver());
        }
    }


    private IEnumerator DoGameOver() {
        yield return new WaitForSeconds(2);

        MainMenuController.RegisterScore(Mathf.FloorToInt(score));

        if (debugRestartOnGameOver) {
            SceneManager.LoadScene("Game");
        } else {
            SceneManager.LoadScene("MainMenu");
        }
    }
}
