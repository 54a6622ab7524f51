using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine is one static world, so tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example as a player would: a new run, then typed commands.
static class Run
{
    // Saves go to a folder of the tests' own, never the player's.
    [ModuleInitializer]
    internal static void KeepSavesApart()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
    }

    // A first run on a new device: nothing saved, no ad ready.
    public static string Fresh(params string[] commands)
    {
        PlayerPrefs.DeleteAll();
        Advertisement.nextResult = null;
        GlobalObserver.inst = new GlobalObserver();
        return Next(commands);
    }

    // The next run: only what was saved is kept.
    public static string Next(params string[] commands)
    {
        Program.Start();
        return Play(commands);
    }

    // Plays the commands in the run that is going on; returns what the game printed.
    public static string Play(params string[] commands)
    {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            foreach (string command in commands)
                Program.Execute(command);
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    public static GameObject Find(string name) => GameObject.Find(name);
}
