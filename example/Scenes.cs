// The scenes, as a Unity scene file would hold them: plain objects, their components and the
// scripts' inspector values. No art: clips and textures are blank placeholders.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Builds the named scene; one it does not know stays empty.</summary>
    public static void Build(string name)
    {
        // The pattern takes Level plus digits only: Level1 and Level12 build gameplay, while
        // "Level 1" or "Level1a" build nothing. "Level Selection" fails the pattern because of the
        // space and reaches the next test.
        if (Regex.IsMatch(name, @"^Level\d+$")) Gameplay();
        else if (name == "Level Selection") LevelSelectionScene();
        else if (name == "Route Selection") RouteSelection();
        else if (name == "Main Menu") MainMenu();
    }

    static GameObject Make(string name, float x, float y, float z, string tag = "Untagged", GameObject parent = null)
    {
        var o = new GameObject(name) { tag = tag };
        if (parent != null) o.transform.parent = parent.transform;
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    static GameObject Box(string name, float x, float y, float z, Vector3 size, string tag = "Untagged", GameObject parent = null)
    {
        // Apart from Traffic's MeshCollider, Box is the only place a Collider is added, so objects
        // from plain Make never take part in Engine.StepPhysics overlaps.
        var o = Make(name, x, y, z, tag, parent);
        o.transform.localScale = size;
        o.AddComponent<Collider>();
        return o;
    }

    static GameObject Hidden(GameObject o)
    {
        // Engine.Frame sends Awake and Start only to behaviours on active objects, so scripts
        // under a hidden object wait until it is shown.
        o.SetActive(false);
        return o;
    }

    /// <summary>
    /// The placeholder clip has a name and nothing else.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>The menu scenes' main camera, with the sound the scripts on it play.</summary>
    static GameObject MainCamera()
    {
        // The camera is tagged MainCamera and placed at z -10.
        var camera = Make("MainCamera", 0, 0, -10, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        return camera;
    }

    // The HUD camera looks along +z from far below the road; 1 unit in front of it is 48 pixels
    // on an 800x480 screen, so a button at (x, y) is at screen (400 + 48x, 240 + 48y).
    const float HudY = -1000;

    /// <summary>
    /// Each button is a collider box 10 units in front of the HUD camera. For example, race at (7,
    /// -3) lands on screen at (400 + 336, 240 - 144) = (736, 96).
    /// </summary>
    static GameObject HudButton(string name, float x, float y, string tag = "Untagged", GameObject parent = null) =>
        Box(name, x, HudY + y, 10, new Vector3(1.5f, 1.5f, 0.2f), tag, parent);

    static void Gameplay()
    {
        // The main camera starts over the player's lane at x 96.617, with a 50 degree field of
        // view.
        var mainCamera = Make("MainCamera", 96.617f, 5, -10, "MainCamera");
        mainCamera.AddComponent<Camera>().fieldOfView = 50;
        var follow = mainCamera.AddComponent<SmoothFollowCSharp>();

        // The player's Rigidbody matters: Engine.StepPhysics skips a pair unless one side holds a
        // Rigidbody. The traffic cars, the oncoming car and their triggers hold none, so their
        // contacts register only against a body that has one, such as the player.
        var player = Box("player", 96.617f, 0.5f, 0, new Vector3(2, 1, 4), "car");
        player.AddComponent<Rigidbody>();
        player.AddComponent<AudioSource>();
        var drive = player.AddComponent<AccelerometerInput>();
        player.AddComponent<Bicycle>();
        // The truck lights are made a child of the player, one unit above and two ahead of its
        // start.
        player.AddComponent<playerCarHorn>().trucklights = Make("trucklights", 96.617f, 1, 2, parent: player);
        player.AddComponent<whatIfCarCollisionAccur>();
        follow.car1 = player;
        follow.followpoints = new[] { player };
        drive.carMaxspeed = 1;
        drive.carminspeed = 0.3f;
        drive.maxCarsteer = 10;
        drive.enginesound = Clip("engine");
        drive.busStartOffset = Make("busStartOffset", 90, 0.5f, -5).transform;
        drive.busEndoffset = Make("busEndoffset", 103, 0.5f, 25).transform;
        // The steering image sits on the HUD plane at the screen centre, (400, 240).
        drive.steeringImage = Make("steeringImage", 0, HudY, 10).AddComponent<Image>();

        var hud = Make("HudCamera", 0, HudY, 0);
        var hudCamera = hud.AddComponent<Camera>();
        hud.AddComponent<AudioSource>();
        // By the formula above, the buttons land at race (736, 96), brake (640, 96), horn (736,
        // 240), cam (664, 432) and pause (760, 432); only pause is untagged.
        HudButton("race", 7, -3, "race");
        HudButton("brake", 5, -3, "brake");
        HudButton("horn", 7, 0, "horn");
        HudButton("cam", 5.5f, 4, "cam");
        var pause = HudButton("pause", 7.5f, 4);
        var dialog = Make("pausedialog", 0, HudY, 10);
        var speedometer = Make("speedometer", -6, HudY + 4, 10).AddComponent<TextMesh>();

        var hudScript = hud.AddComponent<HudCameraScript>();
        hudScript.HudCamera = hudCamera;
        hudScript.pauseButton = pause;
        hudScript.cameraButton = Make("cameraButton", 3.5f, HudY + 4, 10);
        hudScript.bikes = new[] { Hidden(Make("Bike0", 0, 0, 0)), Hidden(Make("Bike1", 0, 0, 0)) };
        hudScript.adio = Clip("horn");
        hudScript.levelStrip = Make("levelStrip", 0, HudY + 3, 10);
        hudScript.levelStrip.AddComponent<Animation>();
        hudScript.Challenge = Make("Challenge", 0, HudY + 2, 10);
        hudScript.Challenge.AddComponent<Animation>();
        hudScript.Vehicle = Make("Vehicle", 0, 0, 0);
        // Vehicle1 is tagged Vehicle, so driving it into the stretcher hides the stretcher.
        hudScript.Vehicle1 = Hidden(Box("Vehicle1", 60, 0.5f, -20, new Vector3(2, 1, 4), "Vehicle"));
        // Vehicle1 needs its own Rigidbody because the stretcher has none, and a pair with no
        // Rigidbody on either side is skipped. It meets nothing while it stays hidden.
        hudScript.Vehicle1.AddComponent<Rigidbody>();

        var menu = hud.AddComponent<PauseMenuScript>();
        menu.HudCamera = hudCamera;
        menu.pausebutton = pause;
        menu.pausedialog = dialog;
        menu.adio = Clip("click");
        menu.speedometer = speedometer;
        // The dialog's three buttons sit at HudY on the HUD plane, at screen (304, 240), (400,
        // 240) and (496, 240).
        menu.mainMenuButton = HudButton("menu-01", -2, 0, parent: dialog);
        menu.restartButton = HudButton("restart-01", 0, 0, parent: dialog);
        menu.resumeButton = HudButton("resume-01", 2, 0, parent: dialog);

        var wheel = hud.AddComponent<Rotation>();
        wheel.hcamera = hudCamera;
        // One texture serves as both the touch area and the drawn wheel; the gui command prints
        // its name.
        wheel.touchRectTexture = wheel.texture_steering = new Texture2D { name = "steering wheel" };
        // The wheel script gets the same Vehicle and Vehicle1 objects as hudScript.
        wheel.Vehicle = hudScript.Vehicle;
        wheel.Vehicle1 = hudScript.Vehicle1;

        // The sprite is a child of the HUD camera, twice as wide as tall, at screen (544, 456).
        var sprite = Make("sprite", 3, HudY + 4.5f, 10, parent: hud);
        sprite.transform.localScale = new Vector3(2, 1, 1);
        sprite.AddComponent<MultiresolutionObject>();

        // The bus starts 120 ahead in the player's lane, and the van 40 ahead in the lane at x
        // 107.79.
        Traffic("bus", 96.617f, 120, player);
        Traffic("van", 107.79f, 40, player);
        // The oncoming car is turned half round on y to face the player, 200 ahead in the lane at
        // x 85.605.
        var oncoming = Box("oncoming", 85.605f, 0.5f, 200, new Vector3(2.5f, 2, 6), "oncoming");
        oncoming.transform.localRotation = Quaternion.Euler(0, 180f, 0);
        oncoming.AddComponent<traffictranslationopposite>().car = player;

        // The distance marker starts where the player does, and its timer text sits on the HUD at
        // screen (112, 384).
        var distance = Make("distance marker", 96.617f, 0.5f, 0).AddComponent<distanceCal>();
        distance.timme = Make("timer", -6, HudY + 3, 10).AddComponent<TextMesh>();
        Make("cameraControl", 0, 0, 0).AddComponent<cameraControl>();

        // The stretcher lies 40 ahead of Vehicle1's hidden start at (60, 0.5, -20), on the same x.
        var stretcher = Box("stretcher", 60, 0.5f, 20, new Vector3(2, 1, 2));
        var close = stretcher.AddComponent<AnimationClose>();
        close.strecher = stretcher;
        close.gameplay = Make("gameplay", 0, 0, 0);

        // These are inspector values only; nothing else in the scene holds a reference to the
        // windmill.
        var spin = Make("windmill", 70, 5, 50).AddComponent<ObjectRotation>();
        spin.speed = 90;
        spin.y = true;
    }

    /// <summary>
    /// A same-direction traffic car tagged by its type. Its side triggers sit behind it, beside its
    /// lane, so they catch the player coming up alongside and stay out of the side rays' way.
    /// </summary>
    static void Traffic(string tag, float x, float z, GameObject player)
    {
        // The car object is named after its tag, so "bus" is both its name and its tag.
        var car = Make(tag, x, 0.5f, z, tag);
        car.transform.localScale = new Vector3(2.5f, 2, 6);
        car.AddComponent<MeshCollider>();
        car.AddComponent<traffic_tranlation>().carss = new[] { player };
        var lanes = car.AddComponent<rayCast>();
        car.AddComponent<rayObject>();
        // For the bus at (96.617, 0.5, 120), the left trigger is centred at (90.617, 0.5, 115) and
        // the right at (102.617, 0.5, 115), each 9 by 2 by 6. As children of the car they share
        // its root, so Engine never pairs them with the car's own collider.
        Trigger(car, tag + " left side", -6).AddComponent<whatiftriggerentered>();
        Trigger(car, tag + " right side", 6).AddComponent<whatifrighttriggered>();
        // Eight ray points a side and eight indicators are all made at the car's own position.
        // Each indicator gets a hidden left and right child one unit to either side.
        lanes.right = Enumerable.Range(0, 8).Select(i => Make($"{tag} right ray {i}", x, 0.5f, z, parent: car)).ToArray();
        lanes.left = Enumerable.Range(0, 8).Select(i => Make($"{tag} left ray {i}", x, 0.5f, z, parent: car)).ToArray();
        lanes.indis = Enumerable.Range(0, 8).Select(i =>
        {
            var indicator = Make($"{tag} indicator {i}", x, 1.5f, z, parent: car);
            Hidden(Make($"{tag} indicator {i} left", x - 1, 1.5f, z, parent: indicator));
            Hidden(Make($"{tag} indicator {i} right", x + 1, 1.5f, z, parent: indicator));
            return indicator;
        }).ToArray();
    }

    static GameObject Trigger(GameObject car, string name, float side)
    {
        Vector3 p = car.transform.position;
        // The trigger is placed from the car's position at call time, so Traffic must move the car
        // into place before calling this.
        var trigger = Box(name, p.x + side, p.y, p.z - 5, new Vector3(9, 2, 6), parent: car);
        trigger.GetComponent<Collider>().isTrigger = true;
        return trigger;
    }

    static void LevelSelectionScene()
    {
        var camera = MainCamera();
        var selection = camera.AddComponent<LevelSelection>();
        selection.click = Clip("click");
        selection.loading = Hidden(Make("loading", 0, 0, 0));
        selection.skipDlg = Hidden(Make("skip dialog", 0, 0, 0));
        selection.inSufficientCashDlg = Hidden(Make("insufficient cash dialog", 0, 0, 0));
        selection.levelButton = Enumerable.Range(1, 12).Select(n =>
        {
            // Twelve buttons form two rows of six, 2.2 apart: Level1 at (-5.5, 1.5), Level6 at
            // (5.5, 1.5), and Level7 back at (-5.5, -1.5).
            var button = Make("Level" + n, -5.5f + (n - 1) % 6 * 2.2f, n <= 6 ? 1.5f : -1.5f, 0);
            // The buttons start grey, and each LevelSelectionButton gets the camera that holds
            // LevelSelection.
            button.AddComponent<Image>().color = new Color(0.4f, 0.4f, 0.4f, 1);
            button.AddComponent<LevelSelectionButton>().maincamera = camera;
            return button.AddComponent<Button>();
        }).ToArray();
    }

    // An orthographic main camera: a route at (x, 2.5) is at screen (400 + 48x, 360).
    static void RouteSelection()
    {
        var camera = MainCamera();
        var paths = camera.AddComponent<pathselection1>();
        paths.adio = Clip("click");
        // Each pair is object name then tag, so the snow route is tagged snow1. The routes sit 3
        // apart from x -6, at screen x 112, 256, 400, 544 and 688.
        paths.levels = new[] { ("hills", "hills"), ("desert", "desert"), ("snow", "snow1"), ("sea", "sea"), ("random", "random") }
            .Select((route, i) =>
            {
                var o = Box(route.Item1, -6 + 3 * i, 2.5f, 0, new Vector3(2, 2, 0.2f), route.Item2);
                // The lock marker is a child placed just in front of its route, and it has no
                // collider.
                Make(route.Item1 + " lock", -6 + 3 * i, 2.5f, -0.2f, parent: o);
                return o;
            }).ToArray();
        Box("Back Button", -7, -4, 0, new Vector3(1.5f, 1, 0.2f));
        // Below the screen until a purchase slides it up to y 0, where OK is at screen (400, 240).
        paths.lockDialog = Make("lock dialog", 0, -6, 0);
        // OK is a child of the dialog, half a unit in front of it, tagged ok.
        Box("OK", 0, -6, -0.5f, new Vector3(2, 1, 0.2f), "ok", paths.lockDialog);
    }

    static void MainMenu()
    {
        // This camera is not tagged MainCamera, and more_btn at the origin is the scene's only
        // collider.
        var ui = Make("UICamera", 0, 0, -10);
        ui.AddComponent<Camera>();
        ui.AddComponent<more_games>();
        Box("more_btn", 0, 0, 0, new Vector3(3, 1, 0.2f));
    }
}
