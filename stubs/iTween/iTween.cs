// Stand-in for the iTween tweening plug-in: real tweens over scaled time (MoveTo, MoveBy, ScaleTo,
// RotateBy, Stop), each a component on its target as in the plug-in; keys in any case; time,
// delay, easetype, looptype (none, pingPong) and oncomplete, sent to the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only these three ease types and two loop types exist. A name from the plug-in's wider set,
    /// such as easeOutQuad or loop, makes Enum.Parse throw where iTween accepts it.
    /// </summary>
    public enum EaseType { linear, easeInOutExpo, easeInOutBack }
    public enum LoopType { none, pingPong }

    enum Kind { Move, Scale, Rotate }

    Kind kind;
    Hashtable args;
    bool relative, running, stopped;
    float duration = 1, delay, elapsed;
    /// <summary>
    /// A tween with no easetype eases in and out here. In iTween the default is easeOutExpo.
    /// </summary>
    EaseType ease = EaseType.easeInOutExpo;
    LoopType loopType;
    string onComplete;
    Vector3 from, to;
    bool forward = true;

    public static Hashtable Hash(params object[] pairs)
    {
        Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, false, args); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.Move, true, args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, false, args); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, true, args); }

    /// <summary>Stops every tween on the target.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>()) t.Finish();
    }

    static void Launch(GameObject target, Kind kind, bool relative, Hashtable args)
    {
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.relative = relative;
        t.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        if (t.args.ContainsKey("time")) t.duration = Number(t.args["time"]);
        if (t.args.ContainsKey("delay")) t.delay = Number(t.args["delay"]);
        if (t.args.ContainsKey("easetype")) t.ease = t.args["easetype"] is EaseType e ? e : (EaseType)Enum.Parse(typeof(EaseType), t.args["easetype"].ToString(), true);
        if (t.args.ContainsKey("looptype")) t.loopType = t.args["looptype"] is LoopType l ? l : (LoopType)Enum.Parse(typeof(LoopType), t.args["looptype"].ToString(), true);
        if (t.args.ContainsKey("oncomplete")) t.onComplete = t.args["oncomplete"].ToString();
    }

    static float Number(object o) { return Convert.ToSingle(o, System.Globalization.CultureInfo.InvariantCulture); }

    void Finish()
    {
        stopped = true;
        Destroy(this);
    }

    void Begin()
    {
        running = true;
        foreach (iTween other in GetComponents<iTween>())
            if (other != this && other.running && !other.stopped && other.kind == kind) other.Finish();
        from = kind == Kind.Move ? transform.position : kind == Kind.Scale ? transform.localScale : transform.localRotation.eulerAngles;
        Vector3 amount = new Vector3(Get("x", 0), Get("y", 0), Get("z", 0));
        if (kind == Kind.Move && relative) to = from + transform.rotation * amount;
        else if (kind == Kind.Rotate) to = from + amount * 360;
        else
        {
            Vector3 whole = args.ContainsKey(kind == Kind.Move ? "position" : "scale")
                ? (Vector3)args[kind == Kind.Move ? "position" : "scale"] : from;
            to = new Vector3(Get("x", whole.x), Get("y", whole.y), Get("z", whole.z));
        }
    }

    float Get(string key, float fallback) { return args.ContainsKey(key) ? Number(args[key]) : fallback; }

    void Update()
    {
        if (stopped || args == null) return;
        if (delay > 0) { delay -= Time.deltaTime; if (delay > 0) return; }
        if (!running) Begin();
        elapsed += Time.deltaTime;
        float p = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
        Apply(forward ? p : 1 - p);
        if (p < 1) return;
        if (onComplete != null) gameObject.SendMessage(onComplete);
        if (loopType == LoopType.none) { Finish(); return; }
        elapsed = 0;
        if (loopType == LoopType.pingPong) forward = !forward;
    }

    void Apply(float p)
    {
        float k = Ease(p);
        Vector3 v = from + (to - from) * k;
        if (kind == Kind.Move) transform.position = v;
        else if (kind == Kind.Scale) transform.localScale = v;
        else transform.localRotation = Quaternion.Euler(v);
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.easeInOutExpo:
                if (t <= 0 || t >= 1) return t;
                return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, -20 * t + 10)) / 2;
            case EaseType.easeInOutBack:
                const float c = 1.70158f * 1.525f;
                return t < 0.5f
                    ? (float)(Math.Pow(2 * t, 2) * ((c + 1) * 2 * t - c)) / 2
                    : (float)(Math.Pow(2 * t - 2, 2) * ((c + 1) * (t * 2 - 2) + c) + 2) / 2;
            default:
                return t;
        }
    }
}
