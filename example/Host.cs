// The host: it does Unity's part for the game and no more. It loads the first scene (default Robby),
// which chooses the version's scene list for the run, then reads one command a line and plays it as a
// device would (see README.md), running the engine stand-in's frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>True when the run plays the older version's scene list.</summary>
    public static bool Older;

    /// <summary>The older version's NGUI buttons: the object that gets the message, and the message.</summary>
    public static readonly Dictionary<string, (GameObject target, string message)> ngui = new Dictionary<string, (GameObject, string)>();

    /// <summary>The game time of the last scene load that a command made.</summary>
    static float? loadedAt;

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "Robby");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
    }

    public static void Start(string scene)
    {
        Engine.Reset();
        ngui.Clear();
        Older = OlderScenes.Names.Contains(scene);
        if (Older) OlderScenes.Register(); else ProgramScenes.Register();
        Engine.Load(scene);
        Engine.Frame();
    }

    /// <summary>Adds a scene builder that announces the load.</summary>
    public static void Scene(string name, Action build) => Engine.AddScene(name, () => { Engine.Output("Scene: " + name); loadedAt = Time.time; build(); });

    /// <summary>Plays one command; an exception in the game's handlers is logged, as Unity's event system does.
    /// A command that loads a scene ends after that scene's first frame, as a player first sees it.</summary>
    public static void Run(string line)
    {
        loadedAt = null;
        try
        {
            Play(line);
            if (loadedAt == Time.time) Engine.Frame();
        }
        catch (Exception e) { Debug.LogError(e); }
    }

    static void Play(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // NAME is every word between the command and its numbers, so it may hold spaces.
        int numbers = w[0] == "drag" ? 2 : w[0] == "slide" || w[0] == "wait" || w[0] == "pinch" ? 1 : 0;
        string name = string.Join(" ", w, 1, w.Length - 1 - numbers);
        float F(int i) => float.Parse(w[w.Length - numbers + i], CultureInfo.InvariantCulture);
        switch (w[0])
        {
            case "click": Click(name); break;
            case "key":
                var key = Enum.Parse<KeyCode>(name);
                Input.SetKey(key, true);
                Engine.Frame();
                Input.SetKey(key, false);
                Engine.Frame();
                break;
            // In the program's scenes a finger is also the mouse, as on a phone; the older version keeps them apart.
            case "mouse":
            case "tap": Press(name, !Older || w[0] == "tap", !Older || w[0] == "mouse", 0, 0); break;
            case "drag": Press(name, true, !Older, F(0), F(1)); break;
            case "pinch": Pinch(F(0)); break;
            case "slide": Slide(name, F(0)); break;
            case "wait": Engine.Run(F(0)); break;
            case "show": Engine.Output(Show(name)); break;
            case "prefs":
                foreach (var p in PlayerPrefs.All) Engine.Output(p.Key + " = " + p.Value);
                break;
            default: Engine.Output("Unknown command: " + line); break;
        }
    }

    static GameObject Need(string name)
    {
        GameObject g = GameObject.Find(name);
        if (g == null) Engine.Output("No active object: " + name);
        return g;
    }

    /// <summary>What the EventSystem does for a uGUI button or toggle, or the message an NGUI button sends.
    /// Like the EventSystem, it acts within a frame.</summary>
    static void Click(string name)
    {
        Engine.Frame();
        GameObject g = Need(name);
        if (g == null) return;
        if (Older && ngui.TryGetValue(name, out var n)) n.target.SendMessage(n.message, g);
        else if (g.GetComponent<Button>() is Button b) b.onClick.Invoke();
        else if (g.GetComponent<Toggle>() is Toggle t) { t.isOn = !t.isOn; t.onValueChanged.Invoke(t.isOn); }
        Engine.Frame();
    }

    /// <summary>Presses on a world object through the camera with a finger, the mouse or both, moves by (dx, dy)
    /// pixels over 20 frames and lets go.</summary>
    static void Press(string name, bool finger, bool mouse, float dx, float dy)
    {
        GameObject g = Need(name);
        if (g == null) return;
        Vector3 at = Camera.main.WorldToScreenPoint(g.transform.position);
        at.z = 0;
        void Put(Vector3 p, TouchPhase phase)
        {
            if (finger) Input.SetTouch(0, p, phase);
            if (mouse) Input.SetMouse(p, phase != TouchPhase.Ended);
            Engine.Frame();
        }
        Put(at, TouchPhase.Began);
        int steps = dx != 0 || dy != 0 ? 20 : 0;
        for (int i = 1; i <= steps; i++) Put(at + new Vector3(dx, dy) * i / steps, TouchPhase.Moved);
        Put(at + new Vector3(dx, dy), TouchPhase.Ended);
        Engine.Frame();
    }

    /// <summary>Two fingers on either side of the screen's centre move apart by some pixels (together when
    /// negative) over 20 frames, and let go.</summary>
    static void Pinch(float pixels)
    {
        var centre = new Vector2(640, 360);
        float start = 100 + Math.Max(0, -pixels) / 2;
        void Put(float half, TouchPhase phase)
        {
            Input.SetTouch(0, centre - new Vector2(half, 0), phase);
            Input.SetTouch(1, centre + new Vector2(half, 0), phase);
            Engine.Frame();
        }
        Put(start, TouchPhase.Began);
        for (int i = 1; i <= 20; i++) Put(start + pixels / 2 * i / 20, TouchPhase.Moved);
        Put(start + pixels / 2, TouchPhase.Ended);
        Engine.Frame();
    }

    static void Slide(string name, float value)
    {
        Engine.Frame();
        GameObject g = Need(name);
        if (g == null) return;
        if (g.GetComponent<UISlider>() is UISlider s) s.value = value;
        else if (g.GetComponent<Slider>() is Slider u) { u.value = value; u.onValueChanged.Invoke(value); }
        Engine.Frame();
    }

    /// <summary>What a player can see of an object: active, text or label, sprite, position, material, velocity.</summary>
    public static string Show(string name)
    {
        GameObject g = Engine.FindAny(name);
        if (g == null) return name + ": none";
        var s = new List<string> { name + ": " + (g.activeInHierarchy ? "active" : "inactive") };
        if (g.GetComponent<Text>() is Text t) s.Add("text \"" + t.text + "\"");
        if (g.GetComponent<UILabel>() is UILabel l) s.Add("label \"" + l.text + "\" " + l.color);
        if (g.GetComponent<UISprite>() is UISprite sp) s.Add("sprite " + sp.spriteName);
        if (g.GetComponent<Image>() is Image i) s.Add("image " + i.sprite + " " + i.color);
        if (g.transform is RectTransform rt) s.Add("anchored " + rt.anchoredPosition + " scale " + rt.localScale);
        else s.Add("position " + g.transform.position);
        s.Add("rotation " + g.transform.eulerAngles);
        if (g.GetComponent<MeshRenderer>() is MeshRenderer r) s.Add("material " + r.sharedMaterial);
        if (g.GetComponent<Rigidbody>() is Rigidbody rb) s.Add("velocity " + rb.velocity);
        return string.Join(", ", s);
    }
}
