// One short test for each job of shared/jobs.md, through the host's scenes and typed commands.
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test starts from Game's constructor, which resets the engine and the game's static fields
/// and turns the check URL online. Test parallelisation is disabled, so these shared statics are
/// never touched by two tests at once.
/// </summary>
public class JobTests : Game
{
    [Fact]
    public void J01_StartUpFadesFromBlackThenOpensTheMenu()
    {
        Engine.Load(0);
        // The waits bracket the fade. Half a second in, the loading scene is still up and the
        // alpha is already below 1. By 3.5 seconds the menu must be loaded.
        Do("wait 0.5");
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.True(EasyFader.alpha < 1);
        Do("wait 3");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void J02_EditionFileSetsTypeGame()
    {
        // No wait command runs before the check, so TypeGame is expected to be set by loading
        // scene 0 alone.
        Engine.Load(0);
        Assert.Equal(2, PlayerPrefs.GetInt("TypeGame"));
    }

    [Fact]
    public void J03_InternetCheckAnswers()
    {
        Engine.Load(0);
        // WWW_REDIRECT, set by Game.Online(true), turns the check URL into a read of
        // stubs/www/online.txt, so a tenth of a second is given for it to finish.
        Do("wait 0.1");
        Assert.True(ChartBoostSystem.isInternet);
    }

    [Fact]
    public void J04_LiteEditionShowsOneInterstitialASecondAfterTheMenu()
    {
        Engine.Load(0);
        while (Application.loadedLevelName != "Menu") Engine.Frame();
        // The two waits bracket one second after the menu appears: nothing is shown at 0.9 s and
        // exactly one interstitial by 1.1 s. Assert.Single also fails if it shows twice.
        Do("wait 0.9");
        Assert.DoesNotContain("[Chartboost] interstitial shows", Engine.Lines);
        Do("wait 0.2");
        Assert.Single(Engine.Lines, "[Chartboost] interstitial shows");
    }

    [Fact]
    public void J05_MenuScreensOpenAndGoBack()
    {
        Engine.Load(1);
        (string message, string shown)[] steps = { ("OnMenuOptions", "OptionsPanel"), ("OnGamepadConfig", "GamePadPanel"), ("OnBackGamePad", "OptionsPanel"),
            ("OnOptionsMenu", "MainPanel"), ("OnSelectLevel", "SelectLevelPanel"), ("OnSelectLevelBack", "MainPanel"), ("OnHelp", "HelpPanel"), ("OnHelpBack", "MainPanel") };
        // The steps run in order because each back message returns from the screen the previous
        // step opened. After each one, only the named panel must sit at x 0 and the other four at
        // x 1500.
        foreach (var (message, shown) in steps)
        {
            Do("send Menu " + message);
            foreach (string panel in new[] { "MainPanel", "OptionsPanel", "GamePadPanel", "SelectLevelPanel", "HelpPanel" })
                Assert.Equal(panel == shown ? 0 : 1500, Pos(panel).x);
        }
    }

    [Fact]
    public void J06_NewGameAndQuitAfterAFade()
    {
        Engine.Load(1);
        // The check 0.2 s after OnNewGame expects the menu still loaded while the fade runs. One
        // more second must bring up Level1.
        Do("wait 1", "send Menu OnNewGame", "wait 0.2");
        Assert.Equal("Menu", Application.loadedLevelName);
        Do("wait 1");
        Assert.Equal("Level1", Application.loadedLevelName);
        // The menu is reloaded so OnQuit starts from the same state. QuitRequested is the flag the
        // stub's Application.Quit sets.
        Engine.Load(1);
        Do("wait 1", "send Menu OnQuit", "wait 1");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void J07_SoundOffIsSavedAndAppliedOnTheNextMenu()
    {
        Engine.Load(1);
        Do("wait 0.1");
        Assert.True(AudioController.IsPlaying("MenuSound"));
        // The toggle's value is set first, as a click would leave it, and only then is the message
        // sent.
        Do("set DisableSound value true", "send Menu OnDisableSound", "wait 0.1");
        Assert.False(AudioController.IsPlaying("MenuSound"));
        // Right after the switch the saved DisableSound is still 0. The rest of the test expects
        // the choice to take effect across Level1 and the next menu load.
        Assert.Equal(0, PlayerPrefs.GetInt("DisableSound"));
        Do("send Level1 OnClick", "wait 1");
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.False(AudioController.IsPlaying("Music1"));
        Engine.Load(1);
        Do("wait 0.1");
        // On the reload, the toggle, the AudioController flag and the silent menu music must all
        // reflect the earlier choice.
        Assert.True(Get<UIToggle>("DisableSound").value);
        Assert.True(Get<AudioController>("AudioController").DisableAudio);
        Assert.False(AudioController.IsPlaying("MenuSound"));
    }

    [Fact]
    public void J08_SensitivityIsLabelledSavedAndRestored()
    {
        Engine.Load(1);
        Do("wait 0.1");
        Assert.Equal("Sensitivity X: 0.30", Get<UILabel>("SenXLabel").text);
        Do("drag SenX 0.456", "wait 0.1");
        // The label rounds 0.456 to two decimals (0.46), while PlayerPrefs keeps the exact float.
        // After a reload the slider is expected to hold 0.456 without any wait.
        Assert.Equal("Sensitivity X: 0.46", Get<UILabel>("SenXLabel").text);
        Assert.Equal(0.456f, PlayerPrefs.GetFloat("SenX"));
        Engine.Load(1);
        Assert.Equal(0.456f, Get<UISlider>("SenX").value);
    }

    [Fact]
    public void J09_LanguageFollowsTheSystemOnFirstRunAndTheSwitchTranslatesAndSaves()
    {
        var culture = CultureInfo.CurrentUICulture;
        // Application.systemLanguage reads CurrentUICulture, so ru-RU is set only around the first
        // load. The finally block restores the culture even if the load throws, so it cannot leak
        // into later tests.
        CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
        try
        {
            Engine.Load(1);
            Do("wait 0.1");
        }
        finally { CultureInfo.CurrentUICulture = culture; }
        Assert.Equal("Rus", Get<UILabel>("Language").text);
        // With no saved Language on a first run, the Russian system language must give the label
        // Rus and save the value 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Language"));
        Assert.Equal("Новая игра", Get<UILabel>("Newgame").text);
        Assert.Equal("Чувствительность", Get<Menu>("Menu").SenName);
        Engine.Load(2);
        // An unset key, as the inspector saves it: the label's own text is the key.
        Get<nGUI_Select_Language_Pause>("PausePanel/Exit").Key = "";
        // Escape opens the pause panel, and both of its labels are expected in Russian once it is
        // shown.
        Do("wait 0.1", "key Escape", "wait 0.1");
        Assert.Equal("Продолжить", Get<UILabel>("PausePanel/Resume").text);
        Assert.Equal("В меню", Get<UILabel>("PausePanel/Exit").text);
        Engine.Load(1);
        // Clicking Language switches the open menu back to English. The next reload then checks,
        // on a label not read before, that English was saved.
        Do("wait 0.1", "send Language OnClick");
        Assert.Equal("Eng", Get<UILabel>("Language").text);
        Assert.Equal("New Game", Get<UILabel>("Newgame").text);
        Engine.Load(1);
        Do("wait 0.1");
        Assert.Equal("Back", Get<UILabel>("HelpBack").text);
    }

    [Fact]
    public void J10_LevelSelectLoadsAnOpenLevelAfterAFade()
    {
        Engine.Load(1);
        // Level1 is open from the start. The one-second wait covers the fade before the load.
        Do("wait 0.1", "send Level1 OnClick", "wait 1");
        Assert.Equal("Level1", Application.loadedLevelName);
    }

    [Fact]
    public void J11_ComingSoonHiddenInLite()
    {
        // TypeGame 2 is the edition Level() also uses by default; in it, ComingSoon must be
        // inactive.
        PlayerPrefs.SetInt("TypeGame", 2);
        Engine.Load(1);
        Do("wait 0.1");
        Assert.False(Find("ComingSoon").activeSelf);
    }

    [Fact]
    public void J12_RatePromptAfterThreeLevelsOpensTheStoreLink()
    {
        PlayerPrefs.SetInt("TypeGame", 2);
        PlayerPrefs.SetInt("Rate", 3);
        // Setting isInternet directly skips the web check. A saved Rate of 3 must bring the prompt
        // on screen at x 0.
        ChartBoostSystem.isInternet = true;
        Engine.Load(1);
        Do("wait 0.1");
        Assert.Equal(0, Pos("RatePanel").x);
        Do("send RateSystem OnRateNow", "wait 0.1");
        // Exactly one URL must be opened: the lite edition's store link.
        Assert.Equal(new[] { "market://details?id=com.example.cubelite" }, Engine.OpenedUrls);
        Assert.Equal(1500, Pos("RatePanel").x);
        // After OnRateNow, a fresh menu must keep the panel off-screen, so the answer has to
        // outlast a reload.
        Engine.Load(1);
        Do("wait 0.1");
        Assert.Equal(1500, Pos("RatePanel").x);
    }

    [Fact]
    public void J13_ControlsRebindAndReset()
    {
        Engine.Load(1);
        Do("wait 0.1");
        Assert.Equal("Joy2 Axis 5-", Get<UILabel>("Key9").text);
        // Clicking Key9 starts a rebinding. The Joystick2Button7 press that follows must become
        // its label, and ResetKeys must restore the default text.
        Do("send Key9 OnClick", "key Joystick2Button7", "wait 0.1");
        Assert.Equal("Joystick2Button7", Get<UILabel>("Key9").text);
        Do("send ResetKeys OnClick", "wait 0.1");
        Assert.Equal("Joy2 Axis 5-", Get<UILabel>("Key9").text);
    }

    [Fact]
    public void J14_PauseTogglesResumesResetsAndExits()
    {
        Level();
        var events = Get<vp_FPPlayerEventHandler>("Player");
        // The gate is set moving before the pause. Its position then must not change over a second
        // while paused.
        Do("send Gate GoPlus", "wait 0.1", "key Escape");
        Assert.False(Find("Buttons").activeSelf);
        Assert.True(Find("PausePanel").activeSelf);
        Assert.False(tControl.Enabled);
        Assert.True(events.Pause.Get());
        var gate = Pos("Gate");
        Do("wait 1");
        Near(gate, Pos("Gate"));
        // After resuming, one second must bring the gate to 45,5,4, the same target J25 expects
        // from GoPlus.
        Do("send Pause OnResume", "wait 1");
        Assert.True(Find("Buttons").activeSelf);
        Assert.False(events.Pause.Get());
        Near(new Vector3(45, 5, 4), Pos("Gate"));
        Do("key Joystick2Button2");
        Assert.False(Find("ButtonA").activeSelf);
        // OnResetLevel reloads Level1, so its load line must now appear twice: once from Level()
        // and once from the reset.
        Do("key Escape", "send Pause OnResetLevel", "wait 3");
        Assert.Equal(2, Engine.Lines.Count(l => l == "[Engine] loaded level 2 Level1"));
        Do("key Escape", "send Pause OnExit", "wait 3");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void J15_ShootingPlaysFireOnACubeAndFireErrorElsewhere()
    {
        Level();
        Do("goto JumpCube", "touch ButtonA");
        Assert.True(Said("[AudioController] play Fire"));
        Do("goto DecorAir", "key Joy2 Axis 5+");
        Assert.True(Said("[AudioController] play FireError"));
        // A cube on a layer outside the mask is not hit.
        Get<PlayerShooter>("Player/Camera").Layer = 1 << 20;
        Do("goto JumpCube", "touch ButtonA");
        // The filter also matches FireError lines, so taking the last match checks the sound of
        // the newest shot only.
        Assert.Equal("[AudioController] play FireError", Engine.Lines.Last(l => l.Contains("play Fire")));
    }

    [Fact]
    public void J16_JumpCubeLowersRaisesAndLaunches()
    {
        Level();
        var cube = Get<GreenJumpCube>("JumpCube");
        // ButtonB sets Active and ButtonA clears it. The launch is then tried with the cube
        // inactive, and the player must rise more than one unit within half a second.
        Do("goto JumpCube", "touch ButtonB");
        Assert.True(cube.Active);
        Do("touch ButtonA");
        Assert.False(cube.Active);
        float y = Pos("Player").y;
        Do("enter JumpCube Player", "wait 0.5");
        Assert.True(Pos("Player").y > y + 1);
    }

    [Fact]
    public void J17_PickUpCubeAndPlaceItOnAFace()
    {
        Level();
        var shooter = Get<PlayerShooter>("Player/Camera");
        // The held cube is parked at 2000,2000,2000 and counted in Cubes. ButtonB at SetPickUp
        // must place it at 15,0,-1 at full scale and bring the count back to 0.
        Do("goto PickUp1", "touch ButtonA", "touch ButtonA", "wait 0.3");
        Assert.Equal(1, shooter.Cubes);
        Near(new Vector3(2000, 2000, 2000), Pos("PickUp1"));
        Do("goto SetPickUp", "touch ButtonB", "wait 0.3");
        Assert.Equal(0, shooter.Cubes);
        Near(new Vector3(15, 0, -1), Pos("PickUp1"));
        Near(Vector3.one, Find("PickUp1").transform.localScale);
    }

    [Fact]
    public void J18_UseCubeOpensAndClosesTheDoor()
    {
        Level();
        // ButtonA must raise the door three units within 0.6 s, and ButtonB must lower it back to
        // y 0.
        Do("goto UseCube", "touch ButtonA", "wait 0.6");
        Near(new Vector3(27, 3, 2), Pos("DynamicDoor"));
        Do("touch ButtonB", "wait 0.6");
        Near(new Vector3(27, 0, 2), Pos("DynamicDoor"));
    }

    [Fact]
    public void J19_StretchPlatformStepsOneWaypoint()
    {
        Level();
        // One ButtonA moves the platform a single step, to waypoint 1 at 35,1,0. ButtonB must
        // bring it back to 35,0,0.
        Do("goto Platform", "touch ButtonA", "wait 1");
        Assert.Equal(1, Get<vp_MovingPlatform>("Platform").TargetedWaypoint);
        Near(new Vector3(35, 1, 0), Pos("Platform"));
        Do("goto Platform", "touch ButtonB", "wait 1");
        Near(new Vector3(35, 0, 0), Pos("Platform"));
    }

    [Fact]
    public void J20_RubikTurnsAndSolves()
    {
        Level();
        // The piece is held by reference. After a quarter turn it must be renamed UpRightBack, so
        // names follow positions rather than objects.
        var piece = Find("Rubik/UpLeftBack");
        Do("goto Rubik/UpLeftForward", "touch ButtonA", "wait 0.5");
        Assert.Equal("UpRightBack", piece.name);
        Near(new Vector3(45.5f, 0.5f, 0.5f), piece.transform.position);
        Assert.False(Said("CollectRubik"));
        // A second turn solves the cube: CollectRubik is logged, CubeRubik plays and the gate
        // opens to 45,5,4.
        Do("goto Rubik/UpLeftForward", "touch ButtonA", "wait 0.7");
        Assert.True(Said("CollectRubik"));
        Assert.True(AudioController.IsPlaying("CubeRubik"));
        Near(new Vector3(45, 5, 4), Pos("Gate"));
    }

    [Fact]
    public void J21_LaserCubeTurnsLeftAndRight()
    {
        Level();
        // ButtonB must turn the cube to 90 degrees about y, and ButtonA must turn it back to 0.
        Do("goto LaserCube", "touch ButtonB", "wait 0.5");
        Near(new Vector3(0, 90, 0), Find("LaserCube").transform.eulerAngles);
        Do("touch ButtonA", "wait 0.5");
        Near(Vector3.zero, Find("LaserCube").transform.eulerAngles);
    }

    [Fact]
    public void J22_BeamEndsAtWhatItHitsAndBouncesOffTheReflector()
    {
        Level();
        Do("wait 0.1");
        // With nothing in its path the beam's end lies 20 units along z.
        Assert.Equal(20, Get<LineRenderer>("LaserCube").positions[1].z);
        Do("goto LaserCube", "touch ButtonB", "wait 0.5");
        // Turned toward the reflector, the beam must end 4.5 units out and light the reflector.
        Assert.Equal(4.5f, Get<LineRenderer>("LaserCube").positions[1].z, 3);
        Assert.True(Get<LineRenderer>("Reflector").enabled);
        // DragCube at 57.5,0,0 must cut the beam at 2 units and leave the reflector dark. Moving
        // it to 20,0,0 clears the path again.
        Do("set DragCube position 57.5,0,0", "wait 0.1");
        Assert.Equal(2, Get<LineRenderer>("LaserCube").positions[1].z, 3);
        Assert.False(Get<LineRenderer>("Reflector").enabled);
        Do("set DragCube position 20,0,0", "wait 0.1");
        Assert.True(Get<LineRenderer>("Reflector").enabled);
        // Bounced straight back, 4 units to the laser cube's face.
        Near(new Vector3(-4, 0, 0), Get<LineRenderer>("Reflector").positions[1]);
        Do("touch ButtonA", "wait 0.5");
        Assert.False(Get<LineRenderer>("Reflector").enabled);
        // The beam moves on to another reflector.
        var other = new GameObject("Reflector2") { tag = "RaysReflect" };
        other.transform.position = new Vector3(55, 0, 5);
        other.AddComponent<BoxCollider>();
        other.AddComponent<LineRenderer>().enabled = false;
        other.AddComponent<RaysReflect>();
        Do("wait 0.1");
        Assert.True(other.GetComponent<LineRenderer>().enabled);
        Assert.False(Get<LineRenderer>("Reflector").enabled);
    }

    [Fact]
    public void J23_PressurePlatePressedByFirstReleasedByLast()
    {
        Level();
        // Two bodies on the plate must press it once: CubeButton plays, the top drops to 0 and the
        // stack reaches 2.
        Do("enter Plate DragCube", "enter Plate PickUp1", "wait 0.3");
        Assert.True(Said("[AudioController] play CubeButton"));
        Assert.Equal(0, Find("PlateTop").transform.localPosition.y, 3);
        Assert.Equal(2, Get<RedStretchCube>("Stack").NumberCubes);
        Do("leave Plate DragCube", "wait 0.1");
        // The plate stays pressed while one body remains. Only the last to leave releases it, with
        // the top back at 0.2 and the stack back at 1.
        Assert.Equal(2, Get<RedStretchCube>("Stack").NumberCubes);
        Do("leave Plate PickUp1", "wait 0.3");
        Assert.Equal(1, Get<RedStretchCube>("Stack").NumberCubes);
        Assert.Equal(0.2f, Find("PlateTop").transform.localPosition.y, 3);
    }

    [Fact]
    public void J24_StretchStackGrowsAndLiftsWhatStandsOnTop()
    {
        Level();
        // Growing the stack with the player on top at 70,1.5,0 must lift the player and take the
        // collider height from 1 to 2. OnDisable must shrink it back, with Cube2 at scale zero.
        Do("set Player position 70,1.5,0", "send Stack OnActive", "wait 0.3");
        Assert.True(Pos("Player").y > 1.5f);
        Assert.Equal(2, Get<BoxCollider>("Stack").size.y, 3);
        Near(Vector3.one, Find("Cube2").transform.localScale);
        Do("send Stack OnDisable", "wait 0.3");
        Assert.Equal(1, Get<BoxCollider>("Stack").size.y, 3);
        Near(Vector3.zero, Find("Cube2").transform.localScale);
        // A body resting on the stack rides up as it grows.
        Do("set Player position 0,0,-10", "send Stack OnActive", "set Enemy position 70,2.2,0", "wait 1", "send Stack OnActive", "wait 0.5");
        Near(new Vector3(70, 3, 0), Pos("Enemy"));
    }

    [Fact]
    public void J25_MovingSystemGoesToItsTargetAndBack()
    {
        Level();
        Do("send Gate GoPlus", "wait 0.5");
        Near(new Vector3(45, 5, 4), Pos("Gate"));
        Do("send Gate GoMinus", "wait 0.5");
        Near(new Vector3(45, 0, 4), Pos("Gate"));
        // A turn, set to go to its target from the start.
        Engine.Load(2);
        Do("set Gate Type Rotation", "set Gate Y 90", "set Gate mBoolean true", "wait 0.5");
        Near(new Vector3(0, 90, 0), Find("Gate").transform.eulerAngles);
    }

    [Fact]
    public void J26_CheckpointRestoresThePlayerOnRestart()
    {
        Level();
        // Taking the checkpoint before dying must make the restart place the player at 5,1,-10.
        // The reloaded level must then have no Checkpoint object.
        Do("enter Checkpoint Player", "enter KillZone Player", "wait 1.5");
        Assert.Equal(2, Engine.Lines.Count(l => l == "[Engine] loaded level 2 Level1"));
        Near(new Vector3(5, 1, -10), Pos("Player"));
        Assert.Null(Find("Checkpoint"));
    }

    [Fact]
    public void J27_KillZoneRestartsReturnsOrRemoves()
    {
        Level();
        // DragCube is moved below the level first, so its return to 20,0,0 can be seen. PickUp2
        // must be removed instead, and only the player's fall restarts the level.
        Do("set DragCube position 20,-20,0", "enter KillZone DragCube", "enter KillZone PickUp2", "wait 0.5");
        Near(new Vector3(20, 0, 0), Pos("DragCube"));
        Assert.Null(Find("PickUp2"));
        Do("enter KillZone Player", "wait 1.5");
        Assert.Equal(2, Engine.Lines.Count(l => l == "[Engine] loaded level 2 Level1"));
    }

    [Fact]
    public void J28_ExitDoorLoadsTheNextLevelAndMarksThisOneDone()
    {
        Level();
        // A checkpoint is saved first so the test can see it cleared to zero when Level2 loads.
        // Level1 must be marked done and Rate raised to 1.
        CheckPointSystem.Save(new Vector3(1, 1, 1));
        Do("enter Door Player", "wait 1.5");
        Assert.Equal("Level2", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("Level1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Rate"));
        Assert.Equal(Vector3.zero, CheckPointSystem.Point);
    }

    [Fact]
    public void J29_EnemyChasesJumpsLandsBombsAndRests()
    {
        Level();
        var body = Get<Rigidbody>("Enemy");
        // After 4.2 s the enemy is expected in the air on the negative-z side. After six more
        // seconds it must rest on the ground with zero velocity.
        Do("goto Enemy", "wait 4.2");
        Assert.True(Pos("Enemy").y > 0 && Pos("Enemy").z < 0);
        Do("wait 6");
        Assert.Equal(Vector3.zero, body.velocity);
        Assert.Equal(0, Pos("Enemy").y, 3);
        var rest = Pos("Enemy");
        // Standing one unit from the resting enemy must give a bomb shake of 2 and play CubeEnemy.
        Do("set Player position " + rest.x + ",0," + (rest.z - 1), "wait 0.1");
        Assert.Equal(2f, Get<vp_FPPlayerEventHandler>("Player").BombShake.Last);
        Assert.True(Said("[AudioController] play CubeEnemy"));
        // Five units away, the enemy must stay put for 3.5 s and be airborne again within 0.6 s
        // more.
        Do("set Player position " + rest.x + ",0," + (rest.z - 5), "wait 3.5");
        Near(rest, Pos("Enemy"));
        Do("wait 0.6");
        Assert.True(Pos("Enemy").y > 0);
    }

    [Fact]
    public void J30_SlopeTriggerStartsAndStopsSlope()
    {
        Level();
        var slope = Get<vp_FPPlayerEventHandler>("Player").Slope;
        Do("enter SlopeTrigger Player");
        Assert.True(slope.Active);
        Do("leave SlopeTrigger Player");
        Assert.False(slope.Active);
    }

    [Fact]
    public void J31_DecorDriftsAndSomeBodiesArePushed()
    {
        Level();
        // A hundred gravity-free bodies with DecorMove must stay unpushed for the first 0.15 s.
        var bodies = Enumerable.Range(0, 100).Select(i => new GameObject("Body" + i)).Select(go => { var r = go.AddComponent<Rigidbody>(); r.useGravity = false; go.AddComponent<DecorMove>(); return r; }).ToList();
        float y = Pos("DecorAir").y;
        Do("wait 0.15");
        Assert.All(bodies, b => Assert.Equal(Vector3.zero, b.velocity));
        Do("wait 0.1");
        // By 0.25 s DecorAir must have risen by 0.25 * 60 * 0.01 = 0.15, to two decimals.
        Assert.Equal(y + 0.25f * 60 * 0.01f, Pos("DecorAir").y, 2);
        // A body counts as pushed only if it has both velocity and spin, and the count must fall
        // in the band 45 to 75 around half of 100.
        int pushed = bodies.Count(b => b.velocity != Vector3.zero && b.angularVelocity != Vector3.zero);
        Assert.InRange(pushed, 45, 75);
    }

    [Fact]
    public void J32_DecalColoursFadesAndIsDestroyed()
    {
        Level();
        // The material is taken once, so the same instance is checked after the object is gone:
        // green at 1.6 s, then alpha 0 and the object destroyed by 8.2 s.
        var material = Get<Renderer>("Decal").material;
        Do("wait 1.6");
        Assert.Equal(Color.green, material.color);
        Do("wait 6.6");
        Assert.Equal(0, material.color.a);
        Assert.Null(Find("Decal"));
    }

    [Fact]
    public void J33_FaderSendsItsMessageWhenTheFadeEnds()
    {
        Engine.Load(1);
        Do("wait 0.1");
        // The fade targets the menu with OnMenuOptions. At 0.1 s the options panel must still be
        // off-screen; by 0.3 s it must be shown and the alpha back at 0.
        EasyFader.FadeOut(Color.black, 4, "OnMenuOptions", Find("Menu"));
        Do("wait 0.1");
        Assert.Equal(1500, Pos("OptionsPanel").x);
        Do("wait 0.2");
        Assert.Equal(0, Pos("OptionsPanel").x);
        Assert.Equal(0, EasyFader.alpha);
    }
}
