// The game's scenes, built in code (scenes are not written as files): the objects, tags, layers,
// colliders and field values that the scripts look up or are given in a scene, and nothing for show.
using System;
using System.Linq;
using UnityEngine;

public static class Scenes
{
    /// <summary>The build list that Door.cs and nGUI_Select_Level.cs rely on.</summary>
    public static void Register() => Engine.Register(("Loading", Loading), ("Menu", Menu),
        ("Level1", Level), ("Level2", Level), ("Level3", Level), ("Level4", Level), ("Level5", Level));

    static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, Transform parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static T Add<T>(this GameObject go, Action<T> init = null) where T : Component, new()
    {
        var c = go.AddComponent<T>();
        init?.Invoke(c);
        return c;
    }

    static UILabel Label(string name, string text, Transform parent = null) => Obj(name, parent: parent).Add<UILabel>(l => l.text = text);

    static void Loading()
    {
        Obj("Loading").Add<Loading>();
        // The inspector value, matched by name with the edition file.
        Obj("ChartBoostSystem").Add<ChartBoostSystem>(c => c.VersionGame = Enum.Parse<ChartBoostSystem.Type>(TypeOfGame.GetType().ToString()));
    }

    static void Menu()
    {
        // One controller for the whole game: it outlives scene loads, so the first menu creates it.
        if (GameObject.Find("AudioController") == null)
            Obj("AudioController").Add<AudioController>(a =>
            {
                a.musicPlaylist = new[] { "Music1", "Music2" };
                a.Lengths["MenuSound"] = 600;
                a.Lengths["Music1"] = a.Lengths["Music2"] = 60;
            });
        GameObject Panel(string name, bool shown) => Obj(name, shown ? 0 : 1500);
        var menu = Obj("Menu").Add<Menu>(m =>
        {
            m.mMenu = Panel("MainPanel", true);
            m.mOptions = Panel("OptionsPanel", false);
            m.mGamePad = Panel("GamePadPanel", false);
            m.mSelectLevel = Panel("SelectLevelPanel", false);
            m.mHelp = Panel("HelpPanel", false);
            m.DisableSound = Obj("DisableSound").Add<UIToggle>();
            m.SenX = Obj("SenX").Add<UISlider>();
            m.SenY = Obj("SenY").Add<UISlider>();
            m.SenXLabel = Label("SenXLabel", "");
            m.SenYLabel = Label("SenYLabel", "");
        });
        Obj("RateSystem").Add<RateSystem>(r => { r.mRate = Panel("RatePanel", false); r.mMenu = menu.mMenu; });
        var comingSoon = Label("ComingSoon", "Coming soon");
        comingSoon.gameObject.Add<nGUI_Coming_Soon>();
        Label("Language", "Eng").gameObject.Add<nGUI_Select_Language>(l =>
        {
            foreach (var f in typeof(nGUI_Select_Language).GetFields().Where(f => f.FieldType == typeof(UILabel)))
                f.SetValue(l, Label(f.Name, f.Name));
            l.ComingSoon = new[] { comingSoon };
            l.HelpText = Enumerable.Range(0, 3).Select(i => Label("HelpText" + i, "")).ToArray();
            l.Sensitivity = menu;
        });
        for (int i = 1; i <= 5; i++)
        {
            bool open = i == 1;
            Label("Level" + i, i.ToString()).gameObject.Add<nGUI_Select_Level>(l => l.Open = open);
        }
        // In the order in which cb_StandartGamePadInputs defines the actions.
        for (int n = 0; n < 13; n++)
        {
            int index = n;
            Label("Key" + n, "").gameObject.Add<NguiSelectKey>(k => k.n = index);
        }
        Obj("ResetKeys").Add<NguiSelectKey>(k => k.ResetClick = true);
        Obj("Inputs").Add<cb_StandartGamePadInputs>();
    }

    static BoxCollider Cube(string name, float x, float y = 0, float z = 0, string tag = "Untagged", Transform parent = null) =>
        Obj(name, x, y, z, parent, tag).Add<BoxCollider>();

