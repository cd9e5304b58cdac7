// Does Unity's part for the scripts: no scene files, the Intro, MainMenu and Game scenes are built here in code,
// with the assets they read (Constants, Database, prefabs); sprites stay blank.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes {
    static Constants constants;
    static Database database;
    static GameObject rocketPrefab;
    static string[] switches;
    /// <summary>
    /// Maps a button name to its GameObject and the action to run. The MainMenu builder overwrites
    /// the entries each time that scene loads, and the entries outlive the scene.
    /// </summary>
    static Dictionary<string, (GameObject button, System.Action press)> buttons = new Dictionary<string, (GameObject, System.Action)>();

    // Makes the assets anew (outside any scene, so they stay assets) and tells SceneManager what each scene holds.
    public static void Setup(params string[] args) {
        // Resets the engine and input state so Setup can start a fresh run even after an earlier
        // one.
        switches = args;
        Engine.quit = false;
        Input.held.Clear();
        Input.touchCount = 0;
        constants = new Constants();
        // Evaluate(0.5) on the sky gradient gives RGB (0.225, 0.375, 0.6), halfway from light blue
        // to dark navy. The star gradient only fades alpha, from 0 to 1.
        constants.SKY_COLORS = new Gradient { colorKeys = new[] { new Color(0.4f, 0.7f, 1), new Color(0.05f, 0.05f, 0.2f) } };
        constants.STAR_COLORS = new Gradient { colorKeys = new[] { new Color(1, 1, 1, 0), new Color(1, 1, 1, 1) } };
        // Constants must be made before this call, because MakeRocket gives the Rocket on the
        // prefab whatever `constants` holds at that moment.
        rocketPrefab = MakeRocket("Rocket");
        // Fields not set here, such as the Moon's count per minute or the Cloud's depth, keep
        // their defaults.
        database = new Database { props = new PropSpecs { propSpecs = new List<PropSpec> {
            new PropSpec { prop = MakeProp("Moon"), mandatorySpawnHeight = 30, depth = 4 },
            new PropSpec { prop = MakeProp("Cloud"), averageCountPerMinute = 20, heightRange = new Vector2(0, 3000) }
        } } };
        // Only delegates are stored here; each builder runs when its scene is loaded, so the
        // objects it makes belong to that scene.
        SceneManager.scenes["Intro"] = Intro;
        SceneManager.scenes["MainMenu"] = MainMenu;
        SceneManager.scenes["Game"] = Game;
    }

    public static void Click(string name) {
        // A destroyed button compares equal to null, so after leaving the menu "click Start" does
        // nothing; unknown names are ignored as well.
        if (buttons.TryGetValue(name, out var b) && b.button != null) {
            b.press();
        }
    }

    static void Intro() {
        new GameObject("Intro").AddComponent<Animator>().behaviours.Add(new StartGameBehaviour());
    }

    static void MainMenu() {
        var menu = new GameObject("MainMenu").AddComponent<MainMenuController>();
        // The labels sit above the menu origin and the buttons below it. The positions only order
        // things, since nothing is rendered.
        menu.lastScoreLabel = Make("LastScore", menu.transform, 0, 1).AddComponent<Text>();
        menu.highScoreLabel = Make("HighScore", menu.transform, 0, 2).AddComponent<Text>();
        // Start is a bare GameObject. It exists only so Click can test whether the menu is still
        // loaded.
        buttons["Start"] = (Make("Start", menu.transform, 0, -1), menu.StartGame);
        var exit = Make("Exit", menu.transform, 0, -2).AddComponent<ExitButton>();
        buttons["Exit"] = (exit.gameObject, exit.Quit);
    }

    // The camera (size 5) looks at x -2.8..2.8; the lanes, the prop spawner and the AI's zones ride with it.
    static void Game() {
        // The camera is a root at y 5. With size 5 it sees y 0..10 in world space, relative y
        // -5..5.
        var cam = Make("Main Camera", null, 0, 5);
        var camera = cam.AddComponent<Camera>();
        var canvas = new GameObject("Canvas").transform;
        // The score Text sits under ScorePanel because Print reports that panel's x scale.
        var score = Make("Score", Make("ScorePanel", canvas, 0, 0).transform, 0, 0).AddComponent<Text>();
        var bar = Make("OxygenBar", canvas, 0, 0);
        bar.AddComponent<Image>();
        var scroll = Make("Scrollbar", bar.transform, 0, 0);
        scroll.AddComponent<Image>();
        scroll.AddComponent<Scrollbar>();
        // The OxygenDisplay shares the Scrollbar's object and is handed to the player only; the AI
        // gets null.
        var oxygen = scroll.AddComponent<OxygenDisplay>();
        Make("Handle", Make("Sliding Area", scroll.transform, 0, 0).transform, 0, 0).AddComponent<Image>();
        // This Text is enabled, so Print lists it as "Text: O2".
        Make("Text", scroll.transform, 0, 0).AddComponent<Text>().text = "O2";

        // StartRocket is made during the scene build, so it is a scene object, not an asset. Its y
        // scale of 2 is what Print reports as its length.
        var start = MakeRocket("StartRocket");
        start.transform.localPosition = new Vector3(0, 2);
        start.transform.localScale = new Vector3(1, 2, 1);
        start.transform.Find("RocketMain").GetComponent<Rocket>().isStatic = true;
        var player = MakePlayer<Player>("Player", 0.49f, 3, oxygen);

        // The GameController sits on the camera object, so Print's "camera y" is read from
        // g.transform.
        var g = cam.AddComponent<GameController>();
        g.constants = constants;
        g.scoreLabel = score;
        g.camera = camera;
        g.player = player;
        g.starParticles = Make("Stars", cam.transform, 0, 0).AddComponent<ParticleSystemRenderer>();
        // Each switch is matched by the exact word anywhere in the arguments; misspelt or unknown
        // words are ignored.
        g.debugAIBasedGeneration = System.Array.IndexOf(switches, "debugAIBasedGeneration") >= 0;
        g.debugDisableGameOver = System.Array.IndexOf(switches, "debugDisableGameOver") >= 0;
        g.debugRestartOnGameOver = System.Array.IndexOf(switches, "debugRestartOnGameOver") >= 0;

        // The spawner sits 1 above the top edge (relative y 5). Left and Right at ±2.8 mark the
        // visible width.
        var spawner = Make("PropSpawner", cam.transform, 0, 6).AddComponent<PropSpawner>();
        spawner.database = database;
        spawner.constants = constants;
        Make("Left", spawner.transform, -2.8f, 0);
        Make("Right", spawner.transform, 2.8f, 0);

        // The lanes sit 2 apart at x -2, 0 and 2, with initial offsets 0, 0.5 and 1.
        Transform laneA = MakeLane("LaneA", cam.transform, -2, 0), laneB = MakeLane("LaneB", cam.transform, 0, 0.5f);
        Transform laneC = MakeLane("LaneC", cam.transform, 2, 1);
        // TooHigh spans relative y 3..5 and TooLow spans -5..-3. Dead spans -10..-6, wholly below
        // the bottom edge at -5. The two MustFlip boxes at ±3.3 lie just outside the view and are
        // 14 tall, covering its full 10-unit height.
        Box(Make("TooHigh", cam.transform, 0, 4), 40, 2, true);
        Box(Make("TooLow", cam.transform, 0, -4), 40, 2, true);
        Box(Make("Dead", cam.transform, 0, -8), 40, 4, true);
        Box(Make("MustFlip", cam.transform, -3.3f, 0), 1, 14, true);
        Box(Make("MustFlip", cam.transform, 3.3f, 0), 1, 14, true);

        var ai = MakePlayer<AIPlayer>("AIPlayer", -1.7f, 5, null);
        ai.laneA = laneA;
        ai.laneB = laneB;
        ai.laneC = laneC;
        new GameObject("GameTriggers").AddComponent<GameTriggers>();
    }

    // A root holding "RocketMain" (the Rocket, its body and sides) and the trigger that the Detectors match.
    static GameObject MakeRocket(string name) {
        // Left and Right at ±0.25 mark the sides of the 0.5-wide body, and Bottom at -1 marks its
        // lower end. The trigger is 0.6 wide, so it reaches slightly past the body.
        var root = new GameObject(name);
        var main = Make("RocketMain", root.transform, 0, 0);
        // A gravity scale of 0 keeps the rocket from falling under physics.
        main.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box(main, 0.5f, 2, false);
        main.AddComponent<Rocket>().constants = constants;
        Make("Left", main.transform, -0.25f, 0);
        Make("Right", main.transform, 0.25f, 0);
        Make("Bottom", main.transform, 0, -1);
        Box(Make("Trigger", main.transform, 0, 0), 0.6f, 2, true).tag = "Rocket";
        return root;
    }

    static GameObject MakeProp(string name) {
        var prop = new GameObject(name);
        prop.AddComponent<SpriteRenderer>();
        prop.AddComponent<Parallax>();
        var randomizer = prop.AddComponent<SpriteRandomizer>();
        randomizer.flippableX = true;
        randomizer.scaleRange = new Vector2(0.8f, 1.2f);
        return prop;
    }

    /// <summary>
    /// The new() constraint is needed because AddComponent&lt;T&gt; requires it.
    /// </summary>
    static T MakePlayer<T>(string name, float x, float y, OxygenDisplay oxygen) where T : Player, new() {
        var go = Make(name, null, x, y);
        go.tag = "Player";
        go.AddComponent<Rigidbody2D>();
        Box(go, 0.3f, 0.3f, false);
        var player = go.AddComponent<T>();
        player.constants = constants;
        // For the AI this is null.
        player.oxygenDisplay = oxygen;
        Make("PlayerSprite", go.transform, 0, 0).AddComponent<SpriteRenderer>();
        var arrow = Make("Arrow", go.transform, 0, 0);
        arrow.AddComponent<SpriteRenderer>();
        player.arrow = arrow.AddComponent<Arrow>();
        player.arrow.constants = constants;
        // The 1×0.4 detector reports to the player whenever it matches an object tagged "Rocket",
        // as the rocket triggers are.
        var detector = Make("Detector", go.transform, 0, 0).AddComponent<Detector>();
        Box(detector.gameObject, 1, 0.4f, true);
        detector.listener = player;
        detector.matchingTag = "Rocket";
        return player;
    }

    // A lane spawns below the screen; its Detector sits at the spawn point and its Generator covers the screen.
    static Transform MakeLane(string name, Transform cam, float x, float initialOffset) {
        // At relative y -7 the lane starts 2 below the bottom edge.
        var lane = Make(name, cam, x, -7).AddComponent<RocketLane>();
        lane.constants = constants;
        lane.rocketPrefab = rocketPrefab;
        lane.initialOffset = initialOffset;
        var detector = Make("Detector", lane.transform, 0, 0).AddComponent<Detector>();
        Box(detector.gameObject, 0.2f, 0.2f, true);
        detector.listener = lane;
        detector.matchingTag = "Rocket";
        // The generator is centred on the camera (-7 + 7 = 0) and spans relative y -7..7. Its 1.9
        // width against the 2-unit lane spacing leaves a 0.1 gap between neighbouring generators.
        Box(Make("Generator", lane.transform, 0, 7), 1.9f, 14, true).tag = "Generator";
        return lane.transform;
    }

    static GameObject Make(string name, Transform parent, float x, float y) {
        var go = new GameObject(name);
        // The parent is set before localPosition, so x and y are relative to it. With a null
        // parent they are world coordinates.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger) {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        // The collider is returned so callers can tag its GameObject through Component.tag.
        return box;
    }
}
