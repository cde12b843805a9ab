/*
 * Plays the game's older features through the host: each test inherits Play's fresh start, opens a
 * scene with Start and sends commands such as click, wait, slide, key, tap, mouse and drag through
 * Do. It then checks scene names, labels, settings in Variable.Instance, components and
 * transforms. PlayTheme is the shared path from the lobby into a theme's play scene, and several
 * checks read the log, where scene changes appear as "Scene: " lines.
 */
using UnityEngine;
using Xunit;

/// <summary>The older version's jobs, played through the host's scenes.</summary>
public class OlderTests : Play
{
    static Variable Settings => Variable.Instance;

    /// <summary>From the lobby through the theme's menu (with the given players) to its play scene.</summary>
    static void PlayTheme(int thema, int players)
    {
        Start("Lobby");
        Do("click Btn_Thema" + thema, "wait 1.7");
        // Theme 3 gets no player or start click; the lobby test expects it to reach Loading on its
        // own with PlayerNum 1.
        if (thema != 3) Do("click PlayersNum" + players, "click Start_Btn");
        Do("wait 0.3");
    }

    [Fact]
    public void Theme_lobby_spins_the_theme_then_opens_its_menu()
    {
        Start("Lobby");
        // The split wait checks timing: one second after the click the lobby is still open with
        // the theme turned, and 0.7 s later MainMenu2 is open.
        Do("click Btn_Thema2", "wait 1");
        Assert.Equal(2, Settings.CurThema);
        Assert.NotEqual(Vector3.zero, Obj("thema2").transform.eulerAngles);
        Assert.Equal("Lobby", Engine.scene);
        Do("wait 0.7");
        Assert.Equal("MainMenu2", Engine.scene);

        Start("Lobby");
        Do("click Btn_Thema3", "wait 1.7");
        Assert.Equal(1, Settings.PlayerNum);
        Assert.Contains("Scene: Loading", log);
    }

    [Fact]
    public void Tower_setup_floors_materials_players_and_start()
    {
        Start("MainMenu");
        Assert.NotNull(GameObject.Find("Zenga29"));
        // Six plus clicks end at 15, and nine minus clicks end at 7 rather than 6, so the count
        // stops at 7. There are three blocks per floor: 15 floors give Zenga0 to Zenga44, 7 give
        // Zenga0 to Zenga20, and ZengaCnt later holds 7 × 3 = 21.
        for (int i = 0; i < 6; i++) Do("click Plus_Btn");
        Assert.Equal("15", Label("ZengaNum"));
        Assert.NotNull(GameObject.Find("Zenga44"));
        Assert.Null(GameObject.Find("Zenga45"));
        for (int i = 0; i < 9; i++) Do("click Minus_Btn");
        Assert.Equal("7", Label("ZengaNum"));
        Assert.NotNull(GameObject.Find("Zenga20"));
        Assert.Null(GameObject.Find("Zenga21"));

        var labels = new System.Collections.Generic.List<string>();
        // Seven Next clicks run through every material and back to Basic. Labels differ from asset
        // names, so the third step shows Brick while the block's material is named Jenga_Brick.
        for (int i = 0; i < 7; i++)
        {
            Do("click Next_Btn");
            labels.Add(Label("ZengaType"));
            if (i == 2) Assert.Equal("Jenga_Brick", Get<MeshRenderer>("Zenga0").sharedMaterial.name);
        }
        Assert.Equal(new[] { "Wood", "DarkWood", "Brick", "Ice", "ColorFul", "Gold", "Basic" }, labels);
        Assert.Equal("Zenga_Basic", Settings.ZengaMat.name);

        Do("click PlayersNum3", "click Start_Btn");
        Assert.Equal(3, Settings.PlayerNum);
        Assert.Equal(21, Settings.ZengaCnt);
        Assert.Equal("Loading", Engine.scene);
    }

    [Fact]
    public void Preset_shapes_swap_and_wrap_both_ways_rest_on_the_stand_and_start_stores_the_type()
    {
        Start("MainMenu2");
        // The preset menu opens on Type3. Two Left clicks reach Type1, a third wraps to Type6, and
        // Right wraps back to Type1, so the six types go round in both directions.
        Assert.NotNull(GameObject.Find("Type3(Clone)"));
        // After three seconds the first block has settled at (-3, 4, 0) on the stand; a new shape
        // lands at the same place two seconds after it is chosen.
        Do("wait 3");
        Assert.Equal(new Vector3(-3, 4, 0), Obj("Zenga0").transform.position);
        Do("click Left", "click Left");
        Assert.NotNull(GameObject.Find("Type1(Clone)"));
        Assert.Null(GameObject.Find("Type3(Clone)"));
        Do("click Left");
        Assert.NotNull(GameObject.Find("Type6(Clone)"));
        Do("click Right");
        Assert.NotNull(GameObject.Find("Type1(Clone)"));
        Assert.Null(GameObject.Find("Type6(Clone)"));
        Do("click Right", "wait 2");
        Assert.NotNull(GameObject.Find("Type2(Clone)"));
        Assert.Equal(new Vector3(-3, 4, 0), Obj("Zenga0").transform.position);
        Do("click Start_Btn");
        Assert.Equal(2, Settings.Scene2JengaType);
        Assert.Equal("Loading", Engine.scene);
    }

    [Theory]
    [InlineData(1, "Scene1")]
    [InlineData(2, "Scene2")]
    [InlineData(3, "Scene3")]
    public void Loading_opens_the_theme_scene(int thema, string scene)
    {
        PlayTheme(thema, 1);
        Assert.Contains("Scene: Loading", log);
        Assert.Equal(scene, Engine.scene);
    }

