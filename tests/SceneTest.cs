/*
 * Sets up game scenes for tests and keeps what the scripts print. Each test instance resets the
 * shared Host and sends Console output into its own writer, which Log reads back. Box builds
 * collider objects, Seconds and Until advance frames through Host, and PlayerScene builds the
 * ground, camera, pause screen, sounds and a configured player, then runs frames so the player can
 * land.
 */
using System;
using System.IO;
using MainGame;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the scenes the jobs run in on the Unity stand-in, with Inspector-like values, and keeps
/// what the scripts log.
/// </summary>
public abstract class SceneTest
{
    /// <summary>
    /// Layer indices; the masks below shift them, so GroundLayer 8 gives the mask 1 &lt;&lt; 8 =
    /// 256.
    /// </summary>
    public const int GroundLayer = 8, WallLayer = 9;
    public const string Stick = "<Gamepad>/leftStick", A = "<Gamepad>/buttonEast", B = "<Gamepad>/buttonSouth",
        SuperDash = "<Gamepad>/buttonNorth", Grab = "<Gamepad>/rightTrigger", Start = "<Gamepad>/start",
        R3 = "<Gamepad>/rightStickPress", Select = "<Gamepad>/select";
    protected readonly StringWriter log = new StringWriter();
    protected PlayerControlScript player;
    protected PlayerAnimationManager animation;
    protected Rigidbody2D body;
    protected AudioManager audio;
    protected AudioSource sfx;
    protected PauseManager pause;

    protected SceneTest()
    {
        Host.Reset();
        // Everything the scripts print from here on lands in log, so Log holds only this test's
        // output.
        Console.SetOut(log);
    }

    protected string Log => log.ToString();

    protected static GameObject Box(string name, float x, float y, float width = 1, float height = 1, bool trigger = false)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y);
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return go;
    }

    protected static float Seconds(float seconds)
    {
        // Assumes 60 frames per second and rounds up so no partial frame is lost, for example 0.25
        // s gives 15 frames and 1.01 s gives 61.
        Host.Frame((int)Math.Ceiling(seconds * 60));
        return seconds;
    }

    /// <summary>
    /// Runs frames until the condition holds, five seconds at most.
    /// </summary>
    protected static void Until(Func<bool> condition)
    {
        // At 60 frames per second, 300 frames is the five-second limit; the condition is checked
        // before each frame, so a condition that already holds runs no frames.
        for (int frame = 0; frame < 300 && !condition(); frame++)
        {
            Host.Frame();
        }
        // Checks once more after the loop, so a condition still false after 300 frames fails the
        // test.
        Assert.True(condition());
    }

    protected void Sounds()
    {
        var go = new GameObject("AudioManager");
        sfx = go.AddComponent<AudioSource>();
        audio = go.AddComponent<AudioManager>().Set("sfxSource", sfx);
        audio.musicSource_Interlude = go.AddComponent<AudioSource>();
        audio.crystal = new AudioClip { name = "crystal" };
        audio.trump = new AudioClip { name = "trump" };
        audio.dash = new AudioClip { name = "dash" };
        audio.jump = new AudioClip { name = "jump" };
        audio.secret_Reveal = new AudioClip { name = "secret" };
    }

    /// <summary>
    /// The player scene of the jobs: the player over a long ground, its pause screen, the main
    /// camera and the sounds; the player lands before the test goes on.
    /// </summary>
    protected void PlayerScene(float x = 0, float y = 1.5f, float settle = 1)
    {
        Sounds();
        // The ground is 40 wide and 1 tall, centred at y -0.5, so its top is at y 0.
        Box("Ground", 0, -0.5f, 40).layer = GroundLayer;
        new GameObject("Main Camera").AddComponent<Animator>();
        var pauseScreen = new GameObject("PauseScreen");
        pause = pauseScreen.AddComponent<PauseManager>().Set("CanvasPause", pauseScreen);
        pause.canvasGroup = pauseScreen.AddComponent<CanvasGroup>();
        var spawn = new GameObject("SpawnPoint");
        spawn.transform.position = new Vector3(x, y);

        // With the default y 1.5 and height 1, the player's bottom starts at y 1, one unit above
        // the ground top.
        var go = Box("Player", x, y);
        go.tag = "Player";
        body = go.AddComponent<Rigidbody2D>();
        player = go.AddComponent<PlayerControlScript>();
        animation = go.AddComponent<PlayerAnimationManager>();
        go.AddComponent<PlayerSpawnManager>().spawnPoint = spawn.transform;
        var sprite = new GameObject("PlayerSprite");
        sprite.transform.parent = go.transform;
        sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<Animator>();

        player.speed = 8;
        player.acceleration = player.decceleration = 7;
        player.velocityPower = 0.9f;
        player.frictionAmount = 0.2f;
        player.fallThreshold = -0.1f;
        // Only the ground's layer is in this mask; the wall mask below matches layer 9, which
        // nothing in this scene uses.
        player.groundLayerMask = 1 << GroundLayer;
        player.boxSizeGround = new Vector2(0.9f, 0.1f);
        player.castDistanceGround = 0.5f;
        player.jumpForce = 7;
        player.jumpBufferTime = 0.1f;
        player.jumpCutMultiplier = 0.4f;
        player.gravityMultiplier = 1.5f;
        player.wallJumpForce = new Vector2(5, 7);
        player.wallLayerMask = 1 << WallLayer;
        player.castDistanceWall = new Vector3(0.1f, 0);
        player.boxSizeWall = new Vector2(0.9f, 0.8f);
        player.Set("frame", 10);
        player.dashTime = 10;
        player.dashForce = 15;
        player.coolDown = 0.3f;
        player.superDashMultiplier = 2;
        // Runs the settle time, one second by default, so the player can fall onto the ground
        // before the test goes on.
        Seconds(settle);
    }
}
