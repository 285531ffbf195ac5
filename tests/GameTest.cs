using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with an empty save folder of its own process (no settings, highscores or
/// bindings) and drives the scenes that example/ builds through the host's commands.
/// </summary>
public abstract class GameTest
{
    static GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
    }

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Data.DeleteFile("KeyMapping");
        ReloadBindings();
        Engine.Reset();
    }

    /// <summary>
    /// Reads the KeyMapping file again, as GameInputManager does once at the start of the program.
    /// </summary>
    protected static void ReloadBindings()
    {
        typeof(GameInputManager).GetMethod("InitializeDictionary", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
    }

    protected static string KeyMappingFile
    {
        get { return Path.Combine(Application.persistentDataPath, "KeyMapping.txt"); }
    }

    /// <summary>
    /// The visible images, as the host shows them.
    /// </summary>
    protected static string[] Images()
    {
        return Host.Show().Split('\n').Single(line => line.StartsWith("  images: ")).Substring(10).Split(", ");
    }

    /// <summary>
    /// The visible text of that name, as the host shows it, or null.
    /// </summary>
    protected static string Text(string name)
    {
        string line = Host.Show().Split('\n').FirstOrDefault(shown => shown.StartsWith("  " + name + ": "));
        return line?.Substring(name.Length + 4);
    }

    protected static string SceneName()
    {
        return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    }

    /// <summary>
    /// Opens the level from the menu, as a player who has seen the hints and unlocked it.
    /// </summary>
    protected static void PlayLevel(int number, bool multiplayer = false)
    {
        Host.Start("Game");
        PlayerPrefs.SetInt("ShowOkImage", 4);
        PlayerPrefs.SetString("Multiplayer", multiplayer ? "ON" : "OFF");
        if (number > 1)
        {
            PlayerPrefs.SetString("Highscore" + (number - 1), "00h:01m:00s:000ms");
        }
        Run("wait 1", "click button" + number);
        Assert.Equal("Level" + number, SceneName());
    }

    protected static T Get<T>(string name)
    {
        return Host.Find(name).GetComponent<T>();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.Null(Host.Run(command));
        }
    }
}
