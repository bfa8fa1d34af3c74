// The tests' driver: resets the engine and the game's static state, points the game's web requests at
// stubs/www, registers the host's scenes and runs typed commands as the player does.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game
{
    protected static readonly string Www = FindWww();

    protected Game()
    {
        Engine.Reset();
        foreach (var type in typeof(Menu).Assembly.GetTypes().Where(t => !t.Name.StartsWith("<")))
        {
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            type.TypeInitializer?.Invoke(null, null);
        }
        Online(true);
        Scenes.Register();
    }

    static string FindWww()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "www"))) dir = dir.Parent;
        return Path.Combine(dir.FullName, "stubs", "www");
    }

    /// <summary>Online: the check URL answers from stubs/www; offline: it points at a file that is not there.</summary>
    protected static void Online(bool online) => Environment.SetEnvironmentVariable("WWW_REDIRECT",
        "https://www.google.com=file://" + Www + (online ? "/online.txt" : "/missing.txt") + ";https://downloads.example/=file://" + Www + "/");

    protected static string Do(params string[] commands)
    {
        string answer = null;
        foreach (string command in commands) Assert.DoesNotContain("error", answer = Commands.Execute(command));
        return answer;
    }

    protected static GameObject Find(string name) => Engine.Find(name);
    protected static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();
    protected static Vector3 Pos(string name) => Find(name).transform.position;
    protected static bool Said(string line) => Engine.Lines.Contains(line);

    /// <summary>The menu (which defines the controls) and then a level.</summary>
    protected static void Level(int index = 2, int edition = 2)
    {
        Engine.Load(1);
        PlayerPrefs.SetInt("TypeGame", edition);
        Engine.Frame();
        Engine.Load(index);
        Engine.Frame();
    }

    protected static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);
}
