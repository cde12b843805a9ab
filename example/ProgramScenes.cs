// The program's scenes (Robby, CreateBlock2, Loading, Game, and TestShow for WTestShow) and its
// resources, built in code with the objects and inspector values that its scripts use.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Host.Start registers these for any first scene that is not in OlderScenes.Names.
/// </summary>
public static class ProgramScenes
{
    /// <summary>The block types in zengaType order: Basic, Wood, Brick, Ice, ColorFull, Gold.</summary>
    public static Material[] Types => Mats("Basic", "Wood", "Brick", "Ice", "ColorFull", "Gold");

    public static void Register()
    {
        // This version's only resource is a prefab of 10 floors, 30 blocks, found by this path
        // through Resources.Load.
        Engine.AddAsset("JengaBlockSet/JengaBlockSet_0", () => BlockSet(10));
        Host.Scene("Robby", Robby);
        Host.Scene("CreateBlock2", CreateBlock2);
        // The Loading scene holds only a WLoading with a Text progress label under a Canvas: no
        // camera and no EventSystem.
        Host.Scene("Loading", () => Go("Loading").AddComponent<WLoading>().progressLabel = Label("LoadingText", Ui("Canvas").transform));
        Host.Scene("Game", Game);
        Host.Scene("TestShow", TestShow);
    }

    /// <summary>Blocks JengaBlock1..3N, three a floor and crossing, floor n holding 3n-2 to 3n.</summary>
    static GameObject BlockSet(int floors)
    {
        var set = new GameObject("JengaBlockSet_0");
        var ws = set.AddComponent<WBlockSet>();
        ws.m_nFloorNum = floors;
        ws.m_strTitle_En = "Basic Tower";
        ws.m_strTitle_Kr = "기본 타워";
        ws.m_objTopBlocks = new GameObject[3];
        // Even floors are turned. Floor 1 is centred at y = 0 and spans -1.5 to 1.5, resting on
        // Game's Stand, whose top is -2.5 + 1 = -1.5. Names count on across floors: floor 2 with k
        // = 0 is JengaBlock4, and floor 10 with k = 2 is JengaBlock30.
        for (int f = 1; f <= floors; f++)
            for (int k = 0; k < 3; k++)
            {
                bool turned = f % 2 == 0;
                float y = (f - 1) * 3, side = (k - 1) * 3;
                var b = Block("JengaBlock" + (3 * f - 2 + k), set.transform, turned ? new Vector3(0, y, side) : new Vector3(side, y, 0), turned, Mat("Basic"), true);
                b.tag = "Draggable";
                b.layer = 8;
                b.GetComponent<Rigidbody>().mass = 5;
                b.AddComponent<WBlock>().floor = f;
                // Only the highest floor fills m_objTopBlocks, in k order; with no floors the
                // array keeps three nulls.
                if (f == floors) ws.m_objTopBlocks[k] = b;
            }
        return set;
    }

