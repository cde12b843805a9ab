// The older version's scenes (Lobby, MainMenu, MainMenu2, Loading, Scene1-3) and its resources,
// built in code with the objects and inspector values that its scripts use. Its NGUI buttons send
// their message to the object that handles them (Host.ngui).
using System;
using UnityEngine;
using static Build;

/// <summary>
/// Host.Start calls Register right after Engine.Reset and before it loads the first scene, so every
/// resource and scene builder below exists before any scene is built.
/// </summary>
public static class OlderScenes
{
    /// <summary>The scenes that choose this version for a run; its Loading scene is reached from them.</summary>
    public static readonly string[] Names = { "Lobby", "MainMenu", "MainMenu2", "Scene1", "Scene2", "Scene3" };

    /// <summary>
    /// Engine.AddAsset runs each builder at once with Engine.loading set, then marks the objects as
    /// assets and removes them from the scene's list, so these prefabs last the whole run and
    /// Resources.Load finds them by path.
    /// </summary>
    public static void Register()
    {
        Engine.AddAsset("SelectedBlock", () => Shape("SelectedBlock", "Selected"));
        Engine.AddAsset("Explosion/Touch", () => Shape("Touch", "Particle"));
        Engine.AddAsset("push2", () => new AudioClip("push2"));
        Engine.AddAsset("ZengaMat/BrickMat", () => new Material("BrickMat"));
        Engine.AddAsset("Player", () =>
        {
            var p = Go("Player");
            p.AddComponent<Variable>();
            p.AddComponent<GameManager>().tabPower = 3000;
            p.AddComponent<GameManagerTouch>();
            return p;
        });
        // Six preset towers, Type1 to Type6, with k + 2 floors each: Type1 has 3 floors of 9
        // blocks and Type6 has 8 floors of 24. AddAsset runs the lambda during its own iteration,
        // so each one sees its own k.
        for (int k = 1; k <= 6; k++)
        {
            int floors = k + 2;
            Engine.AddAsset("Scene2Block/Type" + k, () => Tower("Type" + k, floors, Mat("Zenga_Basic")));
        }
        Host.Scene("Lobby", Lobby);
        Host.Scene("MainMenu", MainMenu);
        Host.Scene("MainMenu2", MainMenu2);
        Host.Scene("Loading", () =>
        {
            var g = Go("Loading");
            g.AddComponent<Variable>();
            g.AddComponent<Loading>().progressLabel = Go("LoadingLabel").AddComponent<UILabel>();
        });
        Host.Scene("Scene1", () => Play(1));
        Host.Scene("Scene2", () => Play(2));
        Host.Scene("Scene3", () => Play(3));
    }

    /// <summary>A block of the older towers: tagged Zenga, with a body and a disabled ZengaDragObject.</summary>
    static GameObject Zenga(string name, Transform parent, Vector3 position, bool turned, Material mat)
    {
        // The block gets a Rigidbody, and its ZengaDragObject stays disabled, so no finger moves
        // it until some other script enables it.
        var b = Block(name, parent, position, turned, mat, true);
        b.tag = "Zenga";
        b.AddComponent<ZengaDragObject>().enabled = false;
        return b;
    }

    /// <summary>A preset shape: floors of three crossing blocks, the lowest resting on y = 2.5.</summary>
    static GameObject Tower(string name, int floors, Material mat)
    {
        var root = Go(name);
        // i / 3 is the floor and i % 3 the place within it, and odd floors are turned. For i = 4
        // that is floor 1, turned, with side (1 - 1) * 3 = 0 and y = 4 + 3 = 7, giving (0, 7, 0).
        // For i = 0 the block at (-3, 4, 0) spans y 2.5 to 5.5, where 2.5 is the top of Scene2's
        // Floor box (centre 1.5, height 2).
        for (int i = 0; i < floors * 3; i++)
        {
            bool turned = i / 3 % 2 == 1;
            float side = (i % 3 - 1) * 3, y = 4 + i / 3 * 3;
            Zenga("Zenga" + i, root.transform, turned ? new Vector3(0, y, side) : new Vector3(side, y, 0), turned, mat);
        }
        return root;
    }

