// Stand-in for the LeanTween library: move (world position) and scale (local scale) tweens of a
// GameObject, advanced once a frame by the engine stand-in.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only four ease types exist here, whereas LeanTween defines many more.
/// </summary>
public enum LeanTweenType { linear, easeOutElastic, easeOutCubic, easeInCubic }

public class LTDescr
{
    internal GameObject obj;
    internal bool scale, ignoreTimeScale;
    internal Vector3 from, to;
    internal float time, elapsed;
    internal LeanTweenType ease;
    internal Action onComplete;

    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setIgnoreTimeScale(bool ignore) { ignoreTimeScale = ignore; return this; }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, false, gameObject.transform.position, to, time); }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) { return Add(gameObject, true, gameObject.transform.localScale, to, time); }

    /// <summary>
    /// Stops the object's tweens without completing them.
    /// </summary>
    public static void cancel(GameObject gameObject) { tweens.RemoveAll(t => t.obj == gameObject); }

    static LTDescr Add(GameObject obj, bool scale, Vector3 from, Vector3 to, float time)
    {
        var t = new LTDescr { obj = obj, scale = scale, from = from, to = to, time = time };
        tweens.Add(t);
        return t;
    }

    internal static void Update()
    {
        tweens.RemoveAll(t => t.obj.destroyed);
        foreach (var t in tweens.ToArray())
        {
            if (!tweens.Contains(t)) continue;
            t.elapsed += t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            float k = Math.Min(t.elapsed / t.time, 1);
            var v = t.from + (t.to - t.from) * Ease(t.ease, k);
            if (t.scale) t.obj.transform.localScale = v;
            else t.obj.transform.position = v;
            if (k < 1) continue;
            tweens.Remove(t);
            t.onComplete?.Invoke();
        }
    }

    static float Ease(LeanTweenType ease, float k)
    {
        switch (ease)
        {
            case LeanTweenType.easeInCubic: return k * k * k;
            case LeanTweenType.easeOutCubic: return 1 - (1 - k) * (1 - k) * (1 - k);
            case LeanTweenType.easeOutElastic: return k >= 1 ? 1 : (float)(Math.Pow(2, -10 * k) * Math.Sin((k * 10 - 0.75) * 2 * Math.PI / 3) + 1);
            default: return k;
        }
    }
}
