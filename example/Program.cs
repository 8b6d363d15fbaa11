// Does Unity's part for the game: builds the first scene, builds each scene's objects when it
// loads (from the data files under Resources/Scenes/<scene>/), runs frames and reads commands.
//
//   dotnet run --project example            the game
//   dotnet run --project example -- --sdk   the SDK demo screen
//
// Commands: click PATH | drag PATH DX DY | key KEYCODE | wait SECONDS | show | quit
// PATH is the end of an active object's hierarchy path, e.g. GunStorePagePanel/backBtn; where
// several objects have that path, PATH#N picks the N-th.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        Boot(args.Contains("--sdk") ? "Testing" : "Start");
        Host.Wait(3f);
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string output = Run(line);
            if (output.Length > 0) Console.Write(output);
        }
        return 0;
    }

    /// <summary>A fresh start: every scene is registered, the first one loads.</summary>
    public static void Boot(string firstScene)
    {
        Host.Reset(typeof(GameManager).Assembly, typeof(DG.Tweening.DOTween).Assembly, typeof(GMGSDK).Assembly);
        foreach (string dir in Directory.GetDirectories(Path.Combine(Host.ResourcesPath, "Scenes")))
        {
            string scene = Path.GetFileName(dir);
            Host.Scenes[scene] = () => BuildScene(scene);
        }
        SceneManager.LoadScene(firstScene);
        Host.Frame();
    }

    static void BuildScene(string scene)
    {
        foreach (string file in Directory.GetFiles(Path.Combine(Host.ResourcesPath, "Scenes", scene), "*.json").OrderBy(f => f, StringComparer.Ordinal))
        {
            string name = Path.GetFileNameWithoutExtension(file);
            var go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Scenes/" + scene + "/" + name));
            go.name = name;
        }
    }

    /// <summary>Runs one command and returns what it prints besides the game's log.</summary>
    public static string Run(string line)
    {
        string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        GameObject target;
        switch (words[0])
        {
            case "click":
                if (words.Length < 2) return "usage: click PATH\n";
                target = Target(words[1]);
                if (target == null) return "no active object " + words[1] + "\n";
                Host.Click(target);
                Host.Frames(9);
                return "";
            case "drag":
                float dx, dy;
                if (words.Length < 4 || !float.TryParse(words[2], out dx) || !float.TryParse(words[3], out dy)) return "usage: drag PATH DX DY\n";
                target = Target(words[1]);
                if (target == null) return "no active object " + words[1] + "\n";
                Host.Drag(target, dx, dy);
                return "";
            case "key":
                KeyCode key;
                if (words.Length < 2 || !Enum.TryParse(words[1], true, out key)) return "usage: key KEYCODE (e.g. Escape)\n";
                Host.Key(key);
                Host.Frames(9);
                return "";
            case "wait":
                float seconds;
                if (words.Length < 2 || !float.TryParse(words[1], out seconds)) return "usage: wait SECONDS\n";
                Host.Wait(seconds);
                return "";
            case "show":
                return Show();
            case "quit":
                Application.Quit();
                return "";
            default:
                return "commands: click PATH | drag PATH DX DY | key KEYCODE | wait SECONDS | show | quit\n";
        }
    }

    static GameObject Target(string path)
    {
        int hash = path.LastIndexOf('#'), n;
        if (hash > 0 && int.TryParse(path.Substring(hash + 1), out n) && n > 0) return Host.Find(path.Substring(0, hash), n - 1);
        return Host.Find(path);
    }

    /// <summary>The open screens and the texts they show.</summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        GameObject root = Host.Roots().FirstOrDefault(r => r.name == "UIRoot");
        var panels = root != null ? root.transform.Cast<Transform>() : Host.Roots().Select(r => r.transform);
        foreach (Transform panel in panels)
        {
            if (!panel.gameObject.activeInHierarchy) continue;
            sb.AppendLine("[" + panel.name + "]");
            foreach (Text text in panel.GetComponentsInChildren<Text>())
                if (!string.IsNullOrEmpty(text.text)) sb.AppendLine("  " + Inside(panel, text.transform) + ": " + text.text);
            var paths = panel.GetComponentsInChildren<IPointerClickHandler>().Select(b => ((Component)b).transform).Distinct()
                .Select(t => Inside(panel, t)).ToList();
            var seen = new Dictionary<string, int>();
            var buttons = paths.Select(b =>
            {
                int n = seen.TryGetValue(b, out int c) ? c + 1 : 1;
                seen[b] = n;
                return paths.Count(x => x == b) > 1 ? b + "#" + n : b;
            }).ToList();
            if (buttons.Count > 0) sb.AppendLine("  buttons: " + string.Join(" ", buttons));
        }
        return sb.Length > 0 ? sb.ToString() : "no screen open\n";
    }

    static string Inside(Transform panel, Transform t) { return Host.PathOf(t).Substring(Host.PathOf(panel).Length + 1); }
}
