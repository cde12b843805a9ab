// The host's helpers for building scenes in code, as Unity's editor would have laid them out. Art is
// a blank placeholder: meshes, materials and sprites carry names only.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
    static readonly Dictionary<string, Material> mats = new Dictionary<string, Material>();

    /// <summary>The run's material of that name; like an asset, the same one in every scene.</summary>
    public static Material Mat(string name) => mats.TryGetValue(name, out var m) ? m : mats[name] = new Material(name);

    public static Material[] Mats(params string[] names) => Array.ConvertAll(names, Mat);

    /// <summary>Materials NAME_0 to NAME_(count-1).</summary>
    public static Material[] Series(string name, int count)
    {
        var m = new Material[count];
        for (int i = 0; i < count; i++) m[i] = Mat(name + "_" + i);
        return m;
    }

    public static GameObject Go(string name, Transform parent = null, Vector3 position = default)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent, false);
        g.transform.localPosition = position;
        return g;
    }

    public static GameObject Ui(string name, Transform parent = null)
    {
        var g = new GameObject(name, typeof(RectTransform));
        g.transform.SetParent(parent, false);
        return g;
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        var t = Ui(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>A uGUI button that reports its clicks through WButtonEx and plays WButtonUx's effect.</summary>
    public static GameObject UButton(string name, Transform parent)
    {
        var g = Ui(name, parent);
        g.AddComponent<Image>();
        g.AddComponent<Button>();
        g.AddComponent<WButtonEx>().bType = WButtonEx.ButtonType.eButton;
        var ux = g.AddComponent<WButtonUx>();
        ux.effectTime = 0.2f;
        ux.isScale = true;
        ux.scaleSize = 1.1f;
        return g;
    }

    public static GameObject MainCamera(Vector3 target, float pitch, float yaw, float distance)
    {
        var g = Go("Main Camera");
        g.tag = "MainCamera";
        g.AddComponent<Camera>();
        g.transform.rotation = Quaternion.Euler(pitch, yaw, 0);
        g.transform.position = target + g.transform.rotation * new Vector3(0, 0, -distance);
        return g;
    }

    public static GameObject Box(string name, Vector3 position, Vector3 scale, bool trigger = false)
    {
        var g = Go(name, null, position);
        g.transform.localScale = scale;
        g.AddComponent<BoxCollider>().isTrigger = trigger;
        return g;
    }

    /// <summary>A block 3 x 3 x 9, long along Z, or along X when turned; with a body it falls and slides.</summary>
    public static GameObject Block(string name, Transform parent, Vector3 position, bool turned, Material mat, bool body)
    {
        var g = Go(name, parent, position);
        g.transform.localScale = new Vector3(3, 3, 9);
        if (turned) g.transform.localRotation = Quaternion.AngleAxis(90, Vector3.up);
        g.AddComponent<MeshFilter>().mesh = new Mesh("Cube");
        g.AddComponent<MeshRenderer>().material = mat;
        g.AddComponent<BoxCollider>();
        if (body) g.AddComponent<Rigidbody>();
        return g;
    }

    /// <summary>A highlight or effect: a mesh to be seen, with no collider.</summary>
    public static GameObject Shape(string name, string mat)
    {
        var g = Go(name);
        g.AddComponent<MeshFilter>().mesh = new Mesh("Cube");
        g.AddComponent<MeshRenderer>().material = new Material(mat);
        return g;
    }
}
