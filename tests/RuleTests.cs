// The rules, branches and error paths that the jobs rest on, related cases grouped.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests the game's rules by loading scenes by index with Engine.Load, driving them with scripted
/// command strings through Do (waits, sends, touches, key presses, trigger entries and field sets),
/// and then asserting on labels, positions, the loaded level name, logged lines or opened URLs. The
/// tests share static state such as PlayerPrefs, ChartBoostSystem.isInternet and
/// Application.platform, and each test writes the values it needs before the Engine.Load that
/// should see them. Run starts the game as a whole through Commands.Main with console input, which
/// lets one test check what carries over from one run to the next.
/// </summary>
public class RuleTests : Game
{
    [Fact]
    public void EditionFileValuesAndAnythingElseMeansTest()
    {
        // The finally block writes "2" back, which is the value the lite-edition tests below also
        // set through PlayerPrefs.
        string file = Application.dataPath + "/Resources/TypeGame.txt";
        try
        {
            // Only the exact texts "0" and "1" are taken as they are; "2\n" gives 0, so anything
            // else, even a trailing newline, falls to the test value.
            foreach (var (text, expected) in new[] { ("0", 0), ("1", 1), ("2\n", 0) })
            {
                File.WriteAllText(file, text);
                Engine.Load(0);
                Assert.Equal(expected, PlayerPrefs.GetInt("TypeGame"));
            }
        }
        finally { File.WriteAllText(file, "2"); }
    }

    [Fact]
    public void InternetCheckFailsOfflineAndGetInternetChecksAgain()
    {
        // The network is turned off before scene 0 loads, so its startup check finds no
        // connection.
        Online(false);
        Engine.Load(0);
        Do("wait 0.1");
        Assert.False(ChartBoostSystem.isInternet);
        Online(true);
        // Sending GetInternet runs the check again without reloading, so the flag turns true once
        // the network is back.
        Do("send ChartBoostSystem GetInternet", "wait 0.1");
        Assert.True(ChartBoostSystem.isInternet);
    }

    [Fact]
    public void NoAdOfflineNorInTheFullEditionAndOnlyOnceARun()
    {
        // The lite value is set but isInternet is not set yet, so this first load covers the
        // offline case.
        PlayerPrefs.SetInt("TypeGame", 2);
        Engine.Load(1);
        Do("wait 2");
        ChartBoostSystem.isInternet = true;
        PlayerPrefs.SetInt("TypeGame", 1);
        Engine.Load(1);
        Do("wait 2");
        // This checks every line logged so far, so it covers both the offline load and the
        // full-edition load.
        Assert.DoesNotContain("[Chartboost] interstitial shows", Engine.Lines);
        PlayerPrefs.SetInt("TypeGame", 2);
        Engine.Load(1);
        Do("wait 2");
        // A second menu load in the same run must not show the ad again, which is why
        // Assert.Single is used.
        Engine.Load(1);
        Do("wait 2");
        Assert.Single(Engine.Lines, "[Chartboost] interstitial shows");
    }

    [Fact]
    public void LiteEditionLimitsLevelsAndHidesComingSoonButFullDoesNot()
    {
        PlayerPrefs.SetInt("TypeGame", 2);
        Engine.Load(1);
        Do("wait 0.1");
        // In the lite edition the fifth slot offers the full game instead of a level, while slot
        // four keeps its number.
        Assert.Equal("Buy Full", Get<UILabel>("Level5").text);
        Assert.Equal("4", Get<UILabel>("Level4").text);
        // Clicking the fifth slot opens a URL and the Menu scene stays loaded.
        Do("send Level5 OnClick", "wait 1");
        Assert.Equal(new[] { "https://www.google.ru/" }, Engine.OpenedUrls);
        Assert.Equal("Menu", Application.loadedLevelName);
        PlayerPrefs.SetInt("TypeGame", 1);
        Engine.Load(1);
        Do("wait 0.1");
        Assert.Equal("5", Get<UILabel>("Level5").text);
        Assert.True(Find("ComingSoon").activeSelf);
    }

