// Test helper: starts the game through the example host with its own PlayerPrefs file, runs
// commands, and reads what the game's code computed.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
    public readonly StringWriter Console = new StringWriter();
    readonly string prefsPath = Path.GetTempFileName();

    /// <summary>Saved data to start with, as "key=value" (a value with a point is a float); the
    /// saved marker is the scene's unless another is given, so the data is kept.</summary>
    public Play(string[] saved, string marker = "stone-shooter-1")
    {
        File.WriteAllLines(prefsPath, new[] { "String\tinitial\t" + marker }.Concat(saved.Select(s => (s.Contains('.') ? "Single\t" : "Int32\t") + s.Replace('=', '\t'))));
        GameManager.isLevelStarted = GameManager.isGameRestart = GameManager.isNextLevelStarted = GameManager.IsUserSecondChance = false;
        GameManager.skipCounter = 0;
        CFX_Demo_RotateCamera.rotating = true;
        Engine.Output = Console;
        Host.Start(prefsPath, 7);
    }

    /// <summary>A game opened on the menu, or already playing when play is set.</summary>
    public static Play Menu(params string[] saved) => new Play(saved).Run("wait 1.6");
    public static Play Playing(params string[] saved) => Menu(saved).Run("click playBtn", "wait 1");

    public Play Run(params string[] commands)
    {
        foreach (var c in commands) Host.Run(c);
        return this;
    }

    /// <summary>Holds a finger down to fire, waits for the stone, for the bar to take a split
    /// and for a fresh bullet, then reports that bullet touching the stone.</summary>
    public Play Shoot(string stone = "stoneCollider")
    {
        Run("touch began 600 300", "wait 0.1");
        for (int i = 0; i < 500 && !(Active(stone) && Game.splitFlag && Obj("bullet(Clone)")?.GetComponent<BoxCollider2D>().enabled == true); i++)
            Run("wait 0.02");
        return Run($"hit bullet(Clone) {stone}");
    }

    public GameObject Obj(string name) => Host.Find(name);
    public T Get<T>(string name) => Host.Find(name).GetComponent<T>();
    public string Text(string name) => Get<Text>(name).text;
    public float Fill(string name) => Get<Image>(name).fillAmount;
    public bool Active(string name) => Host.Find(name) != null;
    public int Count(string name) => Engine.Objects.Count(o => o.activeInHierarchy && o.name == name);
    public static int Pref(string key) => PlayerPrefs.GetInt(key);
    public static gamePlayScript Game => gamePlayScript.instance;
    public string Log => Console.ToString();

    public void Dispose()
    {
        Engine.Output = System.Console.Out;
        File.Delete(prefsPath);
    }
}
