// Test helper: a fresh game for each test, as a player's first launch sees it (statics at their
// starting values, no saved progress, an empty scene), and the start's own commands to drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Start;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    static List<(FieldInfo field, object value)> initial;
    public static readonly List<string> Log = new List<string>();

    /// <summary>Resets the engine, the scripts' statics and the prefs, then loads the scene.</summary>
    public static void Fresh(string scene = null, int seed = 7)
    {
        Host.Boot();
        if (initial == null) initial = Snapshot();
        Engine.Reset();
        Resources.UnloadAll();
        foreach (var (field, value) in initial) field.SetValue(null, value is IList list ? Copy(list) : value);
        PlayerPrefs.Open(null);
        UnityEngine.Random.InitState(seed);
        Log.Clear();
        UnityEngine.Debug.Output = Log.Add;
        if (scene != null) Engine.LoadScene(scene);
    }

    static List<(FieldInfo, object)> Snapshot()
    {
        var fields = typeof(Loading).Assembly.GetTypes()
            .Where(t => t.Namespace != "UnityEngine" && !t.IsGenericTypeDefinition)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly);
        return fields.Select(f => (f, f.GetValue(null) is IList l ? Copy(l) : f.GetValue(null))).ToList();
    }

    static IList Copy(IList list)
    {
        IList copy = (IList)Activator.CreateInstance(list.GetType());
        foreach (object o in list) copy.Add(o);
        return copy;
    }

    /// <summary>Runs one of the start's commands and returns what it printed.</summary>
    public static string Do(string command)
    {
        StringWriter output = new StringWriter();
        Commands.Run(command, output);
        return output.ToString();
    }

    public static T Find<T>(string name) where T : Component { return Engine.Find(name).GetComponent<T>(); }

    /// <summary>The named child (at any depth) of the named scene object.</summary>
    public static GameObject Child(string parent, string name)
    {
        return Engine.Find(parent).GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
    }

    public static void NoErrors() { Assert.Empty(Engine.Errors); }
}
