// Stand-in for iTween (the tween library): only the calls the game makes. Each call adds an iTween
// component to the target; its Update (simulated Time.deltaTime) moves, scales, rotates or shakes the
// transform, or feeds a value to "onupdate", and ends exactly on the target. Then "oncomplete" is sent
// by SendMessage to "oncompletetarget" (default: the tweened object) with "oncompleteparams".
// Keys are case-insensitive. A new move/scale/rotate tween replaces an older one of the same kind on
// that object. Looptype loop/pingPong keeps going; "none" removes the component at the end.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// These numbers differ from iTween's EaseType, which starts at easeInQuad and has more
    /// members, so only a name or this enum's own value picks the same curve.
    /// </summary>
    public enum EaseType { linear, easeInCubic, easeInQuart, easeInExpo, easeOutBack, easeInOutBack, easeOutBounce }
    /// <summary>
    /// pingPong keeps the number 2 it has in iTween; a value of 1, iTween's loop, restarts every
    /// cycle here without reversing.
    /// </summary>
    public enum LoopType { none, pingPong = 2 }

    enum Kind { MoveTo, MoveBy, ScaleTo, RotateTo, ShakeRotation, ValueTo, FadeTo }

    Kind kind;
    Hashtable args;
    bool isLocal, began, reverse, done;
    float delay, time, elapsed;
    EaseType ease;
    LoopType loop;
    Vector3 from, to, amount;
    float fromValue, toValue;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        // An odd trailing argument is dropped without a message, unlike iTween's Hash, which logs
        // an error and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveTo); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveBy); }
    public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveBy); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleTo); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateTo); }
    public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakeRotation); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.ValueTo); }
    // Nothing here renders, so a fade only takes its time.
    public static void FadeTo(GameObject target, float alpha, float time) { Launch(target, Hash("alpha", alpha, "time", time), Kind.FadeTo); }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        Hashtable a = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
        if (kind != Kind.ValueTo && kind != Kind.FadeTo)
        {
            foreach (iTween old in target.GetComponents<iTween>())
                if (!old.done && Group(old.kind) == Group(kind)) { old.done = true; Destroy(old); }
        }
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = a;
        t.isLocal = a.ContainsKey("islocal") && (bool)a["islocal"];
        t.delay = Float(a, "delay", 0f);
        t.ease = a.ContainsKey("easetype") ? Parse<EaseType>(a["easetype"]) : EaseType.linear;
        t.loop = a.ContainsKey("looptype") ? Parse<LoopType>(a["looptype"]) : LoopType.none;
    }

    static int Group(Kind k) { return k == Kind.MoveBy ? (int)Kind.MoveTo : (int)k; }

    static float Float(Hashtable a, string key, float def) { return a.ContainsKey(key) ? Convert.ToSingle(a[key]) : def; }

    static T Parse<T>(object v) where T : struct
    {
        if (v is T) return (T)v;
        return (T)Enum.Parse(typeof(T), v.ToString(), true);
    }

    void Update()
    {
        if (done || args == null) return; // args is null on an iTween added by hand
        if (!began)
        {
            delay -= Time.deltaTime;
            if (delay > 0f) return;
            Begin();
            CallBack("onstart", null);
        }
        elapsed += Time.deltaTime;
        float p = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
        Apply(reverse ? 1f - p : p, p >= 1f);
        if (kind == Kind.ValueTo) CallBack("onupdate", Current(reverse ? 1f - p : p, p >= 1f));
        else CallBack("onupdate", null);
        if (p < 1f) return;

        if (loop == LoopType.none) { done = true; Destroy(this); }
        else { elapsed = 0f; if (loop == LoopType.pingPong) reverse = !reverse; }
        CallBack("oncomplete", null);
    }

    // Start values are read when the tween begins (after its delay).
    void Begin()
    {
        began = true;
        Transform tr = transform;
        switch (kind)
        {
            case Kind.MoveTo:
                from = isLocal ? tr.localPosition : tr.position;
                // Only "position" or the x/y/z keys are read; a "path" key, which iTween's MoveTo
                // follows, has no effect in this stub.
                to = Target("position", from);
                break;
            case Kind.MoveBy:
                from = tr.position;
                to = from + tr.rotation * Target("amount", Vector3.zero);
                break;
            case Kind.ScaleTo:
                from = tr.localScale;
                to = Target("scale", from);
                break;
            case Kind.RotateTo:
                from = isLocal ? tr.localEulerAngles : tr.eulerAngles;
                Vector3 goal = Target("rotation", from);
                to = new Vector3(from.x + Turn(from.x, goal.x), from.y + Turn(from.y, goal.y), from.z + Turn(from.z, goal.z));
                break;
            case Kind.ShakeRotation:
                from = to = isLocal ? tr.localEulerAngles : tr.eulerAngles;
                amount = Target("amount", Vector3.zero);
                break;
            case Kind.ValueTo:
                fromValue = Float(args, "from", 0f);
                toValue = Float(args, "to", 0f);
                break;
        }
        if (args.ContainsKey("time")) time = Float(args, "time", 1f);
        else if (args.ContainsKey("speed"))
        {
            float span = kind == Kind.ValueTo ? Math.Abs(toValue - fromValue) : (to - from).magnitude;
            float speed = Float(args, "speed", 1f);
            time = speed > 0f ? span / speed : 0f;
        }
        else time = 1f;
    }

    // A Vector3 under key, or its x/y/z keys over the given base.
    Vector3 Target(string key, Vector3 v)
    {
        if (args.ContainsKey(key) && args[key] is Vector3) return (Vector3)args[key];
        return new Vector3(Float(args, "x", v.x), Float(args, "y", v.y), Float(args, "z", v.z));
    }

    static float Turn(float a, float b)
    {
        float d = (b - a) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return d;
    }

    object Current(float p, bool end)
    {
        float e = end ? p : Ease(ease, p);
        return fromValue + (toValue - fromValue) * e;
    }

    void Apply(float p, bool end)
    {
        Transform tr = transform;
        float e = end ? p : Ease(ease, p);
        Vector3 v = from + (to - from) * e;
        switch (kind)
        {
            case Kind.MoveTo:
                if (isLocal) tr.localPosition = v; else tr.position = v;
                break;
            case Kind.MoveBy:
                tr.position = v;
                break;
            case Kind.ScaleTo:
                tr.localScale = v;
                break;
            case Kind.RotateTo:
                if (isLocal) tr.localEulerAngles = v; else tr.eulerAngles = v;
                break;
            case Kind.ShakeRotation:
                float k = end ? 0f : 1f - p;
                Vector3 s = from + new Vector3(amount.x * k * UnityEngine.Random.Range(-1f, 1f),
                    amount.y * k * UnityEngine.Random.Range(-1f, 1f), amount.z * k * UnityEngine.Random.Range(-1f, 1f));
                if (isLocal) tr.localEulerAngles = s; else tr.eulerAngles = s;
                break;
        }
    }

    // ValueTo passes the current value to onupdate; other callbacks take "<name>params".
    void CallBack(string name, object value)
    {
        string method = args[name] as string;
        if (string.IsNullOrEmpty(method)) return;
        GameObject target = args[name + "target"] as GameObject;
        if (target == null) target = gameObject;
        object param = value ?? args[name + "params"];
        if (param != null) target.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
        else target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
    }

    static float Ease(EaseType type, float t)
    {
        const float s = 1.70158f;
        switch (type)
        {
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeInQuart: return t * t * t * t;
            // At 0 this returns 0, where iTween's formula gives 2 to the power -10, about 0.001.
            case EaseType.easeInExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
            case EaseType.easeOutBack: { float u = t - 1; return u * u * ((s + 1) * u + s) + 1; }
            case EaseType.easeInOutBack:
                {
                    float b = s * 1.525f, u = t * 2;
                    if (u < 1) return 0.5f * (u * u * ((b + 1) * u - b));
                    u -= 2;
                    return 0.5f * (u * u * ((b + 1) * u + b) + 2);
                }
            case EaseType.easeOutBounce:
                if (t < 1 / 2.75f) return 7.5625f * t * t;
                if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
            default: return t;
        }
    }
}