    [Fact]
    public void Play_turns_timer_settings_panels_regame_and_home()
    {
        PlayTheme(1, 2);
        Assert.Equal("Player1", Label("playerLabel"));
        // Five seconds of the first turn pass before the change. The new turn's timer label reads
        // 60 and the second player is drawn red, with only Player2's object active.
        Do("wait 5", "click Btn_TurnChange", "wait 1");
        Assert.Equal("Player2", Label("playerLabel"));
        Assert.Equal(Color.red, Get<UILabel>("playerLabel").color);
        Assert.True(Obj("Player2").activeSelf && !Obj("Player1").activeSelf);
        Assert.Equal("60", Label("timeLabel"));

        Do("slide TabPowerSlider 0.8", "slide DragPowerSlider 0.3");
        Assert.Equal(0.8f, Settings.TabPower);
        Assert.Equal(0.3f, Settings.DragPower);
        Do("click S_OnCheck");
        Assert.Equal("CheckBox_BG", Get<UISprite>("S_OnCheck").spriteName);
        Assert.False(Settings.VibrateOn);

        Do("key Escape", "wait 0.4");
        Assert.Equal(Vector3.one, Obj("ExitPanel").transform.localScale);
        Do("click S_Exit_No");
        Assert.False(Obj("ExitPanel").activeSelf);

        Do("click Btn_ReGame");
        Assert.Equal(2, log.FindAll(l => l == "Scene: Scene1").Count);
        Do("click Btn_GoHome");
        Assert.Equal("Lobby", Engine.scene);
    }

    [Theory]
    [InlineData(1, 6000)]
    [InlineData(2, 12000)]
    public void A_tap_on_the_picked_block_pushes_it_away_from_the_camera(int thema, float force)
    {
        PlayTheme(thema, 1);
        // The first tap only picks the block. The second gives it no x speed and a z speed of at
        // most force × TabPower × deltaTime, and no more than 0.5 below that.
        Do("tap Zenga3");
        Assert.Equal(Vector3.zero, Get<Rigidbody>("Zenga3").velocity);
        Do("tap Zenga3");
        Vector3 v = Get<Rigidbody>("Zenga3").velocity;
        Assert.Equal(0, v.x);
        Assert.InRange(v.z, force * Settings.TabPower * Time.deltaTime - 0.5f, force * Settings.TabPower * Time.deltaTime);
    }

    [Fact]
    public void Only_a_press_on_the_picked_block_pushes_it()
    {
        // Runs once with the mouse and once with a finger. Put aims at a world point through the
        // main camera, sets z to 0 and plays one frame.
        foreach (bool finger in new[] { false, true })
        {
            PlayTheme(1, 1);
            void Put(Vector3 at, bool down)
            {
                Vector3 p = Camera.main.WorldToScreenPoint(at);
                p.z = 0;
                if (finger) Input.SetTouch(0, p, down ? TouchPhase.Began : TouchPhase.Ended);
                else Input.SetMouse(p, down);
                Engine.Frame();
            }
            // A click picks the block and a second pushes it; then a press on open ground lets go over
            // the front of the block as it slides into the tower.
            Do((finger ? "tap" : "mouse") + " Zenga3");
            Put(Obj("Zenga3").transform.position, true);
            Put(Obj("Zenga3").transform.position, false);
            Put(new Vector3(-20, 2.5f, -20), true);
            Put(Obj("Zenga3").transform.position + new Vector3(0, -1, -1.4f), false);
            Assert.InRange(Get<Rigidbody>("Zenga3").velocity.z, 50, 61);
        }
    }

    [Fact]
    public void Scene2_floor_shakes_after_3_seconds_and_carries_the_shape()
    {
        PlayTheme(2, 1);
        Vector3 floor = Obj("Floor").transform.position, block = Obj("Zenga0").transform.position;
        // The floor holds still for two seconds and has risen more than 0.1 by four seconds. The
        // first block has moved by the same offset, within 0.001.
        Do("wait 2");
        Assert.Equal(floor, Obj("Floor").transform.position);
        Do("wait 2");
        Vector3 moved = Obj("Floor").transform.position - floor;
        Assert.True(moved.y > 0.1f);
        Assert.True((Obj("Zenga0").transform.position - block - moved).magnitude < 0.001f);
    }

    [Fact]
    public void A_held_block_moves_with_the_finger_the_camera_holds_still_and_its_target_follows()
    {
        PlayTheme(1, 1);
        var nav = Get<CameraNav>("Main Camera");
        Vector3 start = Obj("Zenga3").transform.position;
        // The first drag only picks the block. The second moves it more than two units in x while
        // the camera's yaw x stays put, and a second later CamTarget sits within 0.1 of it. A drag
        // on the ground then turns the camera.
        Do("drag Zenga3 40 0");
        Assert.Equal(start, Obj("Zenga3").transform.position);
        float yaw = nav.x;
        Do("drag Zenga3 40 0");
        Assert.True(Obj("Zenga3").transform.position.x > start.x + 2);
        Assert.Equal(yaw, nav.x);
        Assert.True(nav.isPossible);
        Do("wait 1");
        Assert.True((Obj("CamTarget").transform.position - Obj("Zenga3").transform.position).magnitude < 0.1f);
        Do("drag Ground 100 0");
        Assert.NotEqual(yaw, nav.x);
    }
}
