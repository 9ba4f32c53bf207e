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
            // Everything from the first '#' on is dropped, so "wait 2 # settle" runs as "wait 2"
            // and a line holding only a comment does nothing.
            int hash = line.IndexOf('#');
            if (hash >= 0) line = line.Substring(0, hash);
            // A null separator splits on any whitespace and empty entries are removed, so repeated
            // spaces or tabs between words do not matter.
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            switch (words[0])
            {
                case "quit":
                    return false;
                case "wait":
                    // The invariant culture makes "0.5" read as half a second whatever the
                    // machine's locale.
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "press":
                    // Each key command runs exactly one frame afterwards, so the game sees the
                    // input before the next command.
                    Input.Press(Input.Parse(words[1]));
                    Engine.Frame();
                    break;
                case "down":
                case "up":
                    Input.SetKey(Input.Parse(words[1]), words[0] == "down");
                    Engine.Frame();
                    break;
                case "tap":
                    // Every word after the method is joined back with single spaces into one
                    // argument: "tap OnGUI Buy item 3" sends "Buy item 3" to GUILayout.Tap.
                    Tap(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null, output);
                    break;
                case "texts":
                    // Only objects active in the hierarchy are listed, each text with its full
                    // path as PathOf builds it, followed by every string OnGUI drew.
                    foreach (GameObject g in Engine.Objects.Where(o => o.activeInHierarchy))
                        foreach (tk2dTextMesh t in g.GetComponents<tk2dTextMesh>())
                            output.WriteLine(PathOf(g) + ": " + t.text);
                    foreach (string drawn in GUILayout.Drawn) output.WriteLine("OnGUI: " + drawn);
                    break;
                case "get":
                    output.WriteLine(Get(words[1], words[2]));
                    break;
                case "prefs":
                    foreach (var kv in PlayerPrefs.All)
                        output.WriteLine(kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
                    break;
                default:
                    output.WriteLine("unknown command: " + words[0]);
                    break;
            }
            return true;
        }

        /// <summary>
        /// Walks up the parents recursively, so a child btnGet under DetailAchieve2 prints as
        /// "DetailAchieve2/btnGet".
        /// </summary>
        static string PathOf(GameObject g)
        {
            Transform parent = g.transform.parent;
            return parent == null ? g.name : PathOf(parent.gameObject) + "/" + g.name;
        }

        /// <summary>A tap on a button: sends the method to the named object (a path as `texts` shows
        /// it), or a wired button's own method through it to its target, with a whole number if one
        /// is given; then runs a frame.</summary>
        public static void Tap(string objectName, string method, string arg, TextWriter output)
        {
            GameObject target = Find(objectName);
            Button button = target == null ? null : target.GetComponent<Button>();
            // wired is looked for only when the tapped object has no Button of its own: it is
            // another object's Button that sends this same method to the tapped object.
            Button wired = target == null || button != null ? null : Engine.Objects.Select(o => o.GetComponent<Button>())
                .FirstOrDefault(b => b != null && b.target == target && b.method == method);
            // When the tapped object's own Button sends this method, the message goes to that
            // button's target; otherwise it goes to the object itself.
            GameObject receiver = button != null && button.method == method ? button.target : target;
            int n = 0;
            // The checks run in order and only the first that applies acts; OnGUI is matched
            // before any object is required, and a method that a wired button already sends is
            // refused with that button's path instead of being sent directly.
            if (objectName == "OnGUI") GUILayout.Tap(arg == null ? method : method + " " + arg);
            else if (target == null) output.WriteLine("no object named " + objectName);
            else if (arg != null && !int.TryParse(arg, out n)) output.WriteLine("a tap carries a whole number, not " + arg);
            else if (!target.activeInHierarchy) output.WriteLine(objectName + " is not shown");
            else if (wired != null) output.WriteLine(method + " is sent by " + PathOf(wired.gameObject));
            else if (arg == null) receiver.SendMessage(method);
            else receiver.SendMessage(method, n);
            // A frame runs even when the tap was refused.
            Engine.Frame();
        }

        /// <summary>The named scene object, or a path from one to its child ("DetailAchieve2/btnGet").</summary>
        static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            GameObject g = Engine.Find(names[0]);
            foreach (string name in names.Skip(1))
                g = g?.transform.Cast<Transform>().Select(t => t.gameObject).FirstOrDefault(c => c.name == name);
            return g;
        }

        /// <summary>One field or property of a component of the named object, or of a base class.</summary>
        public static string Get(string objectName, string path)
        {
            GameObject target = Find(objectName);
            if (target == null) return "no object named " + objectName;
            string[] steps = path.Split('.');
            // The first step is a component's short type name, or "GameObject" for the object
            // itself; later steps are member names, as in "ControlCreate.controlUI".
            object value = steps[0] == "GameObject" ? target
                : target.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == steps[0]);
            if (value == null) return objectName + " has no " + steps[0];
            foreach (string member in steps.Skip(1))
            {
                const BindingFlags any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
                FieldInfo f = null;
                PropertyInfo pr = null;
                // Each member is looked up from the value's runtime type up through its base
                // classes, public or not, instance or static, stopping at the first type that
                // declares a field or property of that name; a field wins over a property there.
                for (Type t = value.GetType(); t != null && f == null && pr == null; t = t.BaseType)
                    (f, pr) = (t.GetField(member, any), t.GetProperty(member, any));
                if (f == null && pr == null) return steps[0] + " has no member " + member;
                value = f != null ? f.GetValue(value) : pr.GetValue(value);
                if (value == null) return "null";
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