    [Fact]
    public void LevelOpensOnlyOnceTheOneBeforeIsDone()
    {
        // Marking Level1 done opens Level2 (alpha 1) but leaves Level3 dimmed at 0.5, and a click
        // on Level3 is ignored.
        PlayerPrefs.SetInt("Level1", 1);
        Engine.Load(1);
        Do("wait 0.1");
        Assert.Equal(1, Get<UILabel>("Level2").color.a);
        Assert.Equal(0.5f, Get<UILabel>("Level3").color.a);
        Do("send Level3 OnClick", "wait 1");
        Assert.Equal("Menu", Application.loadedLevelName);
        Do("send Level2 OnClick", "wait 1");
        Assert.Equal("Level2", Application.loadedLevelName);
    }

    [Fact]
    public void RatePromptNeedsInternetThreeLevelsAndNoAnswerYet()
    {
        // Loads the menu with the three rate conditions set and checks where RatePanel sits: x 0
        // when it is shown, x 1500 when it is off screen.
        void Menu(bool online, int rate, bool answered, bool shown)
        {
            ChartBoostSystem.isInternet = online;
            PlayerPrefs.SetInt("Rate", rate);
            PlayerPrefsPlus.SetBool("RateOk", answered);
            Engine.Load(1);
            Do("wait 0.1");
            Assert.Equal(shown ? 0 : 1500, Pos("RatePanel").x);
        }
        // Each of the first three calls drops one condition (offline, only 2 levels, already
        // answered), and only the fourth call meets all of them.
        Menu(false, 3, false, false);
        Menu(true, 2, false, false);
        Menu(true, 3, true, false);
        Menu(true, 3, false, true);
        // OnLater sets the Rate counter back to 0 without marking the prompt as answered.
        Do("send RateSystem OnLater");
        Assert.Equal(0, PlayerPrefs.GetInt("Rate"));
        Assert.False(PlayerPrefsPlus.GetBool("RateOk", false));
        Menu(true, 3, false, true);
        Do("send RateSystem OnNo");
        Assert.True(PlayerPrefsPlus.GetBool("RateOk", false));
        // The store address opened by OnRateNow is checked with the full-edition value 1.
        PlayerPrefs.SetInt("TypeGame", 1);
        Menu(true, 3, false, true);
        Do("send RateSystem OnRateNow", "wait 0.1");
        Assert.Equal(new[] { "market://details?id=com.example.cubefull" }, Engine.OpenedUrls);
    }

