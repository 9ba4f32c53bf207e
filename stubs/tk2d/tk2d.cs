// Stand-in for the 2D sprite toolkit: sprites keep their sprite id and colour, clipped sprites
// their rectangle, text meshes their text (Key sets it from the loaded language file), and
// animators play named clips of a placeholder length.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField] int spriteIdValue;
    [SerializeField] Color colorValue = Color.white;
    /// <summary>Size of the sprite's untrimmed art, set by the prefab builder.</summary>
    public Vector3 artSize = Vector3.one;

    public Color color { get { return colorValue; } set { colorValue = value; } }
    public void SetSprite(int newSpriteId) { spriteIdValue = newSpriteId; }
    public Bounds GetUntrimmedBounds() { return new Bounds(new Vector3(artSize.x / 2, artSize.y / 2, 0), artSize); }
}

public class tk2dSprite : tk2dBaseSprite { }
public class tk2dSlicedSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite
{
    public Rect ClipRect = new Rect(0, 0, 1, 1);
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] string textValue = "";
    [SerializeField] string key;
    public string text { get { return textValue; } set { textValue = value; } }
    /// <summary>Sets the text to this key's text in the loaded language file.</summary>
    public string Key
    {
        get { return key; }
        set { key = value; textValue = LanguageManager.GetText(value); }
    }
}

public class tk2dCamera : MonoBehaviour
{
    public float nativeResolutionWidth = 960;
}

public class tk2dUIScrollableArea : MonoBehaviour { }

[System.Serializable]
public class tk2dSpriteAnimationClip
{
    public string name;
    public float length;
    public int frames;
    public bool loop;
}

/// <summary>Plays named clips; a clip the builder did not define lasts half a second.</summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
    public List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();
    public int DefaultClipId;
    public bool playAutomatically;
    tk2dSpriteAnimationClip current;
    float time;
    bool playing;

    public tk2dSpriteAnimationClip CurrentClip { get { return current; } }
    public int CurrentFrame
    {
        get { return current == null || current.length <= 0 ? 0 : System.Math.Min(current.frames - 1, (int)(time / current.length * current.frames)); }
    }

    tk2dSpriteAnimationClip Clip(string name)
    {
        tk2dSpriteAnimationClip c = clips.FirstOrDefault(x => x.name == name);
        if (c == null) clips.Add(c = new tk2dSpriteAnimationClip { name = name, length = 0.5f, frames = 6 });
        return c;
    }

    public tk2dSpriteAnimationClip GetClipById(int id)
    {
        if (clips.Count == 0) Clip("default");
        return id >= 0 && id < clips.Count ? clips[id] : null;
    }

    public void Play() { Play(GetClipById(DefaultClipId).name); }
    public void Play(string name) { current = Clip(name); time = 0; playing = true; }
    public void PlayFromFrame(int frame)
    {
        if (current == null) current = GetClipById(DefaultClipId);
        time = current.frames == 0 ? 0 : frame * current.length / current.frames;
        playing = true;
    }
    public bool IsPlaying(string name) { return playing && current != null && current.name == name; }
    public bool IsPlaying(tk2dSpriteAnimationClip clip) { return playing && current == clip; }

    public void UpdateAnimation(float deltaTime)
    {
        if (!playing || current == null) return;
        time += deltaTime;
        if (time < current.length) return;
        if (current.loop) time %= current.length;
        else { time = current.length; playing = false; }
    }

    void Start() { if (playAutomatically && current == null) Play(); }
    void Update() { UpdateAnimation(Time.deltaTime); }
}
