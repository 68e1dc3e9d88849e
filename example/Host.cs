// The start: does the Unity host's part for this game. It builds "MenuScene" and "GameScene" out of
// GameObjects that carry the game's scripts, loads the menu, then reads one command a line from
// standard input, runs one frame after each and prints what happened. Art and sound are blank
// named placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Every asset made by Asset&lt;T&gt; while a level is built, keyed by name, so an event
    /// command can pass one as its argument; rebuilding a level overwrites the entries instead of
    /// failing on a duplicate key.
    /// </summary>
    static readonly Dictionary<string, Object> assets = new();
    /// <summary>
    /// The first word of each input line must be one of these, and the same list is printed when it
    /// is not.
    /// </summary>
    static readonly string[] commands = { "click", "drag", "touch", "key", "hit", "event", "wait", "show" };

    public static void Main(string[] args)
    {
        var platform = RuntimePlatform.Android;
        if (args.Length > 0 && !Enum.TryParse(args[0], out platform)) Engine.Say("unknown platform " + args[0] + ", Android it is");
        Boot(platform);
        // Reading stops at end of input, when ReadLine gives null; each line is run to completion,
        // frames included, before the next is read.
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
    }

    public static void Boot(RuntimePlatform platform)
    {
        // Set before any level is built, so every script's Awake and Start already see the chosen
        // platform.
        Application.platform = platform;
        // Time.timeScale is static, so this puts the game back to normal speed whatever an earlier
        // run in this process left in it.
        Time.timeScale = 1;
        // The order gives the level indices: MenuScene is 0 and GameScene 1, which is what
        // Application.LoadLevel(int) and loadedLevel refer to.
        Engine.SetLevels(("MenuScene", BuildMenu), ("GameScene", BuildGame));
        Application.LoadLevel("MenuScene");
        Engine.Frame(); // loads the level at its end
        Engine.Frame(); // the first frame of the menu: its Start calls
    }

    /// <summary>Runs one command, then one frame (or as many as wait asks for), and prints the game time.</summary>
    public static void Command(string line)
    {
        // Runs of spaces count as one separator, so a blank or all-space line yields no words and
        // is dropped without running a frame.
        var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0) return;
        int frames = 1;
        try
        {
            if (!commands.Contains(word[0]))
            {
                Engine.Say("unknown command " + word[0] + "; commands: " + string.Join(", ", commands));
                return;
            }
            // click, drag, hit, event and show take an object name as their second word; show also
            // finds inactive objects, so hidden panels can be inspected.
            bool named = word[0] is not ("touch" or "key" or "wait");
            GameObject go = named ? Named(word[1], word[0] == "show") : null;
            // Named has already said the object is missing; returning skips the frame, so no game
            // time passes.
            if (named && !go) return;
            switch (word[0])
            {
                case "click":
                    // A tap needs an enabled collider, the same test UIButton.isEnabled makes, so
                    // a disabled button ignores clicks.
                    if (go.collider && go.collider.enabled) go.SendMessage("OnClick");
                    else Engine.Say(go.name + " takes no tap");
                    break;
                case "drag":
                    // Only a vertical delta is sent: drag GlovesSlider 30 delivers OnDrag with (0,
                    // 30).
                    go.SendMessage("OnDrag", new Vector2(0, float.Parse(word[2])));
                    break;
                case "touch":
                    // For example touch Began 120 -40; the touch lasts for just the next frame,
                    // since Frame clears Input.touches at its end, and an unknown phase name
                    // throws ArgumentException.
                    Input.touches.Add(new Touch { phase = Enum.Parse<TouchPhase>(word[1]), position = new Vector2(float.Parse(word[2]), float.Parse(word[3])) });
                    break;
                case "key":
                    Input.keys.Add(Enum.Parse<KeyCode>(word[1]));
                    break;
                case "hit":
                    var other = Named(word[2], false);
                    if (!other) return;
                    // Only go receives OnCollisionEnter, with one contact at go's own position;
                    // the other object is not told.
                    if (go.collider && other.collider)
                        go.SendMessage("OnCollisionEnter", new Collision { collider = other.collider, contacts = new[] { new ContactPoint { point = go.transform.position } } });
                    else Engine.Say($"no collision: {go.name} and {other.name} need a collider each");
                    break;
                case "event":
                    // The optional fourth word becomes the method's argument through Argument;
                    // without it null is passed.
                    go.SendMessage(word[2], word.Length > 3 ? Argument(word[3]) : null);
                    break;
                case "wait":
                    // Counts frames of 0.02 s, rounded half to even: wait 1 gives 50 and wait 0.01
                    // gives round(0.5) = 0, so only the time is printed. Each frame advances game
                    // time by 0.02 times timeScale, so at timeScale 0.5 wait 1 moves Time.time by
                    // 0.5.
                    frames = (int)Math.Round(float.Parse(word[1]) / 0.02f);
                    break;
                case "show":
                    Show(go);
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException or FormatException or ArgumentException)
        {
            Engine.Say("cannot read \"" + line + "\": " + e.Message);
            return;
        }
        // The frames run after the command has queued its input, so the scripts' Update sees it in
        // the first of them.
        for (int i = 0; i < frames; i++) Engine.Frame();
        Engine.Say($"time {Time.time:0.00}, timeScale {Time.timeScale}");
    }

    static GameObject Named(string name, bool inactiveToo)
    {
        // The first object with the name wins, in creation order: of the two objects called Glove
        // the left one is found. Prefabs are not in Engine.objects, so only clones such as
        // Ball(Clone) can be found.
        var go = inactiveToo ? Engine.objects.FirstOrDefault(o => o.name == name) : GameObject.Find(name);
        if (!go) Engine.Say("no " + (inactiveToo ? "" : "active ") + "object " + name);
        return go;
    }

    /// <summary>
    /// Tried in order: 3 becomes an int, true or False a bool, a name from assets such as beep the
    /// asset itself, and anything else stays a string.
    /// </summary>
    static object Argument(string text) =>
        int.TryParse(text, out int i) ? i : bool.TryParse(text, out bool b) ? b : assets.TryGetValue(text, out var asset) ? asset : text;

    static void Show(GameObject go)
    {
        var t = go.transform;
        Engine.Say($"{go.name}: active {go.activeInHierarchy}, position {t.position}, rotation {t.rotation.eulerAngles}");
        // Only the component kinds listed below print a line, and an Animation only once a clip
        // has been played.
        foreach (var c in go.components)
        {
            string line = c switch
            {
                TextMesh m => "text " + m.text,
                UILabel l => "label " + l.text,
                Animation a => a.playing == null ? null : $"playing {a.playing} at speed {a[a.playing].speed:0.00}",
                Renderer r => $"renderer {(r.enabled ? "on" : "off")}, alpha {r.material.color.a:0.00}, texture {r.material.mainTexture}",
                Collider k => "collider " + (k.enabled ? "on" : "off"),
                Rigidbody b => "velocity " + b.velocity,
                _ => null,
            };
            if (line != null) Engine.Say("  " + line);
            // Scripts from the assembly that holds Shot also list every public instance field,
            // with arrays joined by commas.
            if (c is MonoBehaviour && c.GetType().Assembly == typeof(Shot).Assembly)
                foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    Engine.Say($"  {c.GetType().Name}.{f.Name} = {(f.GetValue(c) is Array list ? string.Join(", ", list.Cast<object>()) : f.GetValue(c))}");
        }
    }

    static GameObject Make(string name, GameObject parent, float x, float y, float z, params Type[] types)
    {
        var go = new GameObject(name, types);
        // The parent is set before localPosition, so x, y and z are relative to the parent; while
        // a level is built Engine.loading holds back Awake until the whole scene exists.
        if (parent) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Button(string name, GameObject parent, float x, float y) => Make(name, parent, x, y, 0, typeof(Collider), typeof(UIButton));

    static T Asset<T>(string name) where T : Object, new() => (T)(assets[name] = new T { name = name });

    static GameObject Animated(GameObject go, string clip, float length)
    {
        go.AddComponent<Animation>().AddClip(clip, length);
        return go;
    }

    static void BuildMenu()
    {
        Make("MainCamera", null, 0, 0, -10, typeof(Camera), typeof(CameraShake));
        var music = Make("Music", null, 0, 0, 0, typeof(AudioSource));
        music.audio.clip = Asset<AudioClip>("menuMusic");
        Make("GoogleAnalytics", null, 0, 0, 0, typeof(GoogleAnalytics));
        Make("GPGSController", null, 0, 0, 0, typeof(GooglePlayController));
        Make("iPhoneDeviceSettings", null, 0, 0, 0, typeof(iPhoneDeviceSettings));
        var menu = Make("Menu", null, 0, 0, 0, typeof(Mainmenu), typeof(StartMenuButtonController));
        Make("FadeIn", menu, 0, 0, -1, typeof(Renderer));
        menu.GetComponent<Mainmenu>().music = music.audio;
        var panel = Make("Panel", null, 0, 0, -5, typeof(NGUIButtonControl));
        var optionsPanel = Make("OptionsPanel", null, 0, 0, -6);
        var buttons = menu.GetComponent<StartMenuButtonController>();
        buttons.startButton = Button("StartButton", panel, 0, 1);
        buttons.optionButton = Button("OptionButton", panel, 0, 0);
        buttons.gameCenterButton = Button("GameCenterButton", panel, 0, -1);
        buttons.optionsMenu = Make("OptionsMenu", null, 0, 0, 0, typeof(OptionsManager));
        buttons.panel = panel;
        buttons.optionsPanel = optionsPanel;
        buttons.buttonVibrationOn = Button("VibrationButton", optionsPanel, 0, 1);
        buttons.buttonCountdownOn = Button("CountdownButton", optionsPanel, 0, 0);
        Make("Label", buttons.buttonVibrationOn, 1, 0, 0, typeof(UILabel));
        Make("Label", buttons.buttonCountdownOn, 1, 0, 0, typeof(UILabel));
        buttons.buttonOK = Button("OKButton", optionsPanel, 0, -2);
        buttons.gloves = Make("GlovesSlider", optionsPanel, 0, -45, 0, typeof(Collider));
        // Switched off after its buttons exist; they still get Awake at load, but Find, click and
        // SendMessage pass them by until the panel is active.
        optionsPanel.SetActive(false);
    }

    static void BuildGame()
    {
        var camera = Make("MainCamera", null, 0, 0, -10, typeof(Camera), typeof(CameraShake));
        var ui = Make("UI", null, 0, 0, -2);
        Animated(Make("SavedPlane", ui, 0, 2, 0), "animUIDynamicScaleShort", 1);
        Animated(Make("GoalPlane", ui, 0, 2, 0), "animUIDynamicScale", 1);
        var countdown = Animated(Make("CountdownPlane", ui, 0, 0, 0, typeof(Renderer), typeof(CountdownMethods)), "animCountdown", 3);
        var pauseButton = Make("PauseButton", ui, 3, 4, -3, typeof(Collider), typeof(UIButton));
        var score = Make("Score", ui, -3, 4, 0, typeof(TextMesh), typeof(ScoreController));
        score.GetComponent<ScoreController>().gainedScoreText = Make("GainedScore", score, 0, -1, 0, typeof(TextMesh)).GetComponent<TextMesh>();
        Make("BestScore", ui, -3, 3.5f, 0, typeof(TextMesh), typeof(BestScoreController));

        // Prefab takes the crack and the ball out of the scene: they get no Start or Update,
        // cannot be found by name and serve only as originals for Instantiate.
        var crack = Engine.Prefab(Make("GlassCrack", null, 0, 0, 0, typeof(Renderer), typeof(GlassCrack)));
        var ball = Engine.Prefab(Make("Ball", null, 0, 0, 0, typeof(Rigidbody), typeof(Collider), typeof(AudioSource), typeof(Renderer), typeof(BallController)));
        var ballController = ball.GetComponent<BallController>();
        // Fields set on the prefab's BallController are carried into each clone, since the copy is
        // memberwise.
        ballController.swerveAmount = 4;
        ballController.glassCrack = new[] { crack };
        ballController.gloveSound = Asset<AudioClip>("gloveSound");
        ballController.ballSound = Asset<AudioClip>("ballSound");
        ballController.glassSound = Asset<AudioClip>("glassSound");

        var shooter = Animated(Make("Shooter", null, 0, 0, 30, typeof(Shot)), "angry", 1.5f);
        shooter.animation.AddClip("Kick", 1);
        var shot = shooter.GetComponent<Shot>();
        shot.ball = ball;
        shot.swerveRange = new Vector2(2, 5);
        shot.ballShadow = Make("BallShadow", null, 0, -10, 0, typeof(Renderer), typeof(FollowTarget)).GetComponent<FollowTarget>();
        shot.ballShadow.offset = new Vector3(0, -0.5f, 0);
        shot.instantiateTransform = Make("BallPosition", shooter, 0, 0, -1, typeof(Renderer)).transform;
        shot.animationTarget = shooter.animation;
        shot.futbolcu = Make("Futbolcu", shooter, 0, 0, 0, typeof(Renderer));
        var countdownMethods = countdown.GetComponent<CountdownMethods>();
        countdownMethods.countdownTextures = new[] { Asset<Texture2D>("texture3"), Asset<Texture2D>("texture2"), Asset<Texture2D>("texture1") };
        countdownMethods.shooterAnimation = shooter.animation;
        Asset<AudioClip>("beep");

        var gloves = Make("Gloves", null, 0, 0, 5, typeof(GloveControls));
        var gloveControls = gloves.GetComponent<GloveControls>();
        gloveControls.yLimit = -2;
        // Both gloves are named Glove, so only the left one, made first, can be reached by name.
        gloveControls.gloveLeft = Animated(Make("Glove", gloves, -0.6f, 0, 0, typeof(Collider), typeof(Renderer)), "animGloveWobble", 0.3f).transform;
        gloveControls.gloveRight = Animated(Make("Glove", gloves, 0.6f, 0, 0, typeof(Collider), typeof(Renderer)), "animGloveWobble", 0.3f).transform;
        gloveControls.glovesTarget = Make("GlovesTarget", null, 0, -5, 5).transform;
        // A box of size 8 by 4 by 0.2 around (0, 1, 0), so the goal spans x from -4 to 4 and y
        // from -1 to 3.
        Make("Goal", null, 0, 1, 0, typeof(Collider)).collider.size = new Vector3(8, 4, 0.2f);
        Make("Ground", null, 0, -2.5f, 15, typeof(Collider)).collider.size = new Vector3(20, 0.2f, 30);

        var gameOver = Make("GameOverObject", null, 0, 0, 0, typeof(GameOver)).GetComponent<GameOver>();
        gameOver.gameOverMenu = Make("GameOverMenu", null, 0, 0, -5);
        var pauseMenu = Make("PauseMenu", null, 0, 0, -5);
        var touchController = Make("UIController", null, 0, 0, 0, typeof(UITouchController), typeof(UITouchControls), typeof(TimeSpeedController)).GetComponent<UITouchController>();
        touchController.pauseMenu = pauseMenu;
        touchController.resume = Button("ResumeButton", pauseMenu, 0, 1);
        touchController.restartButton = Button("RestartButton", pauseMenu, 0, 0);
        touchController.homeButton = Button("MenuButton", pauseMenu, 0, -1);
        touchController.restart2 = Button("GameOverRestartButton", gameOver.gameOverMenu, -1.5f, 0);
        touchController.home2 = Button("GameOverMenuButton", gameOver.gameOverMenu, 1.5f, 0);
        touchController.pauseButton = pauseButton;
        var touchControls = touchController.gameObject.GetComponent<UITouchControls>();
        touchControls.rayCamera = camera.GetComponent<Camera>();
        touchControls.pauseMenu = pauseMenu;
        Make("GPGSController", null, 0, 0, 0, typeof(GPGSController));

        // The torches are prefabs for copying; the two markers below are what
        // FindGameObjectsWithTag("TorchPosition") returns while they are active.
        Make("Torches", null, 0, 0, 0, typeof(TorchManager)).GetComponent<TorchManager>().torches =
            new[] { Engine.Prefab(Make("Torch", null, 0, 0, 0, typeof(Renderer))), Engine.Prefab(Make("BlueTorch", null, 0, 0, 0, typeof(Renderer))) };
        Make("TorchMarkerLeft", null, -9, 3, 10).tag = "TorchPosition";
        Make("TorchMarkerRight", null, 9, 3, 10).tag = "TorchPosition";
        gameOver.gameOverMenu.SetActive(false);
        pauseMenu.SetActive(false);
    }
}
