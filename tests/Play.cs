/*
 * Sets up scene-driven tests: the constructor resets global state that outlives a test (player
 * prefs, time scale, audio volume, ad state) and captures console output, and the helpers then run
 * text commands through Program.Execute and find scene objects by name.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh install and drives the start's scenes as a player would.</summary>
public abstract class Play
{
    readonly StringWriter log = new StringWriter();

    protected Play()
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Heyzap.HZIncentivizedAd.SetDisplayListener(null);
        MoPubAds.videos.Clear();
        MoPubAds.bannerShown = false;
        // Each test gets its own writer, so Log holds only output from this test.
        Console.SetOut(log);
    }

    protected string Log => log.ToString();

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines) Program.Execute(line);
    }

    protected static GameObject Obj(string name) => GameObject.Find(name);

    protected static T Get<T>(string name) => Obj(name).GetComponent<T>();

    protected static GameObject[] Bullets => Engine.objects.Where(o => o.name == "Bullet" && o.activeInHierarchy).ToArray();

    protected static GamePlayManager Manager => Get<GamePlayManager>("GamePlayManager");

    /// <summary>Opens GamePlayScene on the given level; with skip, past the objectives.</summary>
    protected static void Level(int n, bool skip = true)
    {
        PlayerPrefs.SetInt("levelno", n);
        Do("load GamePlayScene", "wait 0.02");
        if (skip) Do("call GPUIController SkipObjective");
    }
}
