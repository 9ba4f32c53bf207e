// The player's commands: wait, press/down/up, tap, texts, get, prefs and quit ('#' starts a
// comment).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Start
{
    public static class Commands
    {
        /// <summary>Runs one command line; false when the player quits.</summary>
        public static bool Run(string line, TextWriter output)
        {
            int hash = line.IndexOf('#');
            if (hash >= 0) line = line.Substring(0, hash);
            string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return true;
            switch (w[0])
            {
                case "quit":
                    return false;
                case "wait":
                    Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
                    break;
                case "press":
                    Input.Press(Input.Parse(w[1]));
                    Engine.Frame();
                    break;
                case "down":
                case "up":
                    Input.SetKey(Input.Parse(w[1]), w[0] == "down");
                    Engine.Frame();
                    break;
                case "tap":
                    Tap(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null, output);
                    break;
                case "texts":
                    foreach (GameObject g in Engine.Objects.Where(o => o.activeInHierarchy))
                        foreach (tk2dTextMesh t in g.GetComponents<tk2dTextMesh>())
                            output.WriteLine(PathOf(g) + ": " + t.text);
                    foreach (string drawn in GUILayout.Drawn) output.WriteLine("OnGUI: " + drawn);
                    break;
                case "get":
                    output.WriteLine(Get(w[1], w[2]));
                    break;
                case "prefs":
                    foreach (var kv in PlayerPrefs.All)
                        output.WriteLine(kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
                    break;
                default:
                    output.WriteLine("unknown command: " + w[0]);
                    break;
            }
            return true;
        }

        static string PathOf(GameObject g)
        {
            Transform parent = g.transform.parent;
            return parent == null ? g.name : PathOf(parent.gameObject) + "/" + g.name;
        }

        /// <summary>A tap on a button: sends the method to the named object, then runs a frame.</summary>
        public static void Tap(string objectName, string method, string arg, TextWriter output)
        {
            GameObject target = Engine.Find(objectName);
            if (objectName == "OnGUI") GUILayout.Tap(arg == null ? method : method + " " + arg);
            else if (target == null) output.WriteLine("no object named " + objectName);
            else if (!target.activeInHierarchy) output.WriteLine(objectName + " is not shown");
            else if (arg == null) target.SendMessage(method);
            else target.SendMessage(method, int.TryParse(arg, out int n) ? (object)n : arg);
            Engine.Frame();
        }

        /// <summary>One field or property of a component of the named object.</summary>
        public static string Get(string objectName, string path)
        {
            GameObject target = Engine.Find(objectName);
            if (target == null) return "no object named " + objectName;
            string[] p = path.Split('.');
            object value = p[0] == "GameObject" ? target
                : target.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == p[0]);
            if (value == null) return objectName + " has no " + p[0];
            foreach (string member in p.Skip(1))
            {
                const BindingFlags any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
                Type t = value.GetType();
                FieldInfo f = t.GetField(member, any);
                PropertyInfo pr = f == null ? t.GetProperty(member, any) : null;
                if (f == null && pr == null) return p[0] + " has no member " + member;
                value = f != null ? f.GetValue(value) : pr.GetValue(value);
                if (value == null) return "null";
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
