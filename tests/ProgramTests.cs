/*
 * Drives the game's scenes through scripted input commands and checks scene state, saved
 * preferences and the log after each step. Each test opens a scene with Start, directly or through
 * a helper, then feeds command strings such as click, mouse, drag, wait, key and pinch to Do, and
 * reads objects back with Obj, Get and Text. Setup, ToGame and DragOut chain the lobby and
 * block-setup clicks so a test can begin in the game with a known mode and theme. Choices cross
 * from one scene to the next through PlayerPrefs and the static fields of WState, so several
 * checks reopen a scene with Open after a change.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The program's jobs, played through the host's scenes.</summary>
public class ProgramTests : Play
{
    /// <summary>Picks a block of the top floors and drags it off the tower, sideways and down, so it falls.</summary>
    static void DragOut(string block, int dx = 160) => Do("mouse " + block, "wait 1", "drag " + block + " " + dx + " -130");

    /// <summary>
    /// Covers the lobby in one pass: the mode choice, theme stepping, a sound toggle that must
    /// survive a reopen, and Escape.
    /// </summary>
    [Fact]
    public void Lobby_mode_theme_sound_and_quit()
    {
        Start("Robby");
        Do("click Btn_1Pvs2P");
        Assert.Equal(WState.EPlayMode.e1Pvs2P, WState.playMode);
        Assert.True(Obj("Btn_1Pvs2P_Toggle").activeSelf);
        Assert.False(Obj("Btn_1PvsCom_Toggle").activeSelf);
        // The chosen mode's button takes this highlight colour while its toggle shows and the
        // other mode's toggle hides.
        Assert.Equal(new Color(1, 0.8f, 0.2f), Get<Image>("Btn_1Pvs2P").color);

        // Four Next clicks from theme 1 land on theme 2 because the index wraps over the three
        // themes: 1, 2, 3, 1, 2.
        Do("click Btn_Next", "click Btn_Next", "click Btn_Next", "click Btn_Next");
        Assert.Equal(2, PlayerPrefs.GetInt("CurThema"));
        Assert.True(Obj("Thema2").activeSelf && !Obj("Thema1").activeSelf && !Obj("Thema3").activeSelf);

        Do("click Btn_Sound");
        Assert.Equal("Off", PlayerPrefs.GetString("Sound"));
        // Reopening the lobby shows that the sound label, WState.Instance.SoundOn and the active
        // theme are all restored from what was saved.
        Open("Robby");
        Assert.Equal("Sound Off", Text("SoundText"));
        Assert.False(WState.Instance.SoundOn);
        Assert.True(Obj("Thema2").activeSelf);

        // GameCnt is set to a nonzero value first, so reading 0 after Escape shows a reset and not
        // just the default.
        PlayerPrefs.SetInt("GameCnt", 3);
        Do("key Escape");
        Assert.True(Engine.quit);
        Assert.Equal(0, PlayerPrefs.GetInt("GameCnt"));
    }

    /// <summary>Chooses the theme in the lobby (Btn_Next steps on from theme 1) and opens block setup.</summary>
    static void Setup(int thema)
    {
        Start("Robby");
        // Theme 1 needs no clicks; theme 3 takes two.
        for (int i = 1; i < thema; i++) Do("click Btn_Next");
        Do("click Btn_Start");
    }

    /// <summary>
    /// Yaw in degrees as Unity reports it, from 0 to under 360.
    /// </summary>
    static float Turn(Transform t) => t.eulerAngles.y;

    /// <summary>Chooses the mode in the lobby and goes on through block setup and loading to the game.</summary>
    static void ToGame(string mode)
    {
        Start("Robby");
        // The first Btn_Start leaves the lobby for block setup and the second leaves block setup
        // for Loading.
        Do("click " + mode, "click Btn_Start", "click Btn_Start", "wait 0.2");
    }

    [Fact]
    public void The_way_from_the_lobby_through_block_setup_reaches_the_game_with_the_chosen_type()
    {
        Start("Robby");
        Do("click Btn_Start", "click Btn_Type_Right", "click Btn_Type_Right", "click Btn_Start", "wait 0.2");
        // Exactly these four scene entries must appear, in this order, so a skipped or repeated
        // scene fails.
        Assert.Equal(new[] { "Scene: Robby", "Scene: CreateBlock2", "Scene: Loading", "Scene: Game" }, log.Where(l => l.StartsWith("Scene")));
        // Two Right clicks from Basic reach index 2 (Basic 0, Wood 1, Brick 2), and all 30 blocks
        // must share that one material instance.
        Material brick = Get<WGameManager>("GameManager").jengaAllMat[2];
        Assert.All(Enumerable.Range(1, 30).Select(i => Get<MeshRenderer>("JengaBlock" + i)), r => Assert.Same(brick, r.sharedMaterial));
        Do("wait 1");
        // After a second the spawned set holds all 30 blocks and JengaBlock30 sits at the top, at
        // height 27.
        Assert.Equal(30, Obj("JengaBlockSet_0(Clone)").transform.childCount);
        Assert.Equal(new Vector3(0, 27, 3), Obj("JengaBlock30").transform.position);
    }

    [Fact]
    public void Block_setup_builds_the_preview_by_theme_layout_and_paints_it()
    {
        // Theme 2 builds 10 floors of 2 blocks each.
        Setup(2);
        var set = Obj("JengaSet").transform;
        Assert.Equal(10, set.childCount);
        for (int j = 0; j < 10; j++)
        {
            Assert.Equal(2, set.GetChild(j).childCount);
            // Odd floors add 90 degrees and every floor adds 10 more; for example floor 3 gives 90
            // + 30 = 120 and floor 4 gives 40, checked within 2 degrees.
            Assert.Equal((j % 2 * 90 + 10 * j) % 360, Turn(set.GetChild(j)), 2);
        }
        Do("click Btn_Type_Right");
        Assert.Equal(1, PlayerPrefs.GetInt("JengaMat"));
        var wood = Get<WCreateBlock>("CreateBlock").jengaWoodMat;
        // Each block's material only has to be one of the wood materials, so wood blocks may
        // differ from each other.
        Assert.All(Get<WCreateBlock>("CreateBlock").zengaSet, b => Assert.Contains(b.GetComponent<MeshRenderer>().sharedMaterial, wood));

        Setup(3);
        set = Obj("JengaSet").transform;
        // Theme 3 turns even floors to 45 degrees and odd floors to 90.
        for (int j = 0; j < 10; j++) Assert.Equal(j % 2 * 90 + (j % 2 == 0 ? 45 : 0), Turn(set.GetChild(j)), 2);
    }

    [Fact]
    public void Block_types_cycle_both_ways()
    {
        Setup(1);
        // Theme 1 uses 30 children in its preview, against the 10 floors of theme 2.
        Assert.Equal(30, Obj("JengaSet").transform.childCount);
        var seen = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 6; i++) { Do("click Btn_Type_Right"); seen.Add(Text("ZengaType")); }
        for (int i = 0; i < 6; i++) { Do("click Btn_Type_Left"); seen.Add(Text("ZengaType")); }
        // Six Right clicks run through all six types and wrap back to Basic; six Left clicks walk
        // them in reverse. The fourth type reads ColorFul going right and Colorfull going left,
        // and the expected list holds both.
        Assert.Equal(new[] { "Wood", "Brick", "Ice", "ColorFul", "Gold", "Basic", "Gold", "Colorfull", "Ice", "Brick", "Wood", "Basic" }, seen);
        // One more Left from Basic wraps to the last index, 5, and the preview block Zenga0 must
        // show Types[5].
        Do("click Btn_Type_Left");
        Assert.Equal(5, PlayerPrefs.GetInt("JengaMat"));
        Assert.Same(ProgramScenes.Types[5], Get<MeshRenderer>("Zenga0").sharedMaterial);
    }

    [Fact]
    public void Block_setup_restores_the_saved_type()
    {
        // Opened directly with nothing chosen, block setup shows Basic, index 0 and the count 10.
        Start("CreateBlock2");
        Assert.Equal("Basic", Text("ZengaType"));
        Assert.Equal("10", Text("ZengaNum"));
        Assert.Equal(0, PlayerPrefs.GetInt("JengaMat"));
        Assert.Same(ProgramScenes.Types[0], WState.Instance.JengaMat);

        Do("click Btn_Type_Right");
        // Reopening proves the Right click was saved: the label, the stored index and
        // WState.Instance.JengaMat all move to Wood.
        Open("CreateBlock2");
        Assert.Equal("Wood", Text("ZengaType"));
        Assert.Equal(1, PlayerPrefs.GetInt("JengaMat"));
        Assert.Same(ProgramScenes.Types[1], WState.Instance.JengaMat);
    }

    [Fact]
    public void Loading_counts_up_then_opens_Game()
    {
        Start("Loading");
        // Once the scene has switched, the lambda reports "Game" in place of the label, so the
        // expected list ends there.
        var shown = Watch(() => Engine.scene == "Loading" ? Text("LoadingText") : "Game", 0.2f);
        Assert.Equal(new[] { "Loading...0%", "Loading...30%", "Loading...60%", "Loading...90%", "Game" }, shown);
        Assert.NotNull(Obj("JengaBlockSet_0(Clone)"));
    }

    [Fact]
    public void Two_players_pass_the_turn_and_two_falls_lose_it()
    {
        ToGame("Btn_1Pvs2P");
        // While Player 1 drags, that player's panel shows Drag.
        DragOut("JengaBlock28");
        Assert.Equal("Drag", Text("Panel_1P_Message"));
        // The 8-second wait lets the block fall and disappear, after which the turn passes to
        // Player 2 and Player 1's panel stays at (0, 120).
        Do("wait 8");
        Assert.Null(Obj("JengaBlock28"));
        Assert.Equal(WState.PlayerAutority.eShot_2p, WState.playerAutority);
        Assert.Equal("Select", Text("Panel_2P_Message"));
        Assert.Equal(new Vector2(0, 120), ((RectTransform)Obj("Panel_1P").transform).anchoredPosition);

        DragOut("JengaBlock29");
        Do("wait 7");
        Assert.Equal(WState.PlayerAutority.eShot_1p, WState.playerAutority);
        // Player 1 drops two blocks in one turn, the second dragged the other way; two falls lose
        // the turn, so Player2 wins.
        DragOut("JengaBlock30");
        DragOut("JengaBlock27", -160);
        Do("wait 8");
        Assert.Equal("Winner : Player2", Text("WinnerText"));
    }

    [Fact]
    public void A_drag_that_lets_go_over_another_block_lets_the_dragged_block_fall_and_frees_the_camera()
    {
        // Pulled away from the tower: the release over another block picks nothing new.
        ToGame("Btn_1Pvs2P");
        // A drag of 60 upward pulls the block away from the tower, and on release it drops under
        // gravity.
        Do("mouse JengaBlock28", "wait 1", "drag JengaBlock28 0 60");
        Assert.True(Get<Rigidbody>("JengaBlock28").useGravity);
        Assert.True(Get<CameraNav>("Main Camera").isPossible);

        // Drawn nearer: the release over JengaBlock22 picks it.
        ToGame("Btn_1Pvs2P");
        // Dragging 40 right and 80 down lets go over JengaBlock22, which takes Player 1's
        // highlight while JengaBlock28 falls below 26.
        Do("mouse JengaBlock28", "wait 1", "drag JengaBlock28 40 -80", "wait 1");
        Assert.Same(Obj("JengaBlock22").transform, Obj("Player1_Highlight").transform.parent);
        Assert.True(Obj("JengaBlock28").transform.position.y < 26);
    }

    [Theory]
    [InlineData("Btn_1Pvs2P", "TimeOver! You lose")]
    [InlineData("Btn_1PvsCom", "TimeOver! Com Win")]
    public void Time_over_after_40_seconds_loses_the_turn_holder(string mode, string text)
    {
        ToGame(mode);
        // At 39 seconds there is no result yet and the timer reads 1; the extra 1.1 seconds cross
        // 40, and the message depends on the mode.
        Do("wait 39");
        Assert.Equal("", Text("WinnerText"));
        Assert.Equal("1", Text("Panel_1P_Timer"));
        Do("wait 1.1");
        Assert.Equal(text, Text("WinnerText"));
    }

    [Fact]
    public void The_computer_searches_a_middle_floor_selects_pushes_and_hands_the_turn_back()
    {
        ToGame("Btn_1PvsCom");
        DragOut("JengaBlock28");
        var said = Watch(() => Text("Panel_Com_Message"), 8.6f);
        // The block the computer chose, marked by RedBlock's parent, must lie on floors 2 to 9.
        Assert.InRange(Obj("RedBlock").transform.parent.GetComponent<WBlock>().floor, 2, 9);
        Assert.Same(Get<WComputer>("Computer").selectedBlockMesh[0], Get<MeshFilter>("RedBlock").mesh);
        // Skip(1) drops the second watch's first sample, so the joined list matches Wait, Search,
        // Select, Push, Wait.
        said.AddRange(Watch(() => Text("Panel_Com_Message"), 10).Skip(1));
        Assert.Equal(new[] { "Wait", "Search", "Select", "Push", "Wait" }, said);
        Assert.Equal(WState.PlayerAutority.eShot_1p, WState.playerAutority);
        Assert.Equal("Select", Text("Panel_1P_Message"));
        // 28 blocks remain: one removed by the player and one pushed by the computer.
        Assert.Equal(28, Obj("JengaBlockSet_0(Clone)").transform.childCount);
    }

    [Fact]
    public void Free_mode_drags_in_three_axes_without_turns()
    {
        ToGame("Btn_FreeMode");
        // Free mode lets an upward drag lift the block above 30, higher than the top floor at 27.
        Do("mouse JengaBlock28", "wait 1", "drag JengaBlock28 0 150");
        Assert.True(Obj("JengaBlock28").transform.position.y > 30);
        // No turn passes, so Player 1's panel stays at (0, 120).
        Assert.Equal(new Vector2(0, 120), ((RectTransform)Obj("Panel_1P").transform).anchoredPosition);
    }

    [Fact]
    public void Pause_panel_continue_promotion_home_and_exit()
    {
        Start("Game");
        // After Escape and the 0.6-second wait, the pause panel's scale has reached one.
        Do("key Escape", "wait 0.6");
        Assert.Equal(Vector3.one, Obj("Panel_Option").transform.localScale);
        Do("click Btn_Option_Continue", "wait 0.6");
        Assert.Equal(Vector3.zero, Obj("Panel_Option").transform.localScale);
        // A real 500 ms pause, not a scripted wait, comes between closing the panel and pressing
        // Escape again.
        System.Threading.Thread.Sleep(500);
        Do("key Escape", "wait 0.6");
        Assert.Equal("Promotion_Default", Get<RawImage>("Promotion").texture.name);
        Do("click Promotion");
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.promoapp", log);
        // Home returns to the lobby; two Start clicks lead back into the game, where Exit quits.
        Do("click Btn_Option_Home");
        Assert.Equal("Robby", Engine.scene);
        Do("click Btn_Start", "click Btn_Start", "wait 0.2");
        Do("key Escape", "wait 0.6", "click Btn_Option_Exit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Winner_panel_shows_the_ad_and_the_winner_then_goes_back()
    {
        // Started without a mode choice, the game is played against the computer, so two falls in
        // Player 1's turn make it the winner.
        Start("Game");
        DragOut("JengaBlock28");
        DragOut("JengaBlock27", -160);
        Do("wait 8");
        Assert.Contains("Ad: interstitial (YOUR_AD_UNIT_ID)", log);
        Assert.Equal("Winner : Computer", Text("WinnerText"));
        Assert.Equal(Vector3.one, Obj("Panel_Winner").transform.localScale);
        // OK leads to block setup, not the lobby.
        Do("click Btn_Winner_OK");
        Assert.Equal("CreateBlock2", Engine.scene);
    }

    [Fact]
    public void Lobby_shows_the_banner()
    {
        Start("Robby");
        Assert.Contains("Ad: banner 360x50 at Bottom (YOUR_AD_UNIT_ID)", log);
    }

    [Fact]
    public void Decorations_move()
    {
        Start("Robby");
        // Positions are taken before a one-second wait, so any movement shows up as a difference.
        Vector3 yacht = Obj("Yacht").transform.position, cam = Obj("Main Camera").transform.position;
        Do("wait 1");
        Assert.NotEqual(yacht, Obj("Yacht").transform.position);
        Assert.NotEqual(cam, Obj("Main Camera").transform.position);
        // The yacht's rotation matches the camera's.
        Assert.Equal(Obj("Main Camera").transform.eulerAngles, Obj("Yacht").transform.eulerAngles);
        Assert.InRange(Obj("Ring").transform.eulerAngles.z, 85, 95);
        Assert.Equal("Block Tower", Text("Title"));
    }

    [Fact]
    public void One_finger_on_open_space_turns_the_camera_and_a_pinch_zooms_it()
    {
        Start("Game");
        var nav = Get<CameraNav>("Main Camera");
        float Distance() => (Obj("Main Camera").transform.position - Obj("CamTarget").transform.position).magnitude;
        // The press on a block comes first, so dragging that block leaves the camera's yaw alone,
        // while dragging over Ground turns it.
        Do("mouse JengaBlock28", "wait 1");
        float yaw = nav.x, far = Distance();
        Do("drag JengaBlock28 20 0");
        Assert.Equal(yaw, nav.x);
        Do("drag Ground 200 0");
        Assert.NotEqual(yaw, nav.x);

        // Pinching by 200 brings the camera more than 10 units closer, and the reverse pinch
        // returns it to within 2 units of the start.
        Do("pinch 200");
        Assert.True(Distance() < far - 10);
        Do("pinch -200", "show Main Camera");
        Assert.Equal(far, Distance(), 2);
        Assert.StartsWith("Main Camera: active", log.Last());
    }

    [Fact]
    public void Number_keys_push_their_blocks()
    {
        Start("TestShow");
        // Alpha1 and Alpha0 push Block1 and Block10 along z, Block10 further, and Block2, with no
        // key pressed, stays at z 0.
        Do("key Alpha1", "key Alpha0", "wait 1");
        Assert.True(Obj("Block1").transform.position.z > 1);
        Assert.True(Obj("Block10").transform.position.z > Obj("Block1").transform.position.z);
        Assert.Equal(0, Obj("Block2").transform.position.z);
    }
}
