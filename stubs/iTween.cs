// Replacement of the iTween plug-in, written from its callers in src/: MoveTo, MoveAdd and ColorTo
// with the Hash keys they pass (case-insensitive), easing and ping-pong loops. As in the plug-in, a
// tween is a component on its object, so it ends with the object; a new tween of one kind replaces
// the running one of that kind.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutSine, spring }
    public enum LoopType { none, pingPong }

    string kind;
    Action<float> apply;
    float time = 1, passed;
    EaseType ease;
    LoopType loop;
    bool back, stopped;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    static void Launch(GameObject target, string kind, Hashtable args, Action<float> apply)
    {
        foreach (var old in target.comps.OfType<iTween>().Where(t => t.kind == kind).ToList()) { old.stopped = true; Destroy(old); }
        var tw = target.AddComponent<iTween>();
        tw.kind = kind;
        tw.apply = apply;
        if (args["time"] != null) tw.time = Convert.ToSingle(args["time"]);
        if (args["easetype"] is EaseType e) tw.ease = e;
        if (args["looptype"] is LoopType l) tw.loop = l;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 from = target.transform.position, to = (Vector3)args["position"];
        Launch(target, "move", args, r => target.transform.position = Vector3.LerpUnclamped(from, to, r));
    }

    public static void MoveAdd(GameObject target, Hashtable args)
    {
        Vector3 from = target.transform.position, to = from + (Vector3)args["amount"];
        Launch(target, "move", args, r => target.transform.position = Vector3.LerpUnclamped(from, to, r));
    }

    public static void ColorTo(GameObject target, Hashtable args)
    {
        Material m = target.GetComponent<MeshRenderer>()?.material;
        if (m == null) return;
        Color from = m.color, to = (Color)args["color"];
        Launch(target, "color", args, r => m.color = Color.LerpUnclamped(from, to, r));
    }

    static float Ease(EaseType e, float x) =>
        e == EaseType.easeInOutSine ? (float)(1 - Math.Cos(Math.PI * x)) / 2
        : e == EaseType.spring ? x + (float)Math.Sin(x * Math.PI * 2.5) * (1 - x) * 0.5f : x;

    void Update()
    {
        if (stopped) return;
        passed += Time.deltaTime;
        float r = time > 0 ? Math.Min(1, passed / time) : 1;
        apply(Ease(ease, back ? 1 - r : r));
        if (r < 1) return;
        passed = 0;
        if (loop == LoopType.pingPong) back = !back;
        else { stopped = true; Destroy(this); }
    }
}
