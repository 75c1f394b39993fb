/*
 * Runs the game in this process for the xunit tests and hands back only the text each step prints.
 * The constructor wipes PlayerPrefs and the bought list and points Engine.Out at one shared
 * writer. Start must come before Run, since Run drives the Game that Start creates. Dispose puts
 * Console.Out back and fails the test if anything printed contains "Exception". Parallel test runs
 * are turned off because every test shares these static stores.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the host's game in this process on fresh PlayerPrefs and collects what it prints.
public abstract class Play : IDisposable
{
    readonly StringWriter printed = new StringWriter();
    Game game;

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        AndroidInAppPurchaseManager.bought.Clear();
        Engine.Out = printed;
    }

    // A new launch of the program: statics as at start, PlayerPrefs kept.
    protected string Start()
    {
        // Non-public static fields are cleared so that a second Start in one test behaves like a
        // fresh launch: bool fields become false and all others are set to null.
        foreach (FieldInfo f in typeof(GPaymnetManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            f.SetValue(null, f.FieldType == typeof(bool) ? (object)false : null);
        // The writer keeps growing across calls, so its current length marks where this launch's
        // output begins.
        int from = printed.GetStringBuilder().Length;
        game = new Game();
        return printed.ToString().Substring(from);
    }

    protected string Run(params string[] commands)
    {
        int from = printed.GetStringBuilder().Length;
        // Commands run in the given order against the live game.
        foreach (string command in commands) game.Run(command);
        return printed.ToString().Substring(from);
    }

    protected string ToMenu() { return Start() + Run("tap btnStart", "wait 1.1"); }
    protected string ToLevel(int level, int sublevel) { return ToMenu() + Run("tap btnPlay", "level " + level + " " + sublevel, "wait 1.1"); }

    // Takes star 1 and walks into the exit; the score has counted up after the wait.
    protected string Finish(bool star = true)
    {
        // The short wait lets the star pickup register before the player moves on to the exit.
        string starPrinted = star ? Run("move Player 4 2", "wait 0.05") : "";
        return starPrinted + Run("move Player 12 0.5", "wait 3.05");
    }

    protected string Printed { get { return printed.ToString(); } }
    protected static T Get<T>(string name) { GameObject go = GameObject.Find(name); return go == null ? default(T) : go.GetComponent<T>(); }
    protected static bool Shown(string name) { return GameObject.Find(name) != null; }
    protected static string Text(string name) { return Get<UILabel>(name).text; }
    protected static GameManager Gm { get { return Get<GameManager>("__GameManager"); } }
    protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }

    public void Dispose()
    {
        Engine.Out = Console.Out;
        Assert.DoesNotContain("Exception", printed.ToString());
    }
}