    [Fact]
    public void SoundBackOnIsSavedAndPlays()
    {
        PlayerPrefs.SetInt("DisableSound", 0);
        Engine.Load(1);
        // With the toggle's value set to false, OnDisableSound saves 1, restores volume 100 and
        // plays MenuSound; the test name reads this as sound turned back on.
        Do("wait 0.1", "set DisableSound value false", "send Menu OnDisableSound", "wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("DisableSound"));
        Assert.Equal(100, Get<AudioController>("AudioController").Volume);
        Assert.True(AudioController.IsPlaying("MenuSound"));
    }

    [Fact]
    public void PickUpPlacementRefusedInTheAirOrOnABlockedSpot()
    {
        Level();
        // After ButtonA picks up PickUp1, the test tries ButtonB while the player is airborne, and
        // the Cubes count stays at 1.
        Do("goto PickUp1", "touch ButtonA", "wait 0.3", "goto SetPickUp", "set Player isGrounded false", "touch ButtonB");
        Assert.Equal(1, Get<PlayerShooter>("Player/Camera").Cubes);
        // Now the player is grounded but DragCube is moved onto a blocked spot, so placing is
        // refused again.
        Do("set Player isGrounded true", "set DragCube position 15,0,-1.5", "touch ButtonB");
        Assert.Equal(1, Get<PlayerShooter>("Player/Camera").Cubes);
        // The picked-up cube stays parked far away at (2000, 2000, 2000), which shows it was never
        // placed.
        Near(new Vector3(2000, 2000, 2000), Pos("PickUp1"));
    }

    [Fact]
    public void RubikTurnsLeftLayerAndLocksOnceSolved()
    {
        Level();
        // The reference is taken by the piece's start name; after one turn of the left layer the
        // same object is renamed and moved, and four turns bring back its start name.
        var piece = Find("Rubik/DownLeftForward");
        Do("goto Rubik/UpLeftForward", "touch ButtonB", "wait 0.5");
        Assert.Equal("UpLeftForward", piece.name);
        Near(new Vector3(44.5f, 0.5f, -0.5f), piece.transform.position);
        Do("touch ButtonB", "wait 0.5", "touch ButtonB", "wait 0.5", "touch ButtonB", "wait 0.5");
        Assert.Equal("DownLeftForward", piece.name);
        // Two ButtonA turns on the right layer solve the cube, and CollectRubik is said.
        Do("goto Rubik/UpRightForward", "touch ButtonA", "wait 0.5", "touch ButtonA", "wait 0.5");
        Assert.True(Said("CollectRubik"));
        // Names and positions are recorded as a snapshot so that the later presses can be shown to
        // change nothing once the cube is solved.
        var solved = Engine.Children(Find("Rubik").transform).Select(t => t.name + t.position).ToList();
        Do("touch ButtonA", "wait 0.5", "touch ButtonB", "wait 0.5");
        Assert.Equal(solved, Engine.Children(Find("Rubik").transform).Select(t => t.name + t.position));
    }

    [Fact]
    public void RubikKeyboardTestOnlyInTheWindowsEditor()
    {
        Level();
        Engine.Load(2);
        // With the default platform, pressing Q leaves the piece on layer 0.
        Do("set Rubik test true", "wait 0.1", "key Q", "wait 0.5");
        Assert.Equal(0, Find("Rubik/UpRightForward").layer);
        Application.platform = RuntimePlatform.WindowsEditor;
        Engine.Load(2);
        // In the Windows editor, after Q and W, UpRightForward ends on layer 20 and UpLeftBack on
        // layer 0.
        Do("set Rubik test true", "wait 0.1", "key Q", "wait 0.5", "key W", "wait 0.5");
        Assert.Equal(20, Find("Rubik/UpRightForward").layer);
        Assert.Equal(0, Find("Rubik/UpLeftBack").layer);
    }

    [Fact]
    public void DoorGoesToTheMenuFromLiteBuildIndexFiveAndFromLevelFive()
    {
        // The two Level calls differ only in their second argument, which the test name reads as
        // the edition value; with 2 the door leads to Menu.
        Level(5, 2);
        Do("enter Door Player", "wait 1.5");
        Assert.Equal("Menu", Application.loadedLevelName);
        Level(5, 1);
        Do("enter Door Player", "wait 1.5");
        // With value 1 the door loads Level5 and marks Level4 as done, and the door in Level5 then
        // leads to Menu.
        Assert.Equal("Level5", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("Level4"));
        Do("wait 0.1", "enter Door Player", "wait 1.5");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void MovingSystemCountsSendsOrToggles()
    {
        Level();
        // With MaxSend 2, one GoPlus leaves the gate at y 0, and only after two more sends does it
        // reach y 5; a single GoMinus then brings it back down.
        Do("set Gate MaxSend 2", "wait 0.1", "send Gate GoPlus", "wait 0.5");
        Near(new Vector3(45, 0, 4), Pos("Gate"));
        Do("send Gate GoPlus", "send Gate GoPlus", "wait 0.5");
        Near(new Vector3(45, 5, 4), Pos("Gate"));
        Do("send Gate GoMinus", "wait 0.5");
        Near(new Vector3(45, 0, 4), Pos("Gate"));
        Engine.Load(2);
        // With UseSend off and the Scale type, GoPlus followed by GoMinus leaves the scale at (1,
        // 5, 1), and one more GoMinus returns it to one.
        Do("set Gate UseSend false", "set Gate Type Scale", "wait 0.1", "send Gate GoPlus", "send Gate GoMinus", "wait 0.5");
        Near(new Vector3(1, 5, 1), Find("Gate").transform.localScale);
        Do("send Gate GoMinus", "wait 0.5");
        Near(Vector3.one, Find("Gate").transform.localScale);
    }

    [Fact]
    public void StackStaysWithinMinAndMaxAndPlatformWithinItsWaypoints()
    {
        Level();
        // Five activations still stop at 4 cubes, and the collider height follows at 4, compared
        // to three decimal places.
        for (int i = 0; i < 5; i++) Do("send Stack OnActive", "wait 0.3");
        Assert.Equal(4, Get<RedStretchCube>("Stack").NumberCubes);
        Assert.Equal(4, Get<BoxCollider>("Stack").size.y, 3);
        // Five disables stop at 1 cube.
        for (int i = 0; i < 5; i++) Do("send Stack OnDisable", "wait 0.3");
        Assert.Equal(1, Get<RedStretchCube>("Stack").NumberCubes);
        // ButtonB at the first waypoint keeps it at 0, and five ButtonA presses stop at waypoint
        // 4.
        Do("goto Platform", "touch ButtonB");
        Assert.Equal(0, Get<vp_MovingPlatform>("Platform").TargetedWaypoint);
        for (int i = 0; i < 5; i++) Do("touch ButtonA");
        Assert.Equal(4, Get<vp_MovingPlatform>("Platform").TargetedWaypoint);
    }

    [Fact]
    public void JumpCubeLaunchesOnlyWhileLoweredAndLaserIgnoresATurnWhileTurning()
    {
        Level();
        // After ButtonB on the jump cube, entering it leaves the player's height unchanged.
        Do("goto JumpCube", "touch ButtonB");
        float y = Pos("Player").y;
        Do("enter JumpCube Player", "wait 0.5");
        Assert.Equal(y, Pos("Player").y);
        // Two quick ButtonB presses give 90 degrees and not 180, because the second press comes
        // while the cube is still turning.
        Do("goto LaserCube", "touch ButtonB", "touch ButtonB", "wait 0.5");
        Near(new Vector3(0, 90, 0), Find("LaserCube").transform.eulerAngles);
    }

    [Fact]
    public void FaderSendsItsMessageOnce()
    {
        Engine.Load(1);
        Do("wait 0.1");
        // After 0.5 s of a 4 s fade-out, OnOptionsMenu is sent and a fade-in starts; the test
        // expects alpha to be 1 and the options panel to stay off screen at x 1500.
        EasyFader.FadeOut(Color.black, 4, "OnMenuOptions", Find("Menu"));
        Do("wait 0.5", "send Menu OnOptionsMenu");
        EasyFader.FadeIn(Color.white, 4);
        Do("wait 0.5");
        Assert.Equal(1, EasyFader.alpha);
        Assert.Equal(1500, Pos("OptionsPanel").x);
    }

    [Fact]
    public void ResettingTheLevelClearsTheCheckpoint()
    {
        Level();
        // The player reaches the checkpoint, then resets from the pause menu, ends back at the
        // start (0, 1, -10), and the checkpoint object is found again.
        Do("enter Checkpoint Player", "key Escape", "send Pause OnResetLevel", "wait 3");
        Near(new Vector3(0, 1, -10), Pos("Player"));
        Assert.NotNull(Find("Checkpoint"));
    }

    [Fact]
    public void PreferencesWrittenInOneRunAreReadInTheNext()
    {
        string file = Path.GetTempFileName();
        // Both runs use this temporary file for preferences, so the language and level progress
        // written in the first run are read in the second.
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
        var input = Console.In;
        try
        {
            Run("wait 3", "send Language OnClick", "send Level1 OnClick", "wait 1", "enter Door Player", "wait 1.5");
            Run("wait 3");
            Assert.Equal("Rus", Get<UILabel>("Language").text);
            Assert.True(Get<nGUI_Select_Level>("Level2").Open);
        }
        finally
        {
            // Console input, the variable and the file are restored or removed even when an
            // assertion fails, so other tests do not read this preference store.
            Console.SetIn(input);
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", null);
            File.Delete(file);
        }
    }

    /// <summary>The game started as a player starts it, with these lines typed.</summary>
    static void Run(params string[] lines)
    {
        // Engine state is reset first so that each run starts fresh; the joined lines are then
        // read as console input by Commands.Main.
        Engine.Reset();
        Console.SetIn(new StringReader(string.Join("\n", lines)));
        Commands.Main();
    }
}
