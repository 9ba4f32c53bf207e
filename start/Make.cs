// Small helpers the scene and prefab builders use to make objects, as the engine's editor would.
using System;
using UnityEngine;

namespace Start
{
    public static class Make
    {
        /// <summary>A new object under the parent, at a local position.</summary>
        public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
        {
            GameObject g = new GameObject(name);
            if (parent != null) g.transform.parent = parent.transform;
            g.transform.localPosition = new Vector3(x, y, z);
            g.SetActive(active);
            return g;
        }

        /// <summary>Adds a component, sets it up and returns it.</summary>
        public static T With<T>(this GameObject g, Action<T> setup = null) where T : Component
        {
            T c = g.AddComponent<T>();
            setup?.Invoke(c);
            return c;
        }

        /// <summary>An object named after its script, carrying it.</summary>
        public static T Script<T>(GameObject parent = null, string name = null, bool active = true) where T : Component
        {
            return Obj(name ?? typeof(T).Name, parent, active: active).With<T>();
        }

        public static tk2dTextMesh Text(string name, GameObject parent, string text = "", float x = 0, float y = 0)
        {
            return Obj(name, parent, x, y).With<tk2dTextMesh>(t => t.text = text);
        }

        public static tk2dSprite Sprite(string name, GameObject parent, int id = 0, float x = 0, float y = 0, bool active = true)
        {
            tk2dSprite s = Obj(name, parent, x, y, active: active).With<tk2dSprite>();
            s.SetSprite(id);
            return s;
        }

        /// <summary>A text label whose counting effect the shop and achievements drive.</summary>
        public static tk2dTextMesh Counter(string name, GameObject parent)
        {
            tk2dTextMesh t = Text(name, parent);
            t.gameObject.With<EffectGold>();
            return t;
        }

        /// <summary>A button whose tap sends the method to the target, as the engine's UI wires it.</summary>
        public static GameObject Wire(this GameObject button, GameObject target, string method)
        {
            button.With<Button>(b => { b.target = target; b.method = method; });
            return button;
        }

        /// <summary>A placeholder for missing art.</summary>
        public static GameObject Blank(string name, GameObject parent = null, bool active = true)
        {
            return Obj(name, parent, active: active);
        }

        public static AudioClip Clip(string name) { return new AudioClip { name = name }; }

        /// <summary>Fills every unset AudioClip field of a script with a named placeholder clip.</summary>
        public static T Clips<T>(this T script) where T : Component
        {
            foreach (var f in typeof(T).GetFields())
                if (f.FieldType == typeof(AudioClip) && f.GetValue(script) == null) f.SetValue(script, Clip(f.Name));
            return script;
        }
    }

    /// <summary>The engine UI's button: a tap on it sends its method to the object it is wired to.</summary>
    public class Button : MonoBehaviour
    {
        public GameObject target;
        public string method;
    }
}
