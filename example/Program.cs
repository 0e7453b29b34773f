// The host's part of a start: builds one short play scene on the Unity stand-in, as a scene file
// would, runs frames while it feeds the pad, and prints what the project's scripts did.
using System;
using System.Linq;
using MainGame;
using TMPro;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Layer 8 is given to the ground alone, and groundLayerMask below is built from the same
    /// number: 1 &lt;&lt; 8 = 256, a mask with only that layer's bit set.
    /// </summary>
    const int GroundLayer = 8;
    /// <summary>
    /// These paths match the bindings in PlayerControls. The stick drives Move, buttonEast drives
    /// Jump, and buttonSouth drives the action named B, which is what DashButton presses.
    /// </summary>
    const string Stick = "<Gamepad>/leftStick", JumpButton = "<Gamepad>/buttonEast", DashButton = "<Gamepad>/buttonSouth";

    /// <summary>
    /// Makes an object at (x, y) with a box collider of the given size. Trigger boxes serve below
    /// for the coin, the crystal and the goal, and solid ones for the ground and the player.
    /// </summary>
    static GameObject Box(string name, float x, float y, float width = 1, float height = 1, bool trigger = false)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y);
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return go;
    }

    static void Main()
    {
        // A width of 40 centred on x 15 gives ground from x -5 to 35 with its top at y 0. The coin
        // at 4, the crystal at 11 and the goal at 20 all lie above it.
        Box("Ground", 15, -0.5f, 40).layer = GroundLayer;
        new GameObject("Main Camera").AddComponent<Animator>();

        var sounds = new GameObject("AudioManager");
        var sfx = sounds.AddComponent<AudioSource>();
        // sfxSource is a private [SerializeField] field, so it is filled through Set, which
        // returns the script so the clips can then be assigned on it.
        var audio = sounds.AddComponent<AudioManager>().Set("sfxSource", sfx);
        audio.crystal = new AudioClip { name = "crystal" };
        audio.jump = new AudioClip { name = "jump" };
        audio.dash = new AudioClip { name = "dash" };

        var gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        gameManager.scoreText = new GameObject("Score").AddComponent<TextMeshProUGUI>();
        var pauseScreen = new GameObject("PauseScreen");
        // Set returns the PauseManager, so the same statement can go on to give it the CanvasGroup
        // of the pause screen.
        pauseScreen.AddComponent<PauseManager>().Set("CanvasPause", pauseScreen).canvasGroup = pauseScreen.AddComponent<CanvasGroup>();

        var spawn = new GameObject("SpawnPoint");
        spawn.transform.position = new Vector3(0, 1.5f);
        Box("Coin", 4, 0.5f, 0.5f, 0.5f, true).AddComponent<CoinScript>();
        var crystal = Box("Crystal", 11, 1.8f, 1, 1, true);
        crystal.AddComponent<SpriteRenderer>();
        // Set fills coolDown as the Inspector would, whether the field is public or
        // [SerializeField]. It throws ArgumentException if Crystal shows no such field.
        crystal.AddComponent<Crystal>().Set("coolDown", 2f);
        var victory = new GameObject("Victory").AddComponent<TextMeshProUGUI>();
        victory.text = "Victoire !";
        Box("Goal", 20, 0.5f, 1, 1, true).AddComponent<Goal_Script>().victoryTxt = victory;

        var player = Box("Player", 0, 1.5f);
        player.tag = "Player";
        var body = player.AddComponent<Rigidbody2D>();
        var control = player.AddComponent<PlayerControlScript>();
        player.AddComponent<PlayerAnimationManager>();
        player.AddComponent<PlayerSpawnManager>().spawnPoint = spawn.transform;
        var sprite = new GameObject("PlayerSprite");
        // PlayerAnimationManager.Awake finds its animator with GetComponentInChildren. The player
        // itself has no Animator, so the one on this child sprite is the one it plays.
        sprite.transform.parent = player.transform;
        sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<Animator>();
        control.speed = 8;
        control.acceleration = control.decceleration = 7;
        control.velocityPower = 0.9f;
        control.frictionAmount = 0.2f;
        control.fallThreshold = -0.1f;
        control.groundLayerMask = 1 << GroundLayer;
        control.boxSizeGround = new Vector2(0.9f, 0.1f);
        control.castDistanceGround = 0.5f;
        control.jumpForce = 7;
        control.jumpBufferTime = 0.1f;
        control.jumpCutMultiplier = 0.4f;
        control.gravityMultiplier = 1.5f;
        control.boxSizeWall = new Vector2(0.9f, 0.8f);
        control.castDistanceWall = new Vector3(0.1f, 0);
        control.dashTime = 10;
        control.dashForce = 15;
        control.coolDown = 0.3f;

        // Time.time is the host clock, and each frame adds 1/60 s, so the five reports fall at
        // 1.00, 2.00, 2.17, 2.50 and 3.50 s. The sounds part lists the names of the clips the
        // effects source has recorded as played.
        void Report(string what)
        {
            Console.WriteLine($"[{Time.time:F2} s] {what}: position {player.transform.position}, score {gameManager.score}, dashes {control.dashCount}, "
                + $"sounds [{string.Join(", ", sfx.played.Select(c => c.name))}], victory text {(victory.gameObject.activeSelf ? $"shown \"{victory.text}\"" : "hidden")}");
        }

        // Sixty frames make one second at timeScale 1. The first of them sends Awake, OnEnable and
        // Start, and with fixedDeltaTime 0.02 the second brings about 50 physics steps in all.
        Host.Frame(60);
        Report("landed");
        // The stick is never moved back, so Move stays actuated at (1, 0) for the rest of the run.
        // Its callbacks fire at this call, not on each frame.
        Host.Move(Stick, Vector2.right);
        Host.Frame(60);
        Report("ran right over the coin");
        // Jump stays held through the dash and 20 more frames, 30 frames or half a second in all.
        Host.Press(JumpButton);
        Host.Frame(10);
        // Press and release come with no frame between them. The B action's started, performed and
        // canceled callbacks all run here, before the next frame's Update.
        Host.Press(DashButton);
        Host.Release(DashButton);
        Report("jumped, then dashed");
        Host.Frame(20);
        // The release cancels Jump at once, so the report that follows shows the state before any
        // frame has seen it.
        Host.Release(JumpButton);
        Report("through the crystal");
        Host.Frame(60);
        Report("ran on to the goal");
    }
}