    /// <summary>
    /// Host.ngui maps the button's name to its target and message, and Host.Click sends that
    /// message with the button as argument. The map is cleared only in Host.Start, so a later
    /// scene's button of the same name replaces the entry, as MainMenu2's PlayersNum1 to 3 and
    /// Start_Btn do for MainMenu's.
    /// </summary>
    static GameObject Button(string name, GameObject target, string message, Transform parent = null)
    {
        var b = Go(name, parent);
        b.AddComponent<UISprite>().spriteName = name;
        Host.ngui[name] = (target, message);
        return b;
    }

    static UILabel NLabel(string name, string text, Transform parent = null)
    {
        var l = Go(name, parent).AddComponent<UILabel>();
        l.text = text;
        return l;
    }

    /// <summary>
    /// The camera at (0, 0, -20) faces +Z toward the themes at x = -6, 0 and 6. Each theme is built
    /// inactive with its tween disabled, and all three buttons send BtnClicked to the LobbyManager
    /// object.
    /// </summary>
    static void Lobby()
    {
        MainCamera(Vector3.zero, 0, 0, 20);
        var g = Go("LobbyManager");
        g.AddComponent<Variable>();
        var lm = g.AddComponent<LobbyManager>();
        var themes = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            themes[i] = Go("thema" + (i + 1), null, new Vector3(-6 + 6 * i, 0, 0));
            var spin = themes[i].AddComponent<MyTweenRotation>();
            spin.to = new Vector3(0, 360, 0);
            spin.duration = 1.5f;
            spin.enabled = false;
            themes[i].SetActive(false);
            Button("Btn_Thema" + (i + 1), g, "BtnClicked");
        }
        lm.thema1 = themes[0];
        lm.thema2 = themes[1];
        lm.thema3 = themes[2];
    }

    static void MainMenu()
    {
        // With pitch 15 and distance 70, the camera sits about 70 × sin 15° ≈ 18 above and 68
        // behind the target, near (0, 33, -68), looking down at it.
        MainCamera(new Vector3(0, 15, 0), 15, 0, 70);
        var g = Go("MainScene");
        g.AddComponent<Variable>();
        var ms = g.AddComponent<MainScene>();
        // This prefab has no path, so only this field reaches it; it has no Rigidbody.
        ms.zenga = (GameObject)Engine.AddAsset(null, () => Block("Zenga", null, Vector3.zero, false, Mat("Jenga_Basic"), false));
        ms.jengaSet = Go("JengaSet");
        ms.zengaNumLabel = NLabel("ZengaNum", "10").gameObject;
        ms.zengaTypeLabel = NLabel("ZengaType", "Basic").gameObject;
        // The seven names give index-matched Zenga_ and Jenga_ arrays, so index 3 is Zenga_Brick
        // in one and Jenga_Brick in the other. Build.Mat returns one Material per name for the
        // run.
        string[] types = { "Basic", "Wood", "DarkWood", "Brick", "Ice", "ColorFull", "Gold" };
        ms.zengaMatSet = Mats(Array.ConvertAll(types, t => "Zenga_" + t));
        ms.jengaMat = Mats(Array.ConvertAll(types, t => "Jenga_" + t));
        ms.jengaColorFulMat = Series("Jenga_ColorFull", 8);
        foreach (var n in new[] { "Plus_Btn", "Minus_Btn", "Next_Btn", "PlayersNum1", "PlayersNum2", "PlayersNum3", "Start_Btn" })
            Button(n, g, "MainBtnClicked");
    }

    static void MainMenu2()
    {
        MainCamera(new Vector3(0, 10, 0), 15, 0, 50);
        // The Stand's top is at 1.5 + 2 / 2 = 2.5.
        Box("Stand", new Vector3(0, 1.5f, 0), new Vector3(30, 2, 30));
        var g = Go("MainScene2");
        g.AddComponent<Variable>();
        g.AddComponent<MainScene2>();
        foreach (var n in new[] { "Left", "Right", "PlayersNum1", "PlayersNum2", "PlayersNum3", "Start_Btn" })
            Button(n, g, "MainBtnClicked");
    }

    /// <summary>Scene1-3: the tower (random, or Scene2's preset shape on its floor) and the NGUI panel.</summary>
    static void Play(int thema)
    {
        // From CamTarget at pitch 20 and distance 60, the camera starts near (0, 40.5, -56.4).
        var target = Go("CamTarget", null, new Vector3(0, 20, 0));
        var nav = MainCamera(target.transform.position, 20, 0, 60).AddComponent<CameraNav>();
        nav.target = target.transform;
        nav.minDistance = 10;
        nav.maxDistance = 100;
        var g = Go("PlayManager");
        var v = g.AddComponent<Variable>();
        var pm = g.AddComponent<PlayManager>();
        if (thema == 2)
        {
            // In Scene2 the Ground's top is lower, at -10, beneath a 30-wide Floor whose top is
            // 2.5. In Scene1 and Scene3 the Ground itself has its top at 2.5.
            Box("Ground", new Vector3(0, -11, 0), new Vector3(400, 2, 400));
            g.AddComponent<Scene2CreateBlock>().floorObj = Box("Floor", new Vector3(0, 1.5f, 0), new Vector3(30, 2, 30));
        }
        else
        {
            Box("Ground", new Vector3(0, 1.5f, 0), new Vector3(400, 2, 400));
            var rc = g.AddComponent<RandomCreateBlock>();
            // The random tower's prefab is a Zenga block, so it carries the tag, the body and the
            // disabled drag script.
            rc.zenga = (GameObject)Engine.AddAsset(null, () => Zenga("Zenga", null, Vector3.zero, false, Mat("Zenga_Basic")));
            rc.zengaMat = Mat("Zenga_Basic");
            rc.physicMat = new[] { new PhysicMaterial("Wood"), new PhysicMaterial("Ice"), new PhysicMaterial("Block") };
            rc.jengaColorFulMat = Series("Jenga_ColorFull", 8);
            rc.jengaSet = Go("JengaSet");
        }

        var panel = Go("Panel").transform;
        pm.playerLabel = NLabel("playerLabel", "Player1", panel).gameObject;
        pm.playerLabel.GetComponent<UILabel>().color = Color.blue;
        pm.timeLabel = NLabel("timeLabel", "60", panel).gameObject;
        pm.tabPowerSliderObj = Go("TabPowerSlider", panel);
        // Each slider's onChange gets a Variable handler; Host's slide command sets UISlider.value
        // on these objects by name.
        pm.tabPowerSliderObj.AddComponent<UISlider>().onChange.Add(v.TabPowerChange);
        pm.dragPowerSliderObj = Go("DragPowerSlider", panel);
        pm.dragPowerSliderObj.AddComponent<UISlider>().onChange.Add(v.DragPowerChange);
        pm.vibrateCheckObj = Button("S_OnCheck", g, "VibrateCheck", panel);
        pm.exitPanel = Go("ExitPanel", panel);
        // ExitPanel is made inactive after its buttons are registered, so Host.ngui holds them.
        // GameObject.Find, and so Host's click, finds no S_Exit_OK or S_Exit_No until the panel is
        // active again.
        var scale = pm.exitPanel.AddComponent<TweenScale>();
        scale.from = Vector3.zero;
        scale.duration = 0.3f;
        scale.enabled = false;
        Button("S_Exit_OK", g, "BtnClicked", pm.exitPanel.transform);
        Button("S_Exit_No", g, "BtnClicked", pm.exitPanel.transform);
        pm.exitPanel.SetActive(false);
        pm.rulePanel = Go("RulePanel", panel);
        Button("S_Rule", g, "BtnClicked", pm.rulePanel.transform);
        pm.turnChangePanel = Go("TurnPanel", panel);
        foreach (var n in new[] { "Btn_TurnChange", "Btn_GoHome", "Btn_ReGame" }) Button(n, g, "BtnClicked", pm.turnChangePanel.transform);
    }
}
