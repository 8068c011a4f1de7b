// The host's part: builds the scenes "MainMenu" and "Level1" in code, with their fields set and
// their events wired as an inspector would, and plays them from typed input.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds MainMenu and Level1 object by object for the host and plays them from console lines; the
/// button list and move action are static state the builders fill and Click and Frame read later.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layer numbers; Level shifts them into masks, so the ground mask is 1&lt;&lt;6 | 1&lt;&lt;7 =
    /// 192, the safe mask 64 and the death mask 128.
    /// </summary>
    const int Safe = 6, Death = 7, Water = 4;
    /// <summary>
    /// Every button made so far, in creation order, with what a click runs; entries of unloaded
    /// scenes stay, but Click passes over them since a destroyed object compares equal to null.
    /// </summary>
    static readonly List<(GameObject button, Action call)> buttons = new List<(GameObject, Action)>();
    /// <summary>
    /// The movement action of the last Level1 built; while it is null, Frame sets no movement.
    /// </summary>
    static InputAction move;

    public static void Main(string[] args)
    {
        Register();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "MainMenu");
        // Host.Frame builds a queued scene only at its end and wakes new scripts at the start of
        // the next frame, so two frames pass before the first print.
        Host.Frame();
        Host.Frame();
        Print();
        // Print runs as the loop's step, after each line; the loop ends at end of input or once a
        // script calls Application.Quit.
        for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null; Print())
        {
            // A line is "click Name" or an optional frame count and key names: "30 W Space" holds
            // W and Space for 30 frames, "D" holds D for one.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 2 && words[0] == "click")
            {
                Click(words[1]);
                continue;
            }
            // Without a leading number the count is 1, so an empty line runs one keyless frame; a
            // count of 0 or less runs none but still prints.
            int frames = words.Length > 0 && int.TryParse(words[0], out int n) ? n : 1;
            // Key names must match KeyCode names exactly, case included; other words, the count
            // too, are dropped.
            KeyCode[] keys = words.Where(w => Enum.IsDefined(typeof(KeyCode), w)).Select(Enum.Parse<KeyCode>).ToArray();
            for (int i = 0; i < frames && !Application.hasQuit; i++) Frame(keys);
        }
    }

    public static void Register()
    {
        // Builders must be registered before the first load, as the host looks them up by scene
        // name.
        Host.Register("MainMenu", Menu);
        Host.Register("Level1", Level);
    }

    /// <summary>W A S D also move the player's input action.</summary>
    public static void Frame(params KeyCode[] keys)
    {
        // x is D minus A and y is W minus S, so W with D gives (1, 1) and A with D cancels to 0;
        // set before the host's frame so scripts read it that same frame.
        if (move != null) move.value = new Vector2((keys.Contains(KeyCode.D) ? 1 : 0) - (keys.Contains(KeyCode.A) ? 1 : 0), (keys.Contains(KeyCode.W) ? 1 : 0) - (keys.Contains(KeyCode.S) ? 1 : 0));
        Host.Frame(keys);
    }

    /// <summary>Calls what the active button of that name calls, then runs two frames.</summary>
    public static void Click(string name)
    {
        // Only a button active in the hierarchy counts, the newest winning among equal names; with
        // no match the default entry's call is null and nothing runs, though two frames still
        // pass.
        buttons.LastOrDefault(b => b.button != null && b.button.activeInHierarchy && b.button.name == name).call?.Invoke();
        // Two frames let a scene the call loads be built, then woken and started.
        Frame();
        Frame();
    }

    static void Print()
    {
        Console.WriteLine($"scene {Host.scene}");
        // The player line appears only while an active object tagged Player exists.
        if (GameObject.FindWithTag("Player")?.GetComponent<PlayerBubble>() is PlayerBubble p)
            Console.WriteLine($"player {p.transform.position} element {p.CurrentElement?.ElementType} layer {p.Col.gameObject.layer}");
        foreach (TMP_Text t in Host.All<TMP_Text>()) Console.WriteLine($"text {t.gameObject.name}: {t.text}");
        // Only active images count, and each icon's sprite is named after its object, so this
        // lists the icons being shown.
        Console.WriteLine("icons " + string.Join(" ", Host.All<Image>().Where(i => i.sprite != null).Select(i => i.sprite.name)));
        Console.WriteLine("sounds " + string.Join(" ", Host.All<AudioSource>().Where(a => a.isPlaying).Select(a => a.clip.name)));
        // Log lines are printed once and dropped, so each print shows only what was logged since
        // the last.
        Debug.logged.ForEach(l => Console.WriteLine("log " + l));
        Debug.logged.Clear();
    }

    static GameObject Make(string name, Transform parent = null, Vector3 position = default, bool active = true)
    {
        var g = new GameObject(name);
        // The parent is set first so the position below is relative to it.
        g.transform.SetParent(parent);
        g.transform.localPosition = position;
        g.SetActive(active);
        return g;
    }

    static Collider Box(GameObject g, Vector3 size, bool trigger = false, int layer = 0)
    {
        var c = g.AddComponent<Collider>();
        c.size = size;
        c.isTrigger = trigger;
        g.layer = layer;
        return c;
    }

    static TMP_Text Text(string name, Transform parent, string text = "")
    {
        var t = Make(name, parent).AddComponent<TMP_Text>();
        t.text = text;
        return t;
    }

    static GameObject Icon(string name, Transform parent, bool active = false)
    {
        var g = Make(name, parent);
        g.AddComponent<Image>().sprite = new Sprite { name = name };
        g.SetActive(active);
        return g;
    }

    static GameObject Button(string name, Transform parent, Action call)
    {
        GameObject g = Make(name, parent);
        // Click finds a button by its object's name; the label only repeats that name.
        Text(name + "Label", g.transform, name);
        buttons.Add((g, call));
        return g;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name, length = 0.5f };

    static void Menu()
    {
        var audio = Make("AudioManager").AddComponent<AudioManager>();
        audio.audioSourcePrefab = Make("AudioSourcePrefab", audio.transform).AddComponent<AudioSource>();
        Make("LevelManager").AddComponent<LevelManager>();

        var ui = Make("MenuCanvas").AddComponent<MainMenuUi>();
        var click = ui.gameObject.AddComponent<ButtonClickSound>();
        click.buttonClickSound = Clip("click");
        // Lose and Win start inactive, so at first only the main panel's buttons can be clicked.
        var panels = new Dictionary<string, GameObject> { ["Main"] = Make("MainPanel", ui.transform), ["Lose"] = Make("LosePanel", ui.transform, default, false), ["Win"] = Make("WinPanel", ui.transform, default, false) };
        foreach (var (name, panel) in panels)
        {
            // The keys name the fields mainMenu, loseMenu, winMenu and events OnEnableMain,
            // OnDisableMain and so on; the events exist already because AddComponent fills
            // serialized fields of plain classes.
            Host.Set(ui, name.ToLower() + "Menu", panel);
            Host.Get<UnityEvent>(ui, "OnEnable" + name).AddListener(() => panel.SetActive(true));
            Host.Get<UnityEvent>(ui, "OnDisable" + name).AddListener(() => panel.SetActive(false));
        }
        Host.Set(ui, "loseScoreTxt", Text("LoseScore", panels["Lose"].transform));
        Host.Set(ui, "winScoreTxt", Text("WinScore", panels["Win"].transform));
        Host.Set(ui, "winTimeTxt", Text("WinTime", panels["Win"].transform));

        // The level button: its own image, a frame, and the level's image inside the frame.
        LevelButton level = null;
        // The lambda reads level only when clicked, after the assignment below.
        GameObject levelObject = Button("Level1", panels["Main"].transform, () => { click.PlayButtonClick(); level.PlayLevel(); });
        levelObject.AddComponent<Image>();
        GameObject frame = Make("Frame", levelObject.transform);
        frame.AddComponent<Image>();
        Make("LevelImage", frame.transform).AddComponent<Image>();
        level = levelObject.AddComponent<LevelButton>();
        // levelSettings already holds an object made by AddComponent; the reflective sets below
        // change that same object.
        var settings = Host.Get<LevelSettings>(level, "levelSettings");
        Host.Set(settings, "levelName", "Level 1");
        Host.Set(settings, "levelImage", new Sprite { name = "Level1Image" });
        Host.Set(settings, "levelTime", 60f);
        Host.Set(settings, "sceneName", "Level1");
        // The editor validates once to find the references and again to copy the level's name and image.
        Host.Send(level, "OnValidate");
        Host.Send(level, "OnValidate");

        var quit = panels["Main"].AddComponent<QuitButton>();
        Button("Quit", panels["Main"].transform, () => { click.PlayButtonClick(); quit.QuitGame(); });
        foreach (string name in new[] { "Lose", "Win" })
        {
            // Both end panels get Replay and Menu buttons of the same names; Click acts on
            // whichever panel is active.
            Button("Replay", panels[name].transform, () => { click.PlayButtonClick(); level.ReplayLevel(); });
            Button("Menu", panels[name].transform, () => { click.PlayButtonClick(); ui.EnableMain(); });
        }
    }

    static void Level()
    {
        Make("QuickTestLevel").AddComponent<QuickTestLevel>();
        Box(Make("Ground", null, new Vector3(0, -0.5f, 20)), new Vector3(4, 1, 44), false, Safe);
        Box(Make("DeathStrip", null, new Vector3(3.5f, -0.5f, 20)), new Vector3(3, 1, 44), false, Death);
        Box(Make("Water", null, new Vector3(0, 1, 19.5f)), new Vector3(4, 3, 3), true, Water);

        var hud = Make("HUD").AddComponent<UiManager>();
        // Order matches the HUD's element indices: water, fire, air, ice.
        var elementIcons = new[] { "WaterIcon", "FireIcon", "AirIcon", "IceIcon" }.Select(n => Icon(n, hud.transform)).ToArray();
        Host.Set(hud, "elementIcons", elementIcons);
        // One icon each, so only key id 0 and boost index 0 have one.
        Host.Set(hud, "keyIcons", new[] { Icon("KeyIcon", hud.transform) });
        Host.Set(hud, "boostIcons", new[] { Icon("BoostIcon", hud.transform) });
        Host.Set(hud, "scoreTxt", Text("Score", hud.transform));
        Host.Set(hud, "timeTxt", Text("TimeLeft", hud.transform));

        var timer = Make("Timer").AddComponent<Timer>();
        Host.Set(timer, "scoreTxt", Text("TimerScore", hud.transform));
        Host.Set(timer, "highScoreTxt", Text("HighScore", hud.transform));
        Button("Restart", hud.transform, timer.RestartGame);
        var scoreSetter = Make("ScoreSetter").AddComponent<ScoreSetter>();
        Host.Set(scoreSetter, "result", "Collected: {0}");
        TMP_Text collected = Text("Collected", hud.transform);
        Host.Get<UnityEvent<string>>(scoreSetter, "OnScoreUpdate").AddListener(s => collected.text = s);

        GameObject player = Make("Player", null, new Vector3(0, 0.5f, 0));
        player.tag = "Player";
        var rb = player.AddComponent<Rigidbody>();
        rb.linearDamping = 1;
        Collider col = Box(player, Vector3.one);
        var bubble = player.AddComponent<PlayerBubble>();
        Host.Set(bubble, "rb", rb);
        Host.Set(bubble, "col", col);
        bubble.transformationSound = Clip("transform");
        // Each element is an inactive child with its own trigger box, storing layers 10 to 13 in
        // colliderLayer; water, the first, starts current.
        var elements = new List<BaseElement>
        {
            Element<WaterElement>(bubble, ElementType.waterElement, 10),
            Element<FireElement>(bubble, ElementType.fireElement, 11),
            Element<AirElement>(bubble, ElementType.airElement, 12),
            Element<IceElement>(bubble, ElementType.iceElement, 13),
        };
        Host.Set(bubble, "elements", elements);
        Host.Set(bubble, "currentElement", elements[0]);

        var movement = player.AddComponent<PlayerMovement>();
        Host.Set(movement, "playerBubble", bubble);
        Host.Set(movement, "groundLayer", (LayerMask)(1 << Safe | 1 << Death));
        Host.Set(movement, "groundCheckDistance", 0.6f);
        // From now on Frame writes the W A S D vector into this action.
        move = Host.Get<InputAction>(movement, "playerControls");

        var collector = player.AddComponent<Collector>();
        Host.Set(collector, "timer", timer);
        Host.Set(timer, "collector", collector);
        collector.pickUpSound = Clip("pickup");
        Host.Get<UnityEvent<float>>(collector, "OnSpeedBoost").AddListener(movement.OnSpeedBoost);
        Host.Get<UnityEvent<int>>(collector, "OnScore").AddListener(s => scoreSetter.UpdateScore(s));

        var safety = player.AddComponent<ReturnToPlatform>();
        Host.Set(safety, "rootRigidbody", rb);
        Host.Set(safety, "safeMask", (LayerMask)(1 << Safe));
        Host.Set(safety, "deathMask", (LayerMask)(1 << Death));
        Make("Halo", player.transform, new Vector3(0, 1, 0)).AddComponent<ChildStabilizer>();

        GameObject camera = Make("Camera", Make("CameraRig").transform);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();

        // Along z: coin 3, key 6, door 9, boost 12, burnable 15, water near 19.5, teleporter 24 to
        // a target at 30, win flag 34.
        Collectable coin = Collectable<Collectable>("Coin", 3, CollectEventType.score, 10);
        Host.Get<UnityEvent>(coin, "OnCollect").AddListener(() => timer.AddScore(10));
        Collectable<Collectable>("Key", 6, CollectEventType.key, 0);
        // The door stays when collected and only hides its wall child; its trigger, 4 by 2 by 2,
        // is wider than the others.
        var door = Collectable<LockedDoor>("Door", 9, CollectEventType.none, 0, new Vector3(4, 2, 2), false);
        GameObject wall = Make("DoorWall", door.transform);
        Box(wall, new Vector3(4, 2, 0.5f));
        Host.Get<UnityEvent>(door, "OnCollect").AddListener(() => wall.SetActive(false));
        Collectable<Collectable>("SpeedBoost", 12, CollectEventType.speedBoost, 3);

        GameObject burnable = Make("Burnable", null, new Vector3(0, 0.5f, 15));
        Box(burnable, Vector3.one, true);
        GameObject flames = Icon("Flames", burnable.transform);
        Host.Get<UnityEvent>(burnable.AddComponent<Burnable>(), "OnBurn").AddListener(() => flames.SetActive(true));

        GameObject teleporterObject = Make("Teleporter", null, new Vector3(0, 0.5f, 24));
        var teleporter = teleporterObject.AddComponent<Teleporter>();
        teleporter.SetTargetTransform(Make("TeleportTarget", null, new Vector3(0, 0.5f, 30)).transform);
        var reactivator = teleporterObject.AddComponent<TeleportReactivator>();
        Host.Set(reactivator, "col", Box(teleporterObject, new Vector3(4, 2, 1), true));
        Host.Get<UnityEvent<Transform>>(teleporter, "OnTeleport").AddListener(reactivator.OnTeleport);

        Collectable<Collectable>("WinFlag", 34, CollectEventType.win, 0);
    }

    static T Element<T>(PlayerBubble bubble, ElementType type, int layer) where T : BaseElement, new()
    {
        // Named after the enum value, e.g. waterElement; its own layer stays 0.
        GameObject g = Make(type.ToString(), bubble.transform, default, false);
        Box(g, Vector3.one, true);
        var element = g.AddComponent<T>();
        Host.Set(element, "playerBubble", bubble);
        Host.Set(element, "elementType", type);
        Host.Set(element, "colliderLayer", layer);
        return element;
    }

    // Along the level's length; a collectable goes away once collected.
    static T Collectable<T>(string name, float z, CollectEventType type, float value, Vector3? size = null, bool goesAway = true) where T : Collectable, new()
    {
        GameObject g = Make(name, null, new Vector3(0, 0.5f, z));
        Box(g, size ?? Vector3.one, true);
        var c = g.AddComponent<T>();
        Host.Set(c, "collectEvent", new CollectEvent(true, type, value));
        if (goesAway) Host.Get<UnityEvent>(c, "OnCollect").AddListener(() => g.SetActive(false));
        return c;
    }
}
