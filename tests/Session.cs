using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A run of the example's game from one scene, fed typed commands; its output is kept.</summary>
sealed class Session : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly Game game = new Game();

    public Session(string scene, params string[] prefs)
    {
        Console.SetOut(output);
        foreach (string pref in prefs)
        {
            game.Do("pref " + pref);
        }
        game.Load(scene);
    }

    /// <summary>Level1 of the given mission, run up to just over a second after GO, with the tutorial done.</summary>
    public static Session Race(int level, params string[] prefs)
    {
        return new Session("Level1", ["UIcheck 6", "car 1", "CurrentLevel " + level, .. prefs]).Do("wait 5.6");
    }

    public Session Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            game.Do(line);
        }
        return this;
    }

    public string Output
    {
        get { return output.ToString(); }
    }

    public static T Get<T>(string name)
    {
        return Game.Named(name).GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Get<Text>(name).text;
    }

    public static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static GamePlay Play
    {
        get { return (GamePlay)UnityEngine.Object.FindObjectOfType(typeof(GamePlay)); }
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", Output);
    }
}
