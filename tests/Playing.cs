using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a new run of the game: cleared prefs and the counters as at launch, driven by typed commands.
public abstract class Playing
{
    // Steers the cube to x 6, clear of every obstacle of the levels and of the Endless tiles.
    protected static readonly string[] EdgeLane = { "hold d 6", "wait 44", "hold a 6" };
    readonly StringWriter output = new StringWriter();

    protected Playing()
    {
        PlayerPrefs.DeleteAll();
        typeof(AdManager).GetField("levelLoadCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 1);
        AdManager.attemptCount = AdManager.endlessLoadCount = 1;
        PlayGamesPlatform.Instance = null;
        Console.SetOut(output);
    }

    // Opens the scene (or goes on in the current one when scene is null), types the commands and returns what
    // the game printed.
    protected string Play(string scene, params string[] commands)
    {
        output.GetStringBuilder().Clear();
        if (scene != null)
        {
            Assert.True(Game.Open(scene));
        }
        foreach (string command in commands)
        {
            Game.Run(command);
        }
        return output.ToString();
    }

    protected static string[] Then(string[] first, params string[] more)
    {
        return first.Concat(more).ToArray();
    }

    protected static string[] Repeat(int times, params string[] commands)
    {
        return Enumerable.Repeat(commands, times).SelectMany(c => c).ToArray();
    }

    protected static GameObject Find(string name)
    {
        return Engine.objects.Find(o => o.name == name);
    }

    protected static Rigidbody Cube
    {
        get { return Find("Player").GetComponent<Rigidbody>(); }
    }

    protected static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }
}
