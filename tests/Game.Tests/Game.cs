using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the player and reads what the scripts made.</summary>
static class Game
{
    public static void Boot(string highScores = null)
    {
        Host.Reset();
        if (highScores != null) PlayerPrefs.SetString("High Score", highScores);
        Program.Start();
        Program.Wait(3.5f);
    }

    public static MDMainScript Main { get { return GameObject.Find("MainScript").GetComponent<MDMainScript>(); } }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    public static void Tap(string name) { Program.Run("tap " + name); }

    public static bool Tappable(string name)
    {
        GameObject go = Find(name);
        return go && go.collider.enabled;
    }

    /// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
    public static void Until(Func<bool> condition, float seconds = 90)
    {
        for (int i = 0; i < seconds / Program.FrameSeconds && !condition(); i++) Host.Frame(Program.FrameSeconds);
        Assert.True(condition());
    }

    /// <summary>The first Play (new-player tutorial), its Play, then the countdown.</summary>
    public static void StartRound()
    {
        Tap("Play");
        Tap("Play");
        Until(() => Main.GameState == Status.Play);
        Program.Wait(0.1f);
    }

    public static List<MDOrderSlipScript> Slips()
    {
        return GameObject.FindGameObjectsWithTag("OrderSlip").Select(s => s.GetComponent<MDOrderSlipScript>()).ToList();
    }

    /// <summary>Taps the slip's tools and the bell.</summary>
    public static void Serve(List<int> tools)
    {
        foreach (int tool in tools.ToList()) Tap(Prefabs.Tools[tool - 1]);
        Tap("BellButton");
    }

    public static string Score { get { return Text("PlayScreen", "ScoreText"); } }

    public static string Text(params string[] path)
    {
        Transform node = Find(path[0]).transform;
        foreach (string child in path.Skip(1)) node = node.Find(child);
        return node.GetComponent<exSpriteFont>().text;
    }

    /// <summary>The names of the active children, the face shown.</summary>
    public static string Face(string name)
    {
        return string.Join(",", Find(name).transform.Cast<Transform>().Where(t => t.gameObject.active).Select(t => t.name));
    }

    public static AudioSource Sound(string clip)
    {
        return Find("AudioManager").GetComponents(typeof(AudioSource)).Cast<AudioSource>().Last(s => s.clip && s.clip.name == clip);
    }

    public static T Field<T>(object target, string name)
    {
        return (T)Member(target, name).GetValue(target);
    }

    public static void SetField(object target, string name, object value) { Member(target, name).SetValue(target, value); }

    static FieldInfo Member(object target, string name)
    {
        for (Type t = target.GetType(); ; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null) return f;
        }
    }

    /// <summary>A plate of three tools can match no slip of the first list, which holds one or two.</summary>
    public static void ServeWrongPlate()
    {
        GameObject[] food = Find("PlayScreen").GetComponent<MDFoodHolderScript>().Food;
        foreach (GameObject tool in food.Take(3)) Tap(tool.name);
        Tap("BellButton");
    }

    /// <summary>Three wrong plates end the round; the game-over screen follows.</summary>
    public static void LoseRound()
    {
        ServeWrongPlate();
        Tap("BellButton");
        Tap("BellButton");
        Until(() => Find("GameOverScreen"), 15);
    }
}
