// Own small replacement for the iTween tween library: MoveTo, ScaleTo, RotateTo, ShakeRotation and
// Stop. A running tween is an iTween component on its object; each frame it moves the value by
// Time.deltaTime, and at the end of each pass it calls the oncomplete method by name on the
// target's scripts. A new tween replaces one of the same kind on its object. Hash keys are matched without regard to case.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityStandIn;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutElastic }
    public enum LoopType { none, loop, pingPong }

    enum Kind { Move, Scale, Rotate, Shake }

    Kind kind;
    Hashtable args;
    bool local;
    Vector3 from, to;
    float duration, elapsed;
    EaseType ease;
    LoopType loop;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Move);
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Scale);
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Rotate);
    public static void ShakeRotation(GameObject target, Hashtable args) => Launch(target, args, Kind.Shake);

    public static void Stop(GameObject target)
    {
        foreach (var tween in target.components.OfType<iTween>().ToList()) Destroy(tween);
    }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        // As in iTween, a new tween replaces the running one of the same kind on its object.
        foreach (var old in target.components.OfType<iTween>().Where(t => t.kind == kind).ToList()) Destroy(old);
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.local = args["islocal"] is bool b && b;
        tween.ease = args["easetype"] is EaseType e ? e : EaseType.linear;
        tween.loop = args["looptype"] is LoopType l ? l : LoopType.none;
        tween.from = tween.Current();
        Vector3 start = kind == Kind.Shake ? Vector3.zero : tween.from;
        tween.to = new Vector3(Get(args, "x", start.x), Get(args, "y", start.y), Get(args, "z", start.z));
        float distance = (tween.to - start).magnitude;
        tween.duration = args.ContainsKey("speed") ? distance / Convert.ToSingle(args["speed"]) : args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
    }

    static float Get(Hashtable args, string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

    Vector3 Current() => kind == Kind.Scale ? transform.localScale
        : kind == Kind.Move ? (local ? transform.localPosition : transform.position)
        : local ? transform.localRotation.eulerAngles : transform.eulerAngles;

    void Apply(Vector3 value)
    {
        if (kind == Kind.Scale) transform.localScale = value;
        else if (kind == Kind.Move) { if (local) transform.localPosition = value; else transform.position = value; }
        else if (local) transform.localRotation = Quaternion.Euler(value);
        else transform.eulerAngles = value;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration <= 0 ? 1f : Mathf.Clamp01(elapsed / duration);
        if (kind == Kind.Shake)
        {
            // A shake swings randomly within the amount, fading out, and ends where it began.
            float fade = 1f - t;
            Apply(from + new Vector3(to.x * UnityEngine.Random.Range(-1f, 1f), to.y * UnityEngine.Random.Range(-1f, 1f), to.z * UnityEngine.Random.Range(-1f, 1f)) * fade);
        }
        else Apply(Vector3.Lerp(from, to, Ease(t)));
        if (t < 1f) return;

        if (args["oncomplete"] is string method)
        {
            var target = args["oncompletetarget"] as GameObject ?? gameObject;
            foreach (var script in target.components.OfType<MonoBehaviour>().ToList()) Engine.Send(script, method);
        }
        if (this == null) return;
        if (loop == LoopType.none) { Destroy(this); return; }
        if (loop == LoopType.pingPong && kind != Kind.Shake) (from, to) = (to, from);
        else Apply(from);
        elapsed = 0f;
    }

    float Ease(float t) => ease == EaseType.easeOutElastic && t > 0f && t < 1f
        ? 1f + Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * Mathf.PI / 3f))
        : t;
}
