using System;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test as a new player would, and plays through the example's scenes and commands.</summary>
static class Play
{
    public static void Fresh(string player = null, string achievements = null)
    {
        Environment.SetEnvironmentVariable("PLAYGAMES_USER", player);
        Environment.SetEnvironmentVariable("PLAYGAMES_ACHIEVEMENTS", achievements);
        PlayGamesPlatform.SignOut();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Application.quitRequested = false;
        Scenes.Register();
    }

    public static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines) Host.Command(line);
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static GameObject Car => GameObject.FindGameObjectWithTag("Player");

    public static string Output(params string[] lines)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { Do(lines); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
