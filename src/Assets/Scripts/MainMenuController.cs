/*
 * Runs the menu: it shows the last and best scores, starts the Game scene and quits on Escape.
 * Scores live in static fields, so they survive scene loads but not an application restart.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour {

    static public int lastScore;
    static public int highScore;

    public Text lastScoreLabel, highScoreLabel;

    public void Start() {
        if (highScoreLabel != null) {
            highScoreLabel.text = highScore.ToString();
        }
        if (lastScoreLabel != null) {
            lastScoreLabel.text = lastScore.ToString();
        }
    }
    
    public void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            ExitGame();
        }
    }

    /// <summary>
    /// A tie with the high score leaves it unchanged.
    /// </summary>
    static public void RegisterScore(int score) {
        lastScore = score;
        if (score > highScore) {
            highScore = score;
        }
    }

    public void StartGame() {
        SceneManager.LoadScene("Game");
    }

    public void ExitGame() {
        Application.Quit();
    }
}
