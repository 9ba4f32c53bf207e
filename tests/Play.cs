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

    /// <summary>Starts a map as a player does, from the map screen, and waits out the Ready countdown.</summary>
    public static ControlPlayer Level(int map, int day = 5, Action setup = null, int level = 1, int seed = 7)
    {
        Fresh(null, seed);
        setup?.Invoke();
        PlayerPrefs.SetInt(SelectMap.DAY, day);
        PlayerPrefs.SetInt(SelectMap.LEVEL_QUEST + map, level);
        Tutorial.setTutorial(-1);
        Engine.LoadScene("SelectMap");
        Do("wait 0.1");
        Do("tap SelectMap touchMap " + map);
        Do("tap SelectMap touchPlay");
        Do("wait 1.2");
        if (map == 0) Do("tap TutorialGamePlay clickCloseTutorial");
        Do("wait 2");
        return Hero;
    }

    public static ControlPlayer Hero { get { return ControlCreate.player.GetComponent<ControlPlayer>(); } }

    /// <summary>Plays on, as a player would: attacks twice a second, jumps when held up by a wall or
    /// at a run-up's length before a pole, closes the tutorial's dialogs, until the condition holds
    /// or the time runs out.</summary>
    public static bool Fight(float seconds, Func<bool> until, bool jump = true, bool attack = true)
    {
        float lastX = float.MinValue;
        for (int step = 0; step < seconds * 4; step++)
        {
            if (until()) return true;
            GameObject tutorial = Engine.Find("TutorialGamePlay");
            if (tutorial != null && tutorial.activeSelf) Do("tap TutorialGamePlay clickCloseTutorial");
            float x = ControlCreate.player.transform.position.x;
            bool pole = Engine.Objects.Any(o => o.name == "CotSet(Clone)" && o.transform.position.x - x > 1.5f && o.transform.position.x - x < 2.2f);
            if (jump && (pole || x < lastX + 0.15f && !Hero.checkVaChamQuai)) Do("press J");
            else if (attack && step % 2 == 0) Do("press K");
            lastX = x;
            Engine.Run(0.25f);
        }
        return until();
    }

    /// <summary>A prefab the level loads, laid in the level at a point.</summary>
    public static GameObject Lay(string path, float x, float y)
    {
        GameObject g = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path, typeof(GameObject)));
        g.transform.parent = Engine.Find("landTide").transform;
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>The active robots of the level.</summary>
    public static List<ControlRobot> Robots()
    {
        return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<ControlRobot>()).Where(r => r != null).ToList();
    }

    public static void NoErrors() { Assert.Empty(Engine.Errors); }
}