    static void Level()
    {
        // Under the layout, its top at the cubes' bottoms: bodies come to rest on it.
        Obj("Floor", 45, -1, 15).Add<BoxCollider>(f => f.size = new Vector3(200, 1, 200));

        var player = Obj("Player", 0, 1, -10, tag: "Player");
        player.Add<CharacterController>();
        player.Add<vp_FPController>();
        var events = player.Add<vp_FPPlayerEventHandler>();

        var buttons = Obj("Buttons");
        VCButtonNgui Button(string name) => Obj(name, parent: buttons.transform).Add<VCButtonNgui>(b => b.vcName = name);
        Button("Drag"); Button("ButtonJump");
        var a = Button("ButtonA");
        var b = Button("ButtonB");

        var camera = Obj("Camera", parent: player.transform, tag: "MainCamera");
        camera.Add<Camera>();
        // The inspector's layer mask: Everything.
        camera.Add<PlayerShooter>(s => { s.ButtonA = a; s.ButtonB = b; s.Layer = -1; });

        var pausePanel = Obj("PausePanel");
        foreach (string key in new[] { "Resume", "ResetLevel", "Exit" })
            Label(key, key, pausePanel.transform).gameObject.Add<nGUI_Select_Language_Pause>(l => l.Key = key);
        pausePanel.SetActive(false);
        Obj("Pause").Add<Pause>(p => { p.mButtons = buttons; p.mPause = pausePanel; p.Player = events; });

        Obj("KillZone", 0, -20).Add<KillZone>(k => k.Player = player);
        // Level5's inspector value: there is no level after it, so its door goes to the menu.
        Obj("Door", 0, 0, 40).Add<Door>(d => d.LoadMenu = Application.loadedLevelName == "Level5");
        Obj("Checkpoint", 5, 0, -10).Add<SaveCheckpoint>(c => c.Point = new Vector3(5, 1, -10));
        Obj("SlopeTrigger", -5, 0, -10).Add<SlopeTrigger>();

        var jump = Cube("JumpCube", 0, tag: "CubeJump");
        jump.gameObject.Add<GreenJumpCube>(g => { g.Force = new Vector3(0, 0.5f, 0); g.Speed = 5; g.Root = Obj("Top", parent: jump.transform).transform; });

        Cube("PickUp1", 10, tag: "CubePickUp");
        Cube("PickUp2", 12, tag: "CubePickUp");
        Cube("SetPickUp", 15, tag: "CubeSetPickUp");
        Cube("DragCube", 20, tag: "CubeDrag").gameObject.Add<CubeDrag>();

        var door = Obj("DynamicDoor", 27, 0, 2).Add<DoorDinamicSystem>(d => { d.Open = new Vector3(27, 3, 2); d.AwakeClose = true; });
        Cube("UseCube", 25, tag: "CubeUse").gameObject.Add<CubeUse>(u => u.Targets = new[] { door.gameObject });

        var platform = Cube("Platform", 35, tag: "CubeStretch").gameObject.Add<vp_MovingPlatform>();
        for (int i = 0; i <= 4; i++) platform.Waypoints.Add(Obj("Waypoint" + i, 35, i).transform);

        // Slots from the puzzle's centre: Left -x, Right +x, Up +y, Down -y, Forward -z, Back +z.
        // Up turned twice brings the two layer-20 Back pieces of the top to the front: solved.
        var gate = Obj("Gate", 45, 0, 4).Add<MovingSystem>(m => { m.UseY = true; m.Y = 5; });
        var rubik = Obj("Rubik", 45, tag: "CubeRubik");
        foreach (string v in new[] { "Up", "Down" })
            foreach (string h in new[] { "Left", "Right" })
                foreach (string d in new[] { "Forward", "Back" })
                    Cube(v + h + d, h == "Left" ? -0.5f : 0.5f, v == "Up" ? 0.5f : -0.5f, d == "Forward" ? -0.5f : 0.5f, parent: rubik.transform)
                        .gameObject.layer = (v == "Up") == (d == "Back") ? 20 : 0;
        rubik.Add<CubeRubik>(r =>
        {
            r.UpRoot = Obj("UpRoot", 0, 0.5f, 0, rubik.transform);
            r.DownRoot = Obj("DownRoot", 0, -0.5f, 0, rubik.transform);
            r.LeftRoot = Obj("LeftRoot", -0.5f, 0, 0, rubik.transform);
            r.RightRoot = Obj("RightRoot", 0.5f, 0, 0, rubik.transform);
            r.Targets = new[] { gate.gameObject };
            r.Messages = new[] { "GoPlus" };
        });

        // One turn to the right aims the beam along +x at the reflector.
        var laser = Cube("LaserCube", 55, tag: "CubeLaser").gameObject;
        laser.Add<LineRenderer>();
        laser.Add<Rays>(r => r.Size = 20);
        laser.Add<CubeLaser>();
        var reflector = Cube("Reflector", 60, tag: "RaysReflect").gameObject;
        reflector.Add<LineRenderer>(l => l.enabled = false);
        reflector.Add<RaysReflect>(r => r.Size = 10);

        // A stretch stack away from the origin, pressed by the plate.
        var stack = Cube("Stack", 70);
        var stretch = stack.gameObject.Add<RedStretchCube>(r => r.Cubes = Enumerable.Range(1, 4).Select(i => Obj("Cube" + i, 0, i - 1, 0, stack.transform).transform).ToArray());
        foreach (var c in stretch.Cubes.Skip(1)) c.localScale = Vector3.zero;
        var plate = Obj("Plate", 65);
        plate.Add<YellowButtonCube>(y =>
        {
            y.Root = Obj("PlateTop", 0, 0.2f, 0, plate.transform);
            y.Targets = new[] { stack.gameObject };
            y.ActiveSendMessages = new[] { "OnActive" };
            y.DisableSendMessages = new[] { "OnDisable" };
        });

        var enemy = Cube("Enemy", 80).gameObject;
        enemy.Add<Rigidbody>();
        enemy.Add<CubeEnemy>();
        Obj("DecorAir", 90, 5).Add<DecorAir>(d => d.Speed = new Vector3(0, 0.01f, 0));
        var decor = Obj("DecorMove", 92, 5);
        decor.Add<Rigidbody>();
        decor.Add<DecorMove>();
        var decal = Obj("Decal", 95);
        decal.Add<Renderer>();
        decal.Add<DecalSystem>();
    }
}
