// Stand-in for the iTween tweening asset: a component added to the target object that runs one
// tween (MoveTo, RotateTo, ScaleFrom, PunchScale, ValueTo) frame by frame and removes itself when
// it ends. Only the members and options the game's scripts pass are handled.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutCubic, easeOutBack }
    public enum LoopType { none, loop }

    enum Kind { Move, Rotate, Scale, Punch, Value }

    Kind kind;
    Hashtable args;
    float time = 1f, delay, elapsed;
    /// <summary>
    /// The stub defaults to easeOutCubic when no easetype is given, while iTween's own default is
    /// easeOutExpo.
    /// </summary>
    EaseType ease = EaseType.easeOutCubic;
    LoopType loop = LoopType.none;
    bool local;
    Vector3 start, end;
    float from, to;

    public static Hashtable Hash(params object[] pairs)
    {
        Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, Kind.Move, args);
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, Kind.Rotate, args);
    public static void ScaleFrom(GameObject target, Hashtable args) => Launch(target, Kind.Scale, args);
    public static void PunchScale(GameObject target, Hashtable args) => Launch(target, Kind.Punch, args);
    public static void ValueTo(GameObject target, Hashtable args) => Launch(target, Kind.Value, args);

    /// <summary>Stops and removes every tween on the object.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>()) t.Finish();
    }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        // A new tween of the same kind replaces the one already running on the object.
        if (kind != Kind.Value)
            foreach (iTween old in target.GetComponents<iTween>())
                if (old.kind == kind) old.Finish();
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = args;
        if (args.ContainsKey("time")) t.time = Convert.ToSingle(args["time"]);
        if (args.ContainsKey("delay")) t.delay = Convert.ToSingle(args["delay"]);
        if (args.ContainsKey("easetype")) t.ease = (EaseType)args["easetype"];
        if (args.ContainsKey("looptype")) t.loop = (LoopType)args["looptype"];
        t.local = args.ContainsKey("islocal") && (bool)args["islocal"];
        t.Setup();
    }

    void Setup()
    {
        Transform tr = transform;
        switch (kind)
        {
            case Kind.Move:
                start = local ? tr.localPosition : tr.position;
                // Only x, y and z entries set the target here; iTween's MoveTo also takes the
                // whole target from a "position" entry, which this stub ignores.
                end = Axes(start);
                break;
            case Kind.Rotate:
                start = local ? tr.localEulerAngles : tr.eulerAngles;
                end = Axes(start);
                break;
            case Kind.Scale:
                // ScaleFrom jumps to the given scale at once and grows back to the current one.
                end = tr.localScale;
                start = args.ContainsKey("scale") ? (Vector3)args["scale"] : Axes(end);
                tr.localScale = start;
                break;
            case Kind.Punch:
                start = tr.localScale;
                // An "amount" entry is ignored here, though iTween's PunchScale takes the shake's
                // size from it as well as from x, y and z.
                end = Axes(Vector3.zero);
                break;
            case Kind.Value:
                from = Convert.ToSingle(args["from"]);
                to = Convert.ToSingle(args["to"]);
                break;
        }
    }

    Vector3 Axes(Vector3 v)
    {
        if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) v.z = Convert.ToSingle(args["z"]);
        return v;
    }

    void Update()
    {
        if (!enabled) return;
        if (delay > 0f)
        {
            delay -= Time.deltaTime;
            return;
        }
        elapsed += Time.deltaTime;
        float t = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
        Apply(t);
        if (t < 1f) return;
        if (loop == LoopType.loop) elapsed = 0f;
        else Finish();
    }

    void Apply(float t)
    {
        float e = Ease(t);
        Transform tr = transform;
        switch (kind)
        {
            case Kind.Move:
                if (local) tr.localPosition = Vector3.LerpUnclamped(start, end, e);
                else tr.position = Vector3.LerpUnclamped(start, end, e);
                break;
            case Kind.Rotate:
                Vector3 r = new Vector3(Mathf.LerpAngle(start.x, end.x, e), Mathf.LerpAngle(start.y, end.y, e), Mathf.LerpAngle(start.z, end.z, e));
                if (local) tr.localEulerAngles = r;
                else tr.eulerAngles = r;
                break;
            case Kind.Scale:
                tr.localScale = Vector3.LerpUnclamped(start, end, e);
                break;
            case Kind.Punch:
                // A damped shake around the starting scale that settles back on it.
                tr.localScale = start + end * (Mathf.Sin(t * Mathf.PI * 6f) * (1f - t));
                break;
            case Kind.Value:
                float value = t >= 1f ? to : from + (to - from) * e;
                GameObject receiver = args.ContainsKey("onupdatetarget") ? (GameObject)args["onupdatetarget"] : gameObject;
                if (args.ContainsKey("onupdate") && receiver) receiver.SendMessage((string)args["onupdate"], value);
                break;
        }
    }

    float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.linear:
                return t;
            case EaseType.easeOutBack:
                const float s = 1.70158f;
                t -= 1f;
                return t * t * ((s + 1f) * t + s) + 1f;
            default:
                t -= 1f;
                return t * t * t + 1f;
        }
    }

    void Finish()
    {
        enabled = false;
        Destroy(this);
    }
}