    static void Robby()
    {
        var island = Go("Island");
        // The camera starts 40 from (0, 5, 0) at pitch 20. The island is the target of both
        // WRotateCamera and the yacht's RotateAround, and the yacht starts 20 along X.
        var cam = MainCamera(new Vector3(0, 5, 0), 20, 0, 40).AddComponent<WRotateCamera>();
        cam.target = island;
        cam.speed = 5;
        var yacht = Go("Yacht", null, new Vector3(20, 0, 0));
        yacht.AddComponent<RotateAround>().target = island;
        yacht.AddComponent<Yacht>();
        Go("EventSystem").AddComponent<EventSystem>();
        Go("Admob").AddComponent<StartAdmob>();

        var canvas = Ui("Canvas").transform;
        var title = Label("Title", canvas).gameObject.AddComponent<LocalizationText>();
        title.m_strKR = "블록 타워";
        title.m_strEN = "Block Tower";
        var ring = Ui("Ring", Ui("Panel_Ring", canvas).transform);
        ring.AddComponent<Image>();
        ring.AddComponent<UIRotate>().speed = 90;

        var rm = Go("RobbyManager").AddComponent<RobbyManager>();
        // btnImage, BtnToggle and thema are index-matched to modes: index 1 is Btn_1Pvs2P's Image,
        // its child Btn_1Pvs2P_Toggle, and Thema2.
        string[] modes = { "Btn_1PvsCom", "Btn_1Pvs2P", "Btn_FreeMode" };
        rm.BtnToggle = new GameObject[3];
        rm.btnImage = new Image[3];
        rm.thema = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            var btn = UButton(modes[i], canvas);
            rm.btnImage[i] = btn.GetComponent<Image>();
            rm.BtnToggle[i] = Ui(modes[i] + "_Toggle", btn.transform);
            rm.thema[i] = Ui("Thema" + (i + 1), canvas);
        }
        rm.selectedColor = new Color(1, 0.8f, 0.2f);
        // These are built with UButton like the mode buttons; no onClick listener is added here.
        UButton("Btn_Next", canvas);
        UButton("Btn_Start", canvas);
        rm.soundToggle = new Toggle[2];
        string[] sound = { "Sound_On", "Sound_Off" };
        // Host's click on a Toggle flips isOn and invokes onValueChanged with the new value. Index
        // 0 is Sound_On and 1 is Sound_Off, the same order as spSoundOnOff.
        for (int i = 0; i < 2; i++)
        {
            var t = Ui(sound[i], canvas);
            rm.soundToggle[i] = t.AddComponent<Toggle>();
            t.AddComponent<WButtonEx>().bType = WButtonEx.ButtonType.eToggle;
        }
        var soundBtn = Ui("Btn_Sound", canvas);
        rm.spSound = soundBtn.AddComponent<Image>();
        // Host's click invokes this listener, RobbyManager.SoundOnOff, directly.
        soundBtn.AddComponent<Button>().onClick.AddListener(rm.SoundOnOff);
        rm.spSoundOnOff = new[] { new Sprite("Sound_On"), new Sprite("Sound_Off") };
        rm.textSoundOnOff = Label("SoundText", soundBtn.transform);
    }

    static void CreateBlock2()
    {
        MainCamera(new Vector3(0, 13, 0), 15, 0, 60);
        Go("EventSystem").AddComponent<EventSystem>();
        var canvas = Ui("Canvas").transform;
        var go = Go("CreateBlock");
        go.AddComponent<WState>();
        var cb = go.AddComponent<WCreateBlock>();
        cb.zenga = (GameObject)Engine.AddAsset(null, () => Block("Zenga", null, Vector3.zero, false, Mat("Basic"), false));
        cb.jengaSet = Go("JengaSet");
        cb.zengaNumLabel = Label("ZengaNum", canvas);
        cb.zengaTypeLabel = Label("ZengaType", canvas);
        // One read of Types goes to both fields, so they share one array: a change made through
        // one field shows through the other.
        cb.zengaMatSet = cb.jengaMat = Types;
        // These are ColorFull_0 to ColorFull_10, Wood_0 to Wood_3 and Brick_0 to Brick_2.
        cb.jengaColorFulMat = Series("ColorFull", 11);
        cb.jengaWoodMat = Series("Wood", 4);
        cb.jengaBrickMat = Series("Brick", 3);
        UButton("Btn_Type_Left", canvas);
        UButton("Btn_Type_Right", canvas);
        UButton("Btn_Start", canvas);
    }

    static void Game()
    {
        // 13.5 is the middle of the block set's floor centres, (0 + 27) / 2. The camera starts 45
        // from it at pitch 30.
        var target = Go("CamTarget", null, new Vector3(0, 13.5f, 0));
        var nav = MainCamera(target.transform.position, 30, 0, 45).AddComponent<CameraNav>();
        nav.target = target.transform;
        nav.minDistance = 10;
        nav.maxDistance = 80;
        Go("EventSystem").AddComponent<EventSystem>();
        // The Stand's top is at -1.5, under the first floor, and the Stand is 10 wide against
        // blocks 9 long. The Ground's top is at -18.
        Box("Stand", new Vector3(0, -2.5f, 0), new Vector3(10, 2, 10));
        Box("Ground", new Vector3(0, -19, 0), new Vector3(400, 2, 400));

        var canvas = Ui("Canvas").transform;
        var gm = Go("GameManager");
        gm.AddComponent<WState>();
        var wgm = gm.AddComponent<WGameManager>();
        wgm.jengaAllMat = Types;
        wgm.aC = new AudioClip("BGM");
        wgm.aS = gm.AddComponent<AudioSource>();
        wgm.panel_Player = new GameObject[3];
        string[] panels = { "Panel_1P", "Panel_2P", "Panel_Com" };
        for (int i = 0; i < 3; i++)
        {
            // Panel index 0 is 1P, 1 is 2P and 2 is Com. Each starts anchored at (0, 120) with the
            // timer text "40".
            var p = Ui(panels[i], canvas);
            ((RectTransform)p.transform).anchoredPosition = new Vector2(0, 120);
            var tp = p.AddComponent<WTopPanel>();
            tp.gManager = wgm;
            tp.text_Timer = Label(panels[i] + "_Timer", p.transform, "40");
            tp.text_Message = Label(panels[i] + "_Message", p.transform);
            wgm.panel_Player[i] = p;
        }

        // Each human player gets its own highlight shape and the WTopPanel of the given index; the
        // two players and the computer share CamTarget.
        WBlockDrag Player(string name, int panel)
        {
            var d = Go(name).AddComponent<WBlockDrag>();
            d.selectedBlock = Shape(name + "_Highlight", "Highlight");
            d.selectedBlockMesh = new[] { new Mesh("Cube"), new Mesh("Cylinder") };
            d.camTarget = target;
            d.topPanel = wgm.panel_Player[panel].GetComponent<WTopPanel>();
            return d;
        }
        wgm.player1 = Player("Player1", 0).gameObject;
        wgm.player2 = Player("Player2", 1).gameObject;
        var com = Go("Computer");
        com.AddComponent<WState>();
        var wc = com.AddComponent<WComputer>();
        wc.camTarget = target;
        wc.redBlock = Shape("RedBlock", "Red");
        wc.selectedBlockMesh = new[] { new Mesh("Cube"), new Mesh("Cylinder") };
        // The computer's gManager is the GameManager object, while each WTopPanel's gManager is
        // the WGameManager component.
        wc.gManager = gm;
        wc.topPanel = wgm.panel_Player[2].GetComponent<WTopPanel>();
        wgm.player_com = com;

        // The trigger spans y -17 to -7 and is 200 wide, lying between the Stand and the Ground's
        // top at -18, so a block falling from the stand to the ground crosses it.
        var check = Box("CollisionCheck", new Vector3(0, -12, 0), new Vector3(200, 10, 200), true);
        check.AddComponent<WState>();
        wgm.collCheck = check.AddComponent<WCollisionCheck>();
        wgm.collCheck.gManager = gm;
        wgm.collCheck.panel_Player = wgm.panel_Player;
        wgm.collCheck.effectParticle = new[] { Effect("Explosion"), Effect("Explosion_Near") };

        var winner = Ui("Panel_Winner", canvas);
        // The winner and option panels are hidden by a zero scale rather than deactivation, so
        // their children stay active and Host's click can find buttons such as Btn_Winner_OK at
        // any time.
        winner.transform.localScale = Vector3.zero;
        wgm.pWinner = winner.AddComponent<WPannel_Winner>();
        wgm.pWinner.img_BG_Effect = Ui("BG_Effect", winner.transform);
        wgm.pWinner.textWinner = Label("WinnerText", winner.transform);
        var back = Ui("Btn_Winner_OK", winner.transform);
        back.AddComponent<Button>().onClick.AddListener(wgm.pWinner.GoCreateScene);

        var option = Ui("Panel_Option", canvas);
        option.transform.localScale = Vector3.zero;
        wgm.pOption = option.AddComponent<WPannel_Option>();
        wgm.pOption.gManager = wgm;
        var promo = Ui("Promotion", option.transform);
        wgm.pOption.m_imgPromotion = promo.AddComponent<RawImage>();
        wgm.pOption.m_imgPromotion.texture = new Texture2D { name = "Promotion_Default" };
        promo.AddComponent<Button>().onClick.AddListener(wgm.pOption.GoPromationPage);
        foreach (var n in new[] { "Btn_Option_Home", "Btn_Option_Continue", "Btn_Option_Exit" }) UButton(n, option.transform);
    }

    /// <summary>
    /// Each call builds and registers a new prefab with no path, so Resources.Load never reaches
    /// it.
    /// </summary>
    static GameObject Effect(string name) => (GameObject)Engine.AddAsset(null, () => Shape(name, "Particle"));

    static void TestShow()
    {
        MainCamera(new Vector3(0, 0, 0), 30, 0, 60);
        Box("Stand", new Vector3(0, -2.5f, 0), new Vector3(80, 2, 80));
        var show = Go("TestShow").AddComponent<WTestShow>();
        show.selectedBlock = new GameObject[10];
        show.power = new int[10];
        // Block i + 1 sits at x = -27 + 6i, from -27 to 27; blocks are 3 wide along X, leaving 3
        // between neighbours. At y = 0 a block's bottom is at -1.5, the top of the Stand. Power
        // runs 500 + 100i: Block1 gets 500 and Block10 gets 1400.
        for (int i = 0; i < 10; i++)
        {
            show.selectedBlock[i] = Block("Block" + (i + 1), null, new Vector3(-27 + 6 * i, 0, 0), false, Mat("Basic"), true);
            show.power[i] = 500 + 100 * i;
        }
    }
}
