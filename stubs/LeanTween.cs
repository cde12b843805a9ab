// Replacement of the LeanTween plug-in, written from its callers in src/: move, scale, rotate,
// alpha, color and value tweens on GameObjects and RectTransforms, run on the engine's frames, with
// easing, ping-pong loops and update and completion callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType { linear, easeInOutSine, pingPong }

public class LTDescr
{
    internal GameObject owner;
    internal Action<float> apply;
    internal float time, passed;
    internal LeanTweenType ease;
    internal int legs;
    internal bool back;
    internal Action<float> onUpdate;
    internal Action onComplete;

    public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
    public LTDescr setOnUpdate(Action<float> call) { onUpdate = call; return this; }
    public LTDescr setOnComplete(Action call) { onComplete = call; return this; }
    /// <summary>There and back the given number of times; 0 or less loops without end.</summary>
    public LTDescr setLoopPingPong(int loops) { legs = loops > 0 ? loops * 2 - 1 : -1; return this; }
    public LTDescr setLoopType(LeanTweenType type) => type == LeanTweenType.pingPong ? setLoopPingPong(0) : this;
}

public static class LeanTween
{
    internal static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(GameObject owner, float time, Action<float> apply)
    {
        var d = new LTDescr { owner = owner, time = time, apply = apply };
        tweens.Add(d);
        return d;
    }

    public static LTDescr move(GameObject g, Vector3 to, float time)
    {
        Vector3 from = g.transform.position;
        return Add(g, time, r => g.transform.position = Vector3.LerpUnclamped(from, to, r));
    }

    public static LTDescr move(RectTransform rt, Vector3 to, float time)
    {
        Vector3 from = rt.anchoredPosition;
        return Add(rt.gameObject, time, r => rt.anchoredPosition = Vector3.LerpUnclamped(from, to, r));
    }

    public static LTDescr scale(GameObject g, Vector3 to, float time)
    {
        Vector3 from = g.transform.localScale;
        return Add(g, time, r => g.transform.localScale = Vector3.LerpUnclamped(from, to, r));
    }

    public static LTDescr scale(RectTransform rt, Vector3 to, float time) => scale(rt.gameObject, to, time);

    public static LTDescr rotate(GameObject g, Vector3 to, float time)
    {
        Vector3 from = g.transform.localEulerAngles;
        return Add(g, time, r => g.transform.localEulerAngles = Vector3.LerpUnclamped(from, to, r));
    }

    public static LTDescr rotate(RectTransform rt, Vector3 to, float time) => rotate(rt.gameObject, to, time);
    public static LTDescr rotate(RectTransform rt, float angle, float time) => rotate(rt.gameObject, new Vector3(0, 0, angle), time);

    public static LTDescr color(RectTransform rt, Color to, float time)
    {
        Graphic g = rt.GetComponent<Graphic>();
        Color from = g ? g.color : to;
        return Add(rt.gameObject, time, r => { if (g) g.color = Color.LerpUnclamped(from, to, r); });
    }

    public static LTDescr alpha(RectTransform rt, float to, float time)
    {
        Graphic g = rt.GetComponent<Graphic>();
        Color c = g ? g.color : Color.white;
        return color(rt, new Color(c.r, c.g, c.b, to), time);
    }

    public static LTDescr value(GameObject g, float from, float to, float time)
    {
        LTDescr d = null;
        return d = Add(g, time, r => d.onUpdate?.Invoke(from + (to - from) * r));
    }

    internal static void Step()
    {
        foreach (var d in tweens.ToList())
        {
            if (!d.owner) { tweens.Remove(d); continue; }
            d.passed += Time.deltaTime;
            float r = d.time > 0 ? Math.Min(1, d.passed / d.time) : 1, x = d.back ? 1 - r : r;
            d.apply(d.ease == LeanTweenType.easeInOutSine ? (float)(1 - Math.Cos(Math.PI * x)) / 2 : x);
            if (r < 1) continue;
            if (d.legs != 0) { d.back = !d.back; d.passed = 0; if (d.legs > 0) d.legs--; continue; }
            tweens.Remove(d);
            d.onComplete?.Invoke();
        }
    }
}
