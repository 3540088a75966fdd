// The start: the host's part of the game. Builds the title scene (and the game scene when it loads) from the real
// classes, runs the engine loop and reads typed lines: a button's name clicks it, "<slider> <value>" sets a slider,
// "<action> <value>" sets a Rewired axis, any other word presses that Rewired action for a frame, a number runs that
// many frames (an empty line one), "quit" (or the end of input) ends. After each line it prints what a player would see.
// Usage: dotnet run --project example -- [save folder]   (default ./save, Application.persistentDataPath)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

static partial class Program
{
    const string TitleSceneName = "TitleScene";
    const string GameSceneName = "PlayerSceneNight";

    static void Main(string[] args)
    {
        string save = Path.GetFullPath(args.Length > 0 ? args[0] : "save");
        Directory.CreateDirectory(save);
        Application.persistentDataPath = save;
        Application.systemLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English;
        SceneManager.buildScenes.AddRange(new[] { TitleSceneName, "GameHouseScene", GameSceneName });
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == TitleSceneName) BuildTitle(); else BuildGame(); };
        foreach (var method in typeof(GameManager).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
        {
            if (method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false)) method.Invoke(null, null); // as the engine does before the first scene
        }
        BuildTitle();
        EngineLoop.Step();
        Show();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line.Trim()); // echo piped input
            Run(line.Trim());
            Show();
        }
        if (Application.quitRequested) Console.WriteLine("(Application.Quit)");
    }

    static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (int.TryParse(line, out int frames))
        {
            EngineLoop.Step(Math.Max(frames, 0));
            return;
        }
        if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
        {
            Slider slider = Object.FindObjectsOfType<Slider>().FirstOrDefault(x => x.name == words[0]);
            if (slider != null) slider.value = value; else Rewired.VirtualInput.SetAxis(words[0], value);
        }
        else if (words.Length == 1)
        {
            Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(x => x.name == line);
            if (button == null) Rewired.VirtualInput.Press(line);
            else if (!button.Press()) Console.WriteLine("(" + line + " can't be clicked now)");
        }
        else if (words.Length > 0)
        {
            Console.WriteLine("(?) " + line);
            return;
        }
        EngineLoop.Step();
    }

    // What the renderer would show: per active canvas, the texts of active, enabled Text components under no
    // CanvasGroup faded to 0; texts on one button or slider share a line, ending with the name to type for it.
    static void Show()
    {
        foreach (Canvas canvas in Object.FindObjectsOfType<Canvas>())
        {
            var lines = new List<string>();
            var owners = new Dictionary<Selectable, int>();
            foreach (Text text in canvas.GetComponentsInChildren<Text>())
            {
                if (text.enabled && !string.IsNullOrEmpty(text.text) && Visible(text.transform))
                {
                    Selectable owner = text.GetComponentInParent<Selectable>();
                    if (owner != null && owners.TryGetValue(owner, out int i)) lines[i] += ": " + text.text;
                    else
                    {
                        if (owner != null) owners[owner] = lines.Count;
                        lines.Add(text.text);
                    }
                }
            }
            foreach (KeyValuePair<Selectable, int> o in owners.Where(x => x.Key.isActiveAndEnabled && x.Key.IsInteractable()))
            {
                lines[o.Value] += o.Key is Slider s ? $"  <{s.name} {s.value:0.##}>" : $"  <{o.Key.name}>";
            }
            if (lines.Count > 0)
            {
                Console.WriteLine("[" + canvas.name + "]");
                lines.ForEach(x => Console.WriteLine("  " + x));
            }
        }
        string state = $"-- {SceneManager.GetActiveScene().name}, {Time.time:0.00}s";
        GameManager gm = GameManager.Instance;
        if (gm != null)
        {
            Vector3 p = PlayerStateManager.Instance.player.transform.position;
            state += $", game {gm.state}, player {PlayerStateManager.Instance.state} at ({p.x:0.0}, {p.z:0.0})"
                + $", music '{MasterAudio.OnlyPlaylistController.PlaylistName}'";
        }
        Console.WriteLine(state);
    }

    static bool Visible(Transform t) => t == null || (!(t.GetComponent<CanvasGroup>() is CanvasGroup g && g.enabled && g.alpha <= 0) && Visible(t.parent));
}
