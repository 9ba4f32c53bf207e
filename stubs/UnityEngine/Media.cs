// Stand-in for the engine's renderers, materials, cameras, audio and particles: they keep their
// state and draw or play nothing. GUILayout keeps what OnGUI draws this frame, so the host can
// show its labels and tap its buttons.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }
    public class MeshFilter : Component { }

    public class Camera : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool loop;
        public float volume = 1;
        /// <summary>Clips started, newest last: what the speaker would have played.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play() { if (clip != null) played.Add(clip); }
        public void Stop() { }
        public void PlayOneShot(AudioClip oneShot) { if (oneShot != null) played.Add(oneShot); }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
    }

    public static class GUILayout
    {
        static readonly HashSet<string> taps = new HashSet<string>();
        /// <summary>Labels and buttons that OnGUI drew in the last frame.</summary>
        public static readonly List<string> Drawn = new List<string>();
        static readonly List<string> drawing = new List<string>();

        public static void Label(string text) { drawing.Add(text); }
        /// <summary>True in the frame after the host tapped the button with this text.</summary>
        public static bool Button(string text)
        {
            drawing.Add("[" + text + "]");
            return taps.Remove(text);
        }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }

        /// <summary>The host's tap on a button that OnGUI draws.</summary>
        public static void Tap(string text) { taps.Add(text); }

        internal static void EndFrame()
        {
            if (drawing.Count == 0 && Drawn.Count == 0) return;
            Drawn.Clear();
            Drawn.AddRange(drawing);
            drawing.Clear();
        }
    }
}
