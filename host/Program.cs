// The host's start: `dotnet run --project host [debugAIBasedGeneration] [debugDisableGameOver] [debugRestartOnGameOver]`,
// then typed commands (wait SECONDS, hold KEY, release KEY, click BUTTON); the printed screen stands in for the renderer.
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    public static void Main(string[] args) {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Setup(args);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Intro");
        string line;
        while (!Engine.quit && (line = System.Console.ReadLine()) != null) {
            string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            if (words.Length != 2) {
                System.Console.WriteLine("commands: wait SECONDS, hold KEY, release KEY (space, escape, touch), click Start|Exit");
            } else if (words[0] == "wait") {
                if (Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture))) Print();
            } else if (words[0] == "hold" || words[0] == "release") {
                Press(words[1], words[0] == "hold");
            } else if (words[0] == "click") {
                Scenes.Click(words[1]);
            }
        }
        if (Engine.quit) System.Console.WriteLine("quit");
    }

    public static void Press(string key, bool down) {
        KeyCode code = key == "space" ? KeyCode.Space : KeyCode.Escape;
        if (key == "touch") {
            Input.touchCount = down ? 1 : 0;
        } else if (down) {
            Input.held.Add(code);
        } else {
            Input.held.Remove(code);
        }
    }

    static void Print() {
        System.Console.WriteLine($"-- {Time.timeSinceLevelLoad:F2} s in the scene");
        foreach (Text t in Object.FindObjectsOfType<Text>()) {
            if (t.enabled) System.Console.WriteLine(t.name + ": " + t.text);
        }
        var g = Object.FindObjectOfType<GameController>();
        if (g == null) return;
        System.Console.WriteLine($"camera y {g.transform.position.y:F2}, background {g.camera.backgroundColor}, score panel x{g.scoreLabel.transform.parent.localScale.x:F2}");
        var bar = Object.FindObjectOfType<Scrollbar>();
        if (bar.GetComponent<Image>().enabled) System.Console.WriteLine($"oxygen bar {bar.value:F2}");
        Describe("player", g.player);
        Describe("ai", Object.FindObjectOfType<AIPlayer>());
        foreach (Rocket r in Object.FindObjectsOfType<Rocket>()) {
            System.Console.WriteLine($"rocket {r.transform.parent.name} at {r.transform.position}, length {r.transform.parent.localScale.y:F2}");
        }
        foreach (Parallax p in Object.FindObjectsOfType<Parallax>()) {
            System.Console.WriteLine($"prop {p.name} at {p.transform.position}");
        }
    }

    static void Describe(string label, Player p) {
        if (p == null) return;
        string arrow = p.arrow.GetComponent<SpriteRenderer>().enabled ? $"arrow scale {p.arrow.transform.localScale.y:F3}" : "no arrow";
        string on = p.IsOnRocket ? p.CurrentRocket.transform.parent.name : "air";
        System.Console.WriteLine($"{label} at {p.transform.position} on {on}, oxygen {p.oxygen:F2}, {arrow}");
    }
}
