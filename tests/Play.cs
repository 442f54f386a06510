// Runs the game as the example does, from BootScene, and captures what it prints.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    static readonly StringWriter s_output = new StringWriter();

    /// <summary>What the very first boot of the process printed.</summary>
    public static readonly string firstBoot;

    static Play()
    {
        string path = Path.Combine(Path.GetTempPath(), "zombie-tests-" + Environment.ProcessId);
        Directory.CreateDirectory(path);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", path);
        Console.SetOut(s_output);
        DeleteSaves();
        Host.Start();
        firstBoot = Output();
    }

    public static string optionFile { get { return Path.Combine(Application.persistentDataPath, "OptionData.dat"); } }
    public static string playerFile { get { return Path.Combine(Application.persistentDataPath, "PlayerData.dat"); } }

    public static void DeleteSaves()
    {
        File.Delete(optionFile);
        File.Delete(playerFile);
    }

    /// <summary>Starts the game as a new process would, from BootScene, with a fixed random seed.</summary>
    public static void Start(bool keepSaves = false)
    {
        if (!keepSaves) DeleteSaves();
        Static(typeof(BannerManager), "s_created", false);
        Static(typeof(TitleScene), "s_hiddenCount", 0);
        Static(typeof(ResultScene), "s_retryCount", 0);
        UnityEngine.Random.InitState(7);
        Host.Start();
        Output();
    }

    /// <summary>Starts the game and opens that scene at once.</summary>
    public static void Open(string scene, bool keepSaves = false)
    {
        Start(keepSaves);
        SceneManager.LoadScene(scene);
        Engine.Step();
        Output();
    }

    /// <summary>Opens the game scene and starts the round through the guide, with no objects falling.</summary>
    public static GameBase Round()
    {
        Open(GameScene.NAME);
        GameBase game = GameBase.GetService();
        Do("wait 1", "press HideLayer", "wait 0.2");
        game.objectManager.bombMax = 0;
        game.objectManager.foodMax = 0;
        Output();
        return game;
    }

    /// <summary>Runs example commands; returns what they printed.</summary>
    public static string Do(params string[] commands)
    {
        foreach (string command in commands) Host.Command(command);
        return Output();
    }

    public static string Output()
    {
        string text = s_output.ToString();
        s_output.GetStringBuilder().Clear();
        return text;
    }

    public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    public static GameObject Node(string name)
    {
        foreach (GameObject node in Engine.objects) if (node.name == name && node.activeInHierarchy) return node;
        return null;
    }

    public static void Static(Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
    }
}
