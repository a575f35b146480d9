// Stands in for iTween, the free animation library: linear tweens run over frames by a component on
// the target, with only the calls and keys the scripts use.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind { Value, Move, Scale, Rotate, Shake }

    Kind kind;
    Hashtable args;
    float time;
    float delay;
    float elapsed;
    bool running;
    bool stopped;
    float from, to;
    Vector3 start, end;

    /// <summary>
    /// An odd number of arguments silently drops the last key here, while iTween logs an error and
    /// returns null.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }

    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }

    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.Shake, args); }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        // A new tween of the same kind stops the one already running on the object.
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (old.kind == kind && !old.stopped)
            {
                old.stopped = true;
                Destroy(old);
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        // Only "time" sets the length. The "speed" key, which iTween turns into a duration, is
        // ignored here, and so is "looptype", so every tween runs exactly once.
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
    }

    void Update()
    {
        if (stopped)
            return;

        elapsed += Time.deltaTime;
        if (elapsed < delay)
            return;

        if (!running)
        {
            running = true;
            Begin();
        }

        float percent = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
        Apply(percent);

        if (percent >= 1f)
        {
            stopped = true;
            // The message goes only to the tween's own object and carries no argument. The
            // "oncompletetarget" and "oncompleteparams" keys, which iTween honours, are ignored
            // here, and so is "onstart".
            if (args.ContainsKey("oncomplete"))
                gameObject.SendMessage((string)args["oncomplete"]);
            Destroy(this);
        }
    }

    bool IsLocal
    {
        get { return args.ContainsKey("islocal") && (bool)args["islocal"]; }
    }

    void Begin()
    {
        switch (kind)
        {
            case Kind.Value:
                from = Convert.ToSingle(args["from"]);
                to = Convert.ToSingle(args["to"]);
                break;
            case Kind.Move:
                start = IsLocal ? transform.localPosition : transform.position;
                // Only a Vector3 is accepted. A Transform, which iTween also takes as "position",
                // fails this cast, and separate "x", "y", "z" keys leave it null and throw. The
                // same holds for "scale" and "rotation" below.
                end = (Vector3)args["position"];
                break;
            case Kind.Scale:
                start = transform.localScale;
                end = (Vector3)args["scale"];
                break;
            case Kind.Rotate:
                start = IsLocal ? transform.localEulerAngles : transform.eulerAngles;
                end = (Vector3)args["rotation"];
                // Each angle turns the short way round.
                start = new Vector3(end.x - Turn(start.x, end.x), end.y - Turn(start.y, end.y), end.z - Turn(start.z, end.z));
                break;
            case Kind.Shake:
                start = transform.position;
                break;
        }
    }

    static float Turn(float a, float b)
    {
        float d = (b - a) % 360f;
        if (d > 180f)
            d -= 360f;
        if (d < -180f)
            d += 360f;
        return d;
    }

    void Apply(float percent)
    {
        bool last = percent >= 1f;
        // Interpolation here is always linear and "easetype" is never read, whereas iTween eases
        // out exponentially unless told otherwise. At 0.5, a move from 0 to 10 stands at 5 here.
        Vector3 v = last ? end : start + (end - start) * percent;
        switch (kind)
        {
            case Kind.Value:
                float value = last ? to : from + (to - from) * percent;
                // The value goes only to this object; iTween's "onupdatetarget" is ignored.
                if (args.ContainsKey("onupdate"))
                    gameObject.SendMessage((string)args["onupdate"], value);
                break;
            case Kind.Move:
                if (IsLocal)
                    transform.localPosition = v;
                else
                    transform.position = v;
                break;
            case Kind.Scale:
                transform.localScale = v;
                break;
            case Kind.Rotate:
                if (IsLocal)
                    transform.localEulerAngles = v;
                else
                    transform.eulerAngles = v;
                break;
            case Kind.Shake:
                // Only the "y" amount is read, and the offset is redrawn at full strength every
                // frame. iTween also shakes along "x", "z" or "amount" and lets the shake die
                // down. A missing "y" converts to 0, which means no shake.
                float amount = Convert.ToSingle(args["y"]);
                transform.position = last ? start : start + new Vector3(0f, UnityEngine.Random.Range(-amount, amount), 0f);
                break;
        }
    }
}
