using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One test a job (shared/JOBS.md), through the scenes the host builds, with keys fed as its typed commands feed them.
public class JobTests {
    static void Load(string scene, params string[] switches) {
        Random.InitState(1);
        Scenes.Setup(switches);
        SceneManager.LoadScene(scene);
        Engine.Run(0.02f);
    }

    static void Hold(string key, float seconds) {
        Program.Press(key, true);
        Engine.Run(seconds);
        Program.Press(key, false);
    }

    static bool InScene<T>() where T : Object {
        return Object.FindObjectOfType<T>() != null;
    }

    static GameController Game(params string[] switches) {
        Load("Game", switches);
        return Object.FindObjectOfType<GameController>();
    }

    static Rocket FindRocket(string name) {
        foreach (Rocket r in Object.FindObjectsOfType<Rocket>()) {
            if (r.transform.parent.name == name) return r;
        }
        return null;
    }

    [Fact]
    public void IntroOpensTheMainMenu() {
        Load("Intro");
        Engine.Run(0.04f);
        Assert.True(InScene<MainMenuController>());
    }

    [Fact]
    public void MenuShowsLastAndHighScore() {
        MainMenuController.highScore = 0;
        MainMenuController.RegisterScore(120);
        MainMenuController.RegisterScore(80);
        Load("MainMenu");
        var menu = Object.FindObjectOfType<MainMenuController>();
        Assert.Equal("80", menu.lastScoreLabel.text);
        Assert.Equal("120", menu.highScoreLabel.text);
    }

    [Fact]
    public void StartButtonOpensTheGame() {
        Load("MainMenu");
        Scenes.Click("Start");
        Engine.Run(0.02f);
        Assert.True(InScene<GameController>());
    }

