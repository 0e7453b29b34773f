/*
 * Drives the player controller through the virtual stick and buttons (A, B, Grab, SuperDash, R3,
 * Start, Select) and keyboard keys. The tests check velocity, ground and dash state, animator
 * states, sounds and the pause menu. Tap presses and releases a button, and Push flicks the stick
 * and centres it so each direction counts once, as the secret code needs. The asserted values are
 * the controller's expected numbers: run 8, jump 7, dash 15, super dash 30, and jump cut to 40%.
 */
using MainGame;
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    /// <summary>
    /// The unit diagonal down-right, 1/√2 on each axis, is the stick position that allows a super
    /// dash; (0.5, -0.8) is refused.
    /// </summary>
    static readonly Vector2 DownRight = new Vector2(0.70710678f, -0.70710678f);

    static void Tap(string control)
    {
        Host.Press(control);
        Host.Release(control);
    }

    static void Push(Vector2 direction)
    {
        Host.Move(Stick, direction);
        Host.Move(Stick, Vector2.zero);
    }

    int Played(AudioClip clip) => sfx.played.FindAll(c => c == clip).Count;

    [Fact]
    public void RunTurnsAndStopsOnTheGround()
    {
        PlayerScene();
        Assert.True(player.isGround);
        // The player starts grounded at y 0.5.
        Assert.Equal(0.5f, player.transform.position.y, 2);
        Host.Move(Stick, Vector2.right);
        Seconds(1);
        Assert.Equal(8, body.velocity.x, 0);
        Host.Move(Stick, Vector2.left);
        Seconds(1);
        // Turning flips localScale.x to -1 and isRight to false; releasing the stick brings x
        // velocity to 0 within 1 s.
        Assert.Equal(-8, body.velocity.x, 0);
        Assert.Equal(-1, player.transform.localScale.x);
        Assert.False(player.isRight);
        Host.Move(Stick, Vector2.zero);
        Seconds(1);
        Assert.Equal(0, body.velocity.x, 3);
    }

    [Fact]
    public void JumpCutsOnReleaseAndLands()
    {
        // Starting at y 0.65 gives the low landing, while the fall after a full jump gives
        // Landing_Animation_High.
        PlayerScene(0, 0.65f);
        Assert.Equal("Landing_Animation_Low", animation.animator.state);
        Host.Press(A);
        Assert.Equal(7, body.velocity.y);
        Assert.Equal("JumpStart_Animation", animation.animator.state);
        Assert.Equal(1, Played(audio.jump));
        Seconds(0.1f);
        float rising = body.velocity.y;
        Host.Release(A);
        // Releasing A while rising cuts y velocity to 40%; for example, 6 becomes 2.4.
        Assert.Equal(rising * 0.4f, body.velocity.y, 3);
        Seconds(1);
        Assert.True(player.isGround);
        Assert.Equal("Landing_Animation_High", animation.animator.state);
    }

    [Fact]
    public void JumpBufferReplaysOnlyARecentPress()
    {
        PlayerScene();
        Host.Press(A);
        Until(() => body.velocity.y < 0);
        Host.Release(A);
        // A tap just past the apex is too early to be buffered, so the count stays 1 after
        // landing.
        Tap(A);
        Until(() => player.isGround);
        Seconds(0.1f);
        Assert.Equal(1, Played(audio.jump));

        Host.Press(A);
        Until(() => body.velocity.y < 0 && player.transform.position.y < 0.8f);
        Host.Release(A);
        // A tap below y 0.8 while falling is replayed on landing: one jump for the press and one
        // for the buffered tap make 3, and the player is rising again.
        Tap(A);
        Assert.True(body.velocity.y < 0);
        Seconds(0.1f);
        Assert.Equal(3, Played(audio.jump));
        Assert.True(body.velocity.y > 0);
    }

    [Fact]
    public void CoyoteTimeJumpsJustOffTheLedgeOnce()
    {
        PlayerScene(18);
        // With 0.15 s of coyote time, a tap 0.05 s after leaving the ground still jumps. A second
        // tap 0.1 s later does not, because of both elapsed time and the jump already used.
        player.jumpCoyoteTime = 0.15f;
        Host.Move(Stick, Vector2.right);
        Until(() => !player.isGround);
        Seconds(0.05f);
        Tap(A);
        Assert.Equal(1, Played(audio.jump));
        Seconds(0.1f);
        Tap(A);
        Assert.Equal(1, Played(audio.jump));
    }

    [Fact]
    public void DashFollowsTheStickOnceInTheAirAndTheGroundGivesItBack()
    {
        PlayerScene();
        Host.Press(A);
        Seconds(0.1f);
        Host.Move(Stick, Vector2.up);
        Tap(B);
        // An upward air dash sets velocity to (0, 15), turns gravity off and spends the single
        // dash.
        Assert.Equal(new Vector2(0, 15), body.velocity);
        Assert.Equal(0, body.gravityScale);
        Assert.Equal(0, player.dashCount);
        Assert.Equal(1, Played(audio.dash));
        Assert.Equal("Dash_Animation", animation.animator.state);
        // The dash lasts animation.Frame(dashTime); 0.02 s before that it is still on, and right
        // after it is off with y velocity between -0.5 and 0.
        Seconds(animation.Frame(player.dashTime) - 0.02f);
        Assert.True(player.isDashing);
        Seconds(0.02f);
        Assert.False(player.isDashing);
        Assert.InRange(body.velocity.y, -0.5f, 0);
        // A second air dash plays no sound, and landing gives dashCount back within 2 s.
        Tap(B);
        Assert.Equal(1, Played(audio.dash));
        Host.Move(Stick, Vector2.zero);
        Seconds(2);
        Assert.Equal(1, player.dashCount);
    }

    [Fact]
    public void GroundDashGoesAlongTheFacingAndCoolsDown()
    {
        PlayerScene();
        Tap(B);
        // On the ground the dash follows the facing, (15, 0). dashCount returns to 1 within 0.2 s,
        // but another dash must wait coolDown.
        Assert.Equal(new Vector2(15, 0), body.velocity);
        Seconds(0.2f);
        Assert.Equal(1, player.dashCount);
        Tap(B);
        Assert.Equal(1, Played(audio.dash));
        Seconds(player.coolDown);
        Tap(B);
        Assert.Equal(2, Played(audio.dash));
    }

    [Fact]
    public void SuperDashOnTheGroundWithTheStickDownDiagonal()
    {
        PlayerScene();
        Host.Move(Stick, DownRight);
        Seconds(0.1f);
        Tap(B);
        // Holding the diagonal for 0.1 s and pressing B on the ground starts a super dash at (30,
        // 0).
        Assert.True(player.isSuperDashing);
        Assert.Equal(new Vector2(30, 0), body.velocity);
        Seconds(0.2f);
        Host.Press(SuperDash);
        // SuperDash during it adds a jump of 7 while keeping x at 30. By then two dash sounds and
        // one jump sound are expected.
        Assert.Equal(new Vector2(30, 7), body.velocity);
        Assert.Equal(2, Played(audio.dash));
        Assert.Equal(1, Played(audio.jump));
    }

    [Fact]
    public void SuperDashNeedsTheDiagonalAndTheGround()
    {
        PlayerScene();
        Host.Move(Stick, new Vector2(0.5f, -0.8f));
        Tap(SuperDash);
        Assert.False(player.isSuperDashing);
        Host.Move(Stick, DownRight);
        Host.Press(A);
        Seconds(0.1f);
        // Even with the right diagonal, a super dash pressed in the air is refused.
        Tap(SuperDash);
        Assert.False(player.isSuperDashing);
    }

    [Fact]
    public void GrabHoldsTheWallAndJumpKicksAway()
    {
        PlayerScene();
        Box("Wall", 1, 5, 1, 10).layer = WallLayer;
        Host.Press(A);
        Seconds(0.2f);
        // Holding Grab next to the wall fixes the position and shows Wall_Sprite; letting go makes
        // the player slide down.
        Host.Press(Grab);
        Seconds(0.1f);
        var held = player.transform.position;
        Seconds(0.5f);
        Assert.Equal(held, player.transform.position);
        Assert.Equal("Wall_Sprite", animation.animator.state);
        Host.Release(Grab);
        Seconds(0.1f);
        Assert.True(player.transform.position.y < held.y);
        Host.Press(Grab);
        Host.Frame();
        // Jumping while grabbing kicks away from the wall: the facing flips and x velocity turns
        // negative.
        Tap(A);
        Assert.False(player.isRight);
        Assert.Equal("WallJump_Animation", animation.animator.state);
        Seconds(0.1f);
        Assert.True(body.velocity.x < 0);
    }

    [Fact]
    public void CrouchStopsRunningAndPlaysItsAnimationOnce()
    {
        PlayerScene();
        Host.Move(Stick, Vector2.right);
        Seconds(1);
        Host.Move(Stick, Vector2.down);
        Seconds(0.1f);
        Assert.True(player.isCrouching);
        // Crouching after a run sets frictionAmount to 0.5. R3 then taunts, and the run has
        // stopped within 0.5 s.
        Assert.Equal(0.5f, player.frictionAmount);
        Assert.Equal("Crouch_Animation", animation.animator.state);
        Tap(R3);
        Seconds(0.5f);
        Assert.Equal(0, body.velocity.x);
        Assert.Equal("Taunt_Animation", animation.animator.state);
    }

    [Fact]
    public void SecretCodeStartsOverOnAWrongEntry()
    {
        PlayerScene();
        // Up and then down is a wrong second entry, so combinaisons is emptied.
        Push(Vector2.up);
        Push(Vector2.down);
        Assert.Empty(player.combinaisons);
        foreach (var step in new[] { Vector2.up, Vector2.up, Vector2.down, Vector2.down, Vector2.left, Vector2.right, Vector2.left, Vector2.right })
        {
            Push(step);
        }
        // The code up, up, down, down, left, right, left, right, B, A completes only on Start,
        // which logs "Secret !" and clears the list.
        Tap(B);
        Tap(A);
        Assert.DoesNotContain("Secret !", Log);
        Tap(Start);
        Assert.Contains("Secret !", Log);
        Assert.Empty(player.combinaisons);
    }

    [Fact]
    public void PauseFreezesTimeAndShowsTheMenu()
    {
        PlayerScene();
        Host.Move(Stick, Vector2.right);
        // Select shows the menu and sets timeScale to 0, so the player stays still while the stick
        // is held; a second Select undoes both.
        Tap(Select);
        Assert.Equal(1, pause.canvasGroup.alpha);
        Assert.Equal(0, Time.timeScale);
        var x = player.transform.position.x;
        Seconds(0.5f);
        Assert.Equal(x, player.transform.position.x);
        Tap(Select);
        Assert.Equal(0, pause.canvasGroup.alpha);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void KeyPSilencesTheControlsUntilPressedAgain()
    {
        PlayerScene();
        Host.Move(Stick, Vector2.right);
        Seconds(0.5f);
        // P mutes every control: the held stick stops moving the player, and A and R3 do nothing
        // until P is pressed again.
        Host.Press(KeyCode.P);
        Host.Frame();
        Tap(A);
        Tap(R3);
        Seconds(1);
        Assert.Equal(0, body.velocity.x, 3);
        Assert.Equal(0, Played(audio.jump));
        Assert.NotEqual("Taunt_Animation", animation.animator.state);
        Host.Move(Stick, Vector2.zero);
        Host.Press(KeyCode.P);
        Host.Frame();
        Tap(R3);
        Assert.Equal("Taunt_Animation", animation.animator.state);
    }

    [Fact]
    public void DeadlyTouchStopsThePlayerThenRespawns()
    {
        PlayerScene();
        Box("Flyer", 3, 0.5f, 1, 1, true).AddComponent<Flyer1>();
        Host.Move(Stick, Vector2.right);
        // Touching the flyer starts the death animation and holds the player in place.
        Until(() => animation.isDying);
        Assert.Equal("Death_Animation", animation.animator.state);
        var where = player.transform.position;
        Seconds(0.5f);
        Assert.Equal(where, player.transform.position);
        Host.Move(Stick, Vector2.zero);
        Seconds(0.5f);
        // After about a second of death, the player is back near x 0 and can run again.
        Assert.False(animation.isDying);
        Assert.Equal(0, player.transform.position.x, 1);
        Host.Move(Stick, Vector2.left);
        Seconds(0.5f);
        Assert.True(player.transform.position.x < -1);
    }

    [Fact]
    public void SpawnTriggerBecomesTheRespawnPoint()
    {
        PlayerScene();
        var checkpoint = Box("Checkpoint", 4, 1, 1, 2, true);
        checkpoint.tag = "Spawn";
        Host.Move(Stick, Vector2.right);
        Seconds(1.5f);
        Host.Move(Stick, Vector2.zero);
        // Walking through a trigger tagged Spawn makes it actualSpawnPoint, so a death triggered
        // directly respawns the player at about x 4.
        Assert.Equal(checkpoint.transform, player.GetComponent<PlayerSpawnManager>().actualSpawnPoint);
        animation.Death_Animation();
        Seconds(1.5f);
        Assert.Equal(4, player.transform.position.x, 1);
    }

    [Fact]
    public void YinYangPlayerDiesOnlyOnTheOtherColour()
    {
        PlayerScene();
        player.gameObject.AddComponent<YinYang>();
        // The player and Same share the default colour, and Other is set to yin.
        var same = Box("Same", 3, 0.5f);
        var other = Box("Other", 2, 2.5f);
        same.AddComponent<SpriteRenderer>();
        other.AddComponent<SpriteRenderer>();
        same.AddComponent<YinYang>();
        other.AddComponent<YinYang>().Set("yin", true);
        Host.Move(Stick, Vector2.right);
        Seconds(0.6f);
        Assert.False(animation.isDying);
        // Same stops the player at x 2 without killing; jumping into Other at y 2.5 kills.
        Assert.Equal(2, player.transform.position.x, 1);
        Host.Press(A);
        Seconds(0.3f);
        Assert.True(animation.isDying);
    }

    [Fact]
    public void PlayerWallScriptFreezesInTheAirAtAWall()
    {
        PlayerScene();
        var wallScript = player.gameObject.AddComponent<PlayerWallScript>();
        wallScript.boxSizeWall = new Vector2(0.9f, 0.8f);
        wallScript.castDistanceWall = new Vector3(0.1f, 0);
        Box("Wall", 1, 5, 1, 10).layer = WallLayer;
        Host.Frame();
        // On the ground, IsWall is false and constraints keep only FreezeRotation.
        Assert.False(wallScript.IsWall());
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation, body.constraints);
        Host.Press(A);
        Seconds(0.2f);
        // In the air beside the wall, IsWall is true, the body is frozen with FreezePosition and
        // Wall_Sprite plays.
        Assert.True(wallScript.IsWall());
        Assert.Equal(RigidbodyConstraints2D.FreezePosition, body.constraints);
        Assert.Equal("Wall_Sprite", animation.animator.state);
    }
}
