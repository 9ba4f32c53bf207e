// Stand-in for the engine's Instantiate: copies an object tree and the serialized fields of its
// components (public or [SerializeField], of types the engine serializes); references that point
// inside the tree are pointed at the copies. Other fields start from their initial values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        public static T Clone<T>(T original, Action<Transform> place = null) where T : Object
        {
            GameObject root = original is GameObject g ? g : original is Component c ? c.go : null;
            // Only game objects and components can be copied here, and any other object, such as a
            // material, throws. Unity's Instantiate copies those objects too.
            if (root == null) throw new ArgumentException("Only game objects and components can be instantiated");
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            GameObject copy;
            Engine.cloning++;
            try
            {
                copy = CopyTree(root, map, pairs);
                Func<object, object> remap = o => o is Object obj && map.TryGetValue(obj, out Object m) ? m : o;
                foreach (var (from, to) in pairs)
                {
                    CopyFields(from, to, remap);
                    from.CopyStateTo(to, remap);
                }
                copy.name = root.name + "(Clone)";
                copy.tr.localPos = root.tr.position;
                copy.tr.localRot = root.tr.rotation;
                copy.tr.localScl = root.tr.lossyScale;
                place?.Invoke(copy.tr);
            }
            finally { Engine.cloning--; }
            Engine.Cloned(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject from, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            GameObject to = new GameObject(from.name) { layer = from.layer };
            to.activeFlag = from.activeFlag;
            map[from] = to;
            map[from.tr] = to.tr;
            to.tr.localPos = from.tr.localPos;
            to.tr.localRot = from.tr.localRot;
            to.tr.localScl = from.tr.localScl;
            foreach (Component c in from.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = to;
                if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag;
                to.components.Add(n);
                n.OnAdded();
                Engine.ComponentAdded(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform child in from.tr.children)
            {
                if (child.go.destroyed) continue;
                GameObject kid = CopyTree(child.go, map, pairs);
                kid.tr.parentT = to.tr;
                to.tr.children.Add(kid.tr);
            }
            return to;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        static FieldInfo[] Serialized(Type type)
        {
            if (fieldCache.TryGetValue(type, out FieldInfo[] found)) return found;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Engine.AnyInstance | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        && Serializable(f.FieldType))
                        list.Add(f);
            return fieldCache[type] = list.ToArray();
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsValueType && t.Namespace == "UnityEngine") return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            return t.IsClass && t.Assembly == typeof(Cloner).Assembly && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static void CopyFields(object from, object to, Func<object, object> remap)
        {
            foreach (FieldInfo f in Serialized(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), remap));
        }

        static object Copy(object value, Func<object, object> remap)
        {
            if (value is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), remap), i);
                return n;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(value.GetType());
                foreach (object o in list) n.Add(Copy(o, remap));
                return n;
            }
            // A [Serializable] class instance held in a field comes back from remap unchanged, so
            // the clone shares that instance with the original. Unity gives the clone its own copy
            // of such a value.
            return remap(value);
        }
    }
}
