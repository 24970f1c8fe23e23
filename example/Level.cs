/*
 * Builds a small level in code on the simulated engine and plays it from text commands. Build
 * clears the engine and creates each object with its components. It writes private serialized
 * fields by reflection and keeps the ball, tilemap, cyan block and channel mixer in static fields.
 * Command turns one line into simulated input or a wait, steps that many frames, and returns
 * Status, a one-line report read from those fields, so Build must run first.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using static System.FormattableString;

// Does Unity's part: builds the level that the scene and its assets would hold, and plays it from commands.
public static class Level
{
    /// <summary>
    /// Build fills these for Status to read; they stay null until Build has run.
    /// </summary>
    public static GameObject ball, tilemap, cyanBlock;
    static ChannelMixer _mixer;

    /// <summary>
    /// A null parent leaves the object at the root.
    /// </summary>
    static GameObject Make(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        go.transform.parent = parent?.transform;
        return go;
    }

    static GameObject Box(GameObject go, float width, float height)
    {
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return go;
    }

    // Sets a serialized field, as Unity's loader does.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    public static void Build()
    {
        // Clears any previous level, so Build can run again.
        Engine.Reset();
        Make("Main Camera", 0, 0).AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        // The ground's top is at -1 + 0.5 = -0.5, which is where the 0.5-radius ball at y = 0
        // ends, so the ball starts touching the ground but not overlapping it.
        Box(Make("Ground", 0, -1), 30, 1);

        ball = Make("Ball", 0, 0, tag: "Player");
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CircleCollider2D>().radius = 0.5f;
        ball.AddComponent<LineRenderer>().enabled = false;
        var player = ball.AddComponent<Player>();
        Make("ENV", 0, 0, ball);
        var looks = new List<ColorPlayer>();
        foreach (var type in Enum.GetValues<ColorType>())
        {
            var child = Make(type.ToString(), 0, 0, ball);
            var sleep = Make("Sleep", 0, 0, child);
            sleep.SetActive(false);
            child.SetActive(false);
            // Playing AFK on this child's Animator calls OnStateEnter on a VFX_Sleep_SetActive
            // that holds this child's Sleep object.
            child.AddComponent<Animator>().behaviours["AFK"] = new StateMachineBehaviour[] { new VFX_Sleep_SetActive { VFXSleep = sleep } };
            // Blue gets weight 2 and Magenta gets gravity 0.5, every other colour has 1 for both,
            // and all share hitbox 0.5.
            looks.Add(new ColorPlayer
            {
                type = type, child = child, hitbox = 0.5f,
                weight = type == ColorType.Blue ? 2 : 1, gravity = type == ColorType.Magenta ? 0.5f : 1
            });
        }
        // Set reaches only non-public instance fields, so these names must match Player's fields
        // exactly.
        Set(player, "_colorsPlayer", looks);
        Set(player, "_velocityMagenta", -1f);

        // The wall spans x 3.75 to 4.25 and y -0.5 to 2.5, so it stands on the ground's top.
        Box(Make("RedWall", 4, 1, tag: "RedWall"), 0.5f, 3).AddComponent<RedWall>();
        cyanBlock = Box(Make("CyanBlock", -4, 2, tag: "CyanWall"), 1, 1);
        // The physics step skips static bodies, so the block stays put until its body type
        // changes, which Status prints.
        cyanBlock.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        cyanBlock.AddComponent<CyanWall>();
        // A trigger collider, so the ball moves into it and receives OnTriggerEnter2D instead of
        // stopping.
        Box(Make("EndPoint", 8, 0), 1, 1).AddComponent<EndPoint>().GetComponent<BoxCollider2D>().isTrigger = true;
        tilemap = Make("Tilemap", 0, -0.584f);
        Set(tilemap.AddComponent<TileMapFollower>(), "_player", ball);

        var managers = Make("Managers", 0, 0);
        var rgb = managers.AddComponent<RGBManager>();
        var tv = Make("TV", 0, 3.5f);
        // Buttons sit at x -1.5, 0 and 1.5 under the TV, and each ButtonScript's onEnter event
        // calls the matching RGBManager method.
        foreach (var (color, x, button) in new (string, float, Action)[] { ("Red", -1.5f, rgb.ButtonRed), ("Green", 0, rgb.ButtonGreen), ("Blue", 1.5f, rgb.ButtonBlu) })
        {
            var b = Box(Make(color, x, 3.5f, tv, "Button"), 1, 1);
            b.AddComponent<SpriteRenderer>();
            b.AddComponent<ButtonScript>().onEnter = new UnityEvent();
            b.GetComponent<ButtonScript>().onEnter.AddListener(button);
            var light = Make(color + "Light", x, 3.5f, tv);
            light.SetActive(false);
            Set(rgb, color.ToLower() + "Button", light);
        }
        // Hiding the TV also deactivates the buttons and lights beneath it. It prints nothing yet,
        // because the engine prints only after its first Step.
        tv.SetActive(false);
        var endScreen = Make("EndScreen", 0, 0);
        endScreen.SetActive(false);

        var game = managers.AddComponent<GameManager>();
        game.player = player;
        (game.minDragThreshold, game.maxDragThreshold) = (new Vector2(0.5f, 0.5f), new Vector2(3, 3));
        (game.minForce, game.maxForce) = (2, 10);
        Set(game, "_tv", tv.AddComponent<TVEffect>());
        Set(game, "_endScreen", endScreen);
        managers.AddComponent<InputController>();
        // 3 seconds is 150 frames at the 0.02-second frame time.
        Set(managers.AddComponent<AnimatorManager>(), "_afkTime", 3f);
        var audio = managers.AddComponent<AudioManager>();
        Set(audio, "_audioSource", managers.AddComponent<AudioSource>());
        foreach (var clip in new[] { "Throw", "Flying", "Landing", "Red", "Green", "Blue" })
            Set(audio, "_" + clip.ToLower() + "Clip", new AudioClip { name = clip });
        var cursor = managers.AddComponent<CursorManager>();
        Set(cursor, "_normalCursor", new Texture2D { name = "Normal" });
        Set(cursor, "_grabCursor", new Texture2D { name = "Grab" });
        _mixer = new ChannelMixer();
        Make("Global Volume", 0, 0).AddComponent<Volume>().profile = new VolumeProfile { components = { _mixer } };
    }

    // Runs one typed command and its frames, and returns the status line.
    public static string Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        // Unknown commands and bad numbers throw FormatException, and missing arguments throw
        // IndexOutOfRangeException; Program answers both with the usage line.
        switch (words.Length > 0 ? words[0] : "")
        {
            case "mouse": Devices.MoveMouse(new Vector2(float.Parse(words[1]), float.Parse(words[2]))); break;
            case "down": Devices.Press("<Mouse>/leftButton"); break;
            case "up": Devices.Release("<Mouse>/leftButton"); break;
            case "key":
                Devices.Press("<Keyboard>/" + words[1]);
                Devices.Release("<Keyboard>/" + words[1]);
                break;
            // Seconds become frames, so wait 1 gives 1 / 0.02 = 50 frames, while wait 0 steps none
            // and only reports.
            case "wait": frames = (int)MathF.Round(float.Parse(words[1]) / Engine.FrameTime); break;
            default: throw new FormatException();
        }
        for (int i = 0; i < frames; i++) Engine.Step();
        return Status();
    }

    public static string Status()
    {
        var lr = ball.GetComponent<LineRenderer>();
        string aim = lr.enabled ? $"{(Vector2)lr.GetPosition(0)}->{(Vector2)lr.GetPosition(1)} {lr.startColor}" : "off";
        string rgb = (_mixer.redOutRedIn.overrideState ? "R" : "-") + (_mixer.greenOutGreenIn.overrideState ? "G" : "-") + (_mixer.blueOutBlueIn.overrideState ? "B" : "-");
        var cyan = cyanBlock.GetComponent<Rigidbody2D>();
        return Invariant($"t={Time.time:F2} ball={(Vector2)ball.transform.position} v={ball.GetComponent<Rigidbody2D>().linearVelocity} power={ball.GetComponent<Player>().currentPower} aim={aim} mixer={rgb} timeScale={Time.timeScale:F2} tilemap.x={tilemap.transform.position.x:F2} cyan={(Vector2)cyanBlock.transform.position} {cyan.bodyType}");
    }
}
