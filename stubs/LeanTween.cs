// Replacement for the LeanTween tween library, written from src/'s calls: move, scale and moveSpline
// tweens with speed, delay, ease and completion, advanced in the engine stand-in's frames in scaled time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum LeanTweenType { linear, easeInOutQuad }

public class LTDescr
{
    internal GameObject target;
    internal bool scaling, cancelled, started;
    internal Vector3 from, to;
    internal Vector3[] path;
    internal float time, delay, passed, speed;
    LeanTweenType ease = LeanTweenType.linear;
    Action onComplete;

    public LTDescr setOnComplete(Action action) { onComplete = action; return this; }
    public LTDescr setSpeed(float unitsPerSecond) { speed = unitsPerSecond; return this; }
    public LTDescr setDelay(float seconds) { delay = seconds; return this; }
    public LTDescr setEase(LeanTweenType type) { ease = type; return this; }

    // Returns true once the tween has ended.
    internal bool Advance(float delta)
    {
        if (delay > 0)
        {
            delay -= delta;
            if (delay > 0) return false;
            delta = -delay;
        }
        if (!started)
        {
            started = true;
            from = scaling ? target.transform.localScale : target.transform.position;
            if (speed > 0) time = Length() / speed;
        }
        passed += delta;
        float t = time <= 0 ? 1f : Math.Min(1f, passed / time);
        if (ease == LeanTweenType.easeInOutQuad) t = t < 0.5f ? 2 * t * t : 1 - (-2 * t + 2) * (-2 * t + 2) / 2;
        if (scaling) target.transform.localScale = from + (to - from) * t;
        else target.transform.position = path == null ? from + (to - from) * t : PointOnPath(t);
        if (passed < time) return false;
        onComplete?.Invoke();
        return true;
    }

    float Length()
    {
        if (path == null) return Vector3.Distance(from, to);
        float length = 0;
        for (int i = 1; i < path.Length - 2; i++) length += Vector3.Distance(path[i], path[i + 1]);
        return length;
    }

    // A Catmull-Rom curve through path[1] .. path[Length - 2]; the end points only shape the ends.
    Vector3 PointOnPath(float t)
    {
        int segments = path.Length - 3;
        float along = t * segments;
        int i = Math.Min((int)along, segments - 1);
        float u = along - i;
        Vector3 p0 = path[i], p1 = path[i + 1], p2 = path[i + 2], p3 = path[i + 3];
        return 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (u * u) + (3 * p1 - p0 - 3 * p2 + p3) * (u * u * u));
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) => Add(new LTDescr { target = gameObject, to = to, time = time });
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) => Add(new LTDescr { target = gameObject, to = to, time = time, scaling = true });
    public static LTDescr moveSpline(GameObject gameObject, Vector3[] path, float time) => Add(new LTDescr { target = gameObject, path = path, time = time });

    /// <summary>Drops the object's tweens without running their completions.</summary>
    public static void cancel(GameObject gameObject)
    {
        foreach (LTDescr tween in tweens.Where(t => t.target == (object)gameObject)) tween.cancelled = true;
        tweens.RemoveAll(t => t.cancelled);
    }

    static LTDescr Add(LTDescr tween)
    {
        tweens.Add(tween);
        return tween;
    }

    // Called by the engine stand-in once a frame; a tween of a destroyed object is dropped.
    internal static void Advance(float delta)
    {
        tweens.RemoveAll(t => t.target == null);
        foreach (LTDescr tween in tweens.ToList())
            if (!tween.cancelled && tween.target != null && tween.Advance(delta)) tweens.Remove(tween);
    }
}