    [Fact]
    public void ExitButtonAndEscapeQuit() {
        Load("MainMenu");
        Scenes.Click("Exit");
        Assert.False(Engine.Run(0.02f));
        Load("MainMenu");
        Hold("escape", 0.04f);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ScoreShowsTheHeightAndTheCameraClimbs() {
        GameController g = Game("debugDisableGameOver");
        Engine.Run(0.5f);
        Assert.Equal(g.CurrentHeight + "m", g.scoreLabel.text);
        Assert.True(g.CurrentHeight > 0);
        Assert.Equal(5, g.transform.position.y);
        g.player.transform.position = new Vector3(0.49f, 9.8f);
        Engine.Run(0.1f);
        Assert.True(g.transform.position.y > 5.1f);
        float y = g.transform.position.y;
        Engine.Run(10);
        Assert.True(g.transform.position.y > y + 10);
        Assert.True(g.camera.backgroundColor.b < 1);
        Assert.True(g.starParticles.material.color.a > 0);
    }

    [Fact]
    public void LanesLaunchRocketsWhenTheirSpawnPointIsFree() {
        GameController g = Game("debugDisableGameOver");
        Transform start = FindRocket("StartRocket").transform.parent;
        start.position = new Vector3(-2, -2);
        Engine.Run(0.8f);
        Assert.Null(FindRocket("LaneA-Rocket1"));
        Rocket b = FindRocket("LaneB-Rocket1");
        Assert.InRange(b.transform.parent.localScale.y, 1.4f, 2.6f);
        Assert.True(b.VerticalSpeed > g.constants.ROCKET_SPEED);
        start.position = new Vector3(-10, -2);
        Engine.Run(1.2f);
        Assert.NotNull(FindRocket("LaneA-Rocket1"));
        g.constants.OFFSCREEN_DISTANCE = 3;
        Engine.Run(3);
        Assert.True(FindRocket("LaneB-Rocket1") == null);
    }

    [Fact]
    public void PlayerRidesFlipsAndJumps() {
        GameController g = Game();
        Player p = g.player;
        Rocket start = FindRocket("StartRocket");
        Assert.True(p.CurrentRocket == start);
        Hold("space", 0.1f);
        Engine.Run(0.04f);
        Assert.Equal(-0.49f, p.transform.position.x, 3);
        Program.Press("space", true);
        Engine.Run(0.4f);
        Assert.True(p.arrow.GetComponent<SpriteRenderer>().enabled);
        Assert.True(p.arrow.transform.localScale.y > 1);
        Program.Press("space", false);
        Engine.Run(0.1f);
        Assert.False(p.IsOnRocket);
        Assert.True(p.transform.position.x < -0.8f);
        Assert.Equal(g.constants.GRAVITY_SCALE, p.GetComponent<Rigidbody2D>().gravityScale);
        Hold("escape", 0.02f);
        p.transform.position = new Vector3(0.1f, 2);
        p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Engine.Run(0.1f);
        Assert.True(p.transform.position.x > 0.2f);
    }

    [Fact]
    public void AirJumpsSpendOxygenWhichRefillsAt400m() {
        GameController g = Game("debugDisableGameOver");
        Player p = g.player;
        Image bar = p.oxygenDisplay.GetComponent<Image>();
        Assert.False(bar.enabled);
        Engine.Run(21);
        Assert.Equal(1, p.oxygen);
        Assert.True(bar.enabled);
        Assert.True(p.oxygenDisplay.GetComponent<Scrollbar>().value > 0.9f);
        Hold("space", 0.4f);
        Engine.Run(0.1f);
        Assert.False(p.IsOnRocket);
        for (int i = 0; i < 5; i++) {
            Hold("space", 0.04f);
            Engine.Run(0.04f);
            Assert.Equal(System.Math.Max(0, 0.75f - i * 0.25f), p.oxygen);
        }
    }

    [Fact]
    public void PropsSpawnDriftAndGo() {
        Game("debugDisableGameOver");
        Engine.Run(2);
        Assert.DoesNotContain(Object.FindObjectsOfType<Parallax>(), prop => prop.name == "Moon(Clone)");
        Engine.Run(2);
        Parallax moon = Assert.Single(Object.FindObjectsOfType<Parallax>(), prop => prop.name == "Moon(Clone)");
        float y = moon.transform.position.y;
        Engine.Run(1);
        Assert.Single(Object.FindObjectsOfType<Parallax>(), prop => prop.name == "Moon(Clone)");
        Assert.True(moon.transform.position.y < y);
        foreach (Parallax prop in Object.FindObjectsOfType<Parallax>()) {
            Assert.InRange(prop.transform.position.x, -2.8f, 2.8f);
            Assert.InRange(Mathf.Abs(prop.transform.localScale.x), 0.8f, 1.2f);
        }
        Assert.Contains(Object.FindObjectsOfType<Parallax>(), prop => prop.name == "Cloud(Clone)");
        Object.FindObjectOfType<PropSpawner>().constants.OFFSCREEN_DISTANCE = 1;
        Engine.Run(0.5f);
        Assert.True(moon == null);
    }

    [Fact]
    public void GameOverRegistersTheScoreAndShowsTheMenu() {
        GameController g = Game();
        Engine.Run(0.5f);
        Hold("escape", 0.02f);
        Assert.Equal(1.5f, g.scoreLabel.transform.parent.localScale.x);
        int score = g.CurrentHeight;
        Engine.Run(1.9f);
        Assert.True(InScene<GameController>());
        Engine.Run(0.2f);
        Assert.Equal(score.ToString(), Object.FindObjectOfType<MainMenuController>().lastScoreLabel.text);

        Game();
        Engine.Run(7);
        Assert.True(InScene<MainMenuController>());
        Game("debugDisableGameOver");
        Engine.Run(7);
        Assert.True(InScene<GameController>());
        Game("debugRestartOnGameOver");
        Hold("escape", 0.02f);
        Engine.Run(2.1f);
        Assert.True(InScene<GameController>());
        Assert.True(Time.timeSinceLevelLoad < 0.5f);
    }

    [Fact]
    public void AIPlaysOnlyWithItsSwitch() {
        Game();
        Assert.False(InScene<AIPlayer>());
        GameController g = Game("debugAIBasedGeneration", "debugDisableGameOver");
        AIPlayer ai = Object.FindObjectOfType<AIPlayer>();
        Engine.Run(0.1f);
        Assert.StartsWith("LaneA-Rocket", ai.CurrentRocket.transform.parent.name);
        Engine.Run(10);
        Assert.InRange(ai.transform.position.y - g.transform.position.y, -6, 6);
    }
}
