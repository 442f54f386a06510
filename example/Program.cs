// The start: does the engine's part and no more. Registers the scenes, loads BootScene and runs
// frames, reading one command a line from standard input (see README.md).
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) {
            Console.WriteLine("> " + line);
            Command(line);
        }
    }

    /// <summary>Starts the game afresh from BootScene and runs its first frame.</summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene(BootScene.NAME);
        Engine.Step();
    }

    public static void Command(string line)
    {
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length < 1) return;
        float seconds;
        if (words[0] == "wait" && words.Length == 2 && Seconds(words[1], out seconds)) {
            Engine.Run(seconds);
        } else if (words[0] == "press" && words.Length == 2) {
            Press(words[1]);
        } else if (words[0] == "hold" && words.Length > 2 && Seconds(words[words.Length - 1], out seconds)) {
            var fingers = new Vector2[words.Length - 2];
            for (int i = 0; i < fingers.Length; i++) {
                fingers[i] = new Vector2(Screen.width * (words[i + 1] == "left" ? 0.25f : 0.75f), Screen.height / 2f);
            }
            Input.SetTouches(fingers);
            Engine.Run(seconds);
            Input.SetTouches();
        } else if (words[0] == "pause" || words[0] == "resume") {
            Engine.Pause(words[0] == "pause");
        } else if (words[0] == "show") {
            Console.Write(Show());
        } else {
            Console.WriteLine("commands: wait S | press NAME | hold left|right S | pause | resume | show");
        }
    }

    static bool Seconds(string word, out float seconds)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
    }

    /// <summary>A button's click: the public method of that name on the first active behaviour that has it.</summary>
    public static void Press(string method)
    {
        foreach (GameObject node in Engine.objects) {
            if (!node.activeInHierarchy) continue;
            foreach (MonoBehaviour behaviour in node.GetComponents<MonoBehaviour>()) {
                var info = Engine.FindMethod(behaviour.GetType(), method, 0);
                if (info == null || !info.IsPublic || !behaviour.enabled) continue;
                Engine.Send(behaviour, method);
                return;
            }
        }
        Console.WriteLine("no button " + method + " on the screen");
    }

    /// <summary>The scene, then each active object with its position and what it shows.</summary>
    public static string Show()
    {
        var text = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        foreach (GameObject node in Engine.objects) {
            if (node.transform.parent == null) Show(node.transform, "  ", text);
        }
        return text.ToString();
    }

    static void Show(Transform node, string indent, StringBuilder text)
    {
        if (!node.gameObject.activeInHierarchy) return;
        text.Append(indent + node.name + " " + node.position);
        var imageText = node.GetComponent<ImageText>();
        var image = node.GetComponent<UnityEngine.UI.Image>();
        var animator = node.GetComponent<Animator>();
        if (imageText != null) text.Append(" text \"" + imageText.text + "\"");
        else if (image != null && image.sprite != null) text.Append(" image " + image.sprite.name);
        if (animator != null && animator.playedState != null) text.Append(" playing " + animator.playedState);
        text.Append("\n");
        if (imageText != null) return;
        foreach (Transform child in node) Show(child, indent + "  ", text);
    }
}
