/*
 * Exercises level objects: crystal, jumper, coin with its GameManager, goal, flyers, YinYang
 * platforms and their manager, the fading platform, the secret tilemap and the teleporters. Each
 * test places objects with Box and AddComponent and fills named fields with Set. It then starts
 * the player with PlayerScene, drives input through Host, and advances time with Seconds or Until.
 * Assertions read component fields, transforms and colours, and count clips in sfx.played. Those
 * counts grow over the whole test, so each expected count includes every earlier play of the same
 * clip.
 */
using MainGame;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using Xunit;

public class LevelTests : SceneTest
{
    /// <summary>
    /// Counts every entry in sfx.played equal to the clip, so a second touch of the same object
    /// shows as 2 rather than staying true.
    /// </summary>
    int Played(AudioClip clip) => sfx.played.FindAll(c => c == clip).Count;

    /// <summary>
    /// Returns the transform of a bare GameObject at (x, y), used as a waypoint or teleport target;
    /// the two-argument Vector3 constructor leaves z at 0.
    /// </summary>
    static Transform Point(float x, float y)
    {
        var point = new GameObject("Point");
        point.transform.position = new Vector3(x, y);
        return point.transform;
    }

    [Fact]
    public void CrystalGivesTheDashBackThenCoolsDown()
    {
        var crystal = Box("Crystal", 0, 3, 1, 1, true);
        var look = crystal.AddComponent<SpriteRenderer>();
        // A coolDown of 2 seconds keeps the crystal spent: a touch 0.6 s after the first must not
        // play its clip again.
        crystal.AddComponent<Crystal>().Set("coolDown", 2f);
        PlayerScene();
        Host.Press(A);
        Seconds(0.1f);
        // Dashing upward in the air spends the only dash, so dashCount is 0 before the crystal is
        // reached and any later 1 comes from the crystal.
        Host.Move(Stick, Vector2.up);
        Host.Press(B);
        Host.Move(Stick, Vector2.zero);
        Assert.Equal(0, player.dashCount);
        // The first touch plays the crystal clip once, refills dashCount to 1 and hides the sprite
        // by setting its colour to Color.clear.
        Until(() => Played(audio.crystal) == 1);
        Assert.Equal(1, player.dashCount);
        Assert.Equal(Color.clear, look.color);
        Host.Release(A);
        Until(() => player.isGround);
        Host.Press(A);
        Seconds(0.6f);
        Assert.Equal(1, Played(audio.crystal));
        // The colour goes back to white when the cooldown ends, and only after that can the next
        // jump bring the clip count to 2.
        Until(() => look.color.Equals(Color.white));
        Host.Release(A);
        Until(() => player.isGround);
        Host.Press(A);
        Until(() => Played(audio.crystal) == 2);
    }

    [Fact]
    public void JumperLaunchesWithItsForce()
    {
        // The expected velocity is exactly the force (0, 12) at the moment the trump clip plays.
        Box("Jumper", 3, 0.25f, 1, 0.5f, true).AddComponent<Jumper>().Set("force", new Vector2(0, 12));
        PlayerScene();
        // A ground dash first empties dashCount, so the later 1 shows that the jumper gave the
        // dash back.
        Host.Press(B);
        Assert.Equal(0, player.dashCount);
        Until(() => Played(audio.trump) == 1);
        Assert.Equal(new Vector2(0, 12), body.velocity);
        Assert.Equal(1, player.dashCount);
    }

    [Fact]
    public void CoinScoresAndGameManagerOutlivesTheScene()
    {
        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.scoreText = new GameObject("Score").AddComponent<TextMeshProUGUI>();
        var coin = Box("Coin", 3, 0.5f, 0.5f, 0.5f, true);
        coin.AddComponent<CoinScript>();
        PlayerScene();
        Host.Move(Stick, Vector2.right);
        Seconds(1);
        // One coin is worth 50, and the score text is the score as a string. The coin is
        // destroyed, and Unity's bool conversion of a destroyed object is false.
        Assert.Equal(50, manager.score);
        Assert.Equal("50", manager.scoreText.text);
        Assert.False(coin);

        // After "Play" loads, the player is gone. A second GameManager created after the load is
        // destroyed on the next frame, while the first survives and stays GameManager.Instance.
        SceneManager.LoadScene("Play");
        var second = new GameObject("GameManager").AddComponent<GameManager>();
        Host.Frame();
        Assert.False(player);
        Assert.False(second);
        Assert.True(manager);
        Assert.Same(manager, GameManager.Instance);
    }

    [Fact]
    public void GoalShowsTheVictoryAndPlaysTheDeath()
    {
        var text = new GameObject("Victory").AddComponent<TextMeshProUGUI>();
        // The victory text starts inactive and is switched on when the player walks into the goal,
        // which also starts the death animation.
        Box("Goal", 3, 0.5f, 1, 1, true).AddComponent<Goal_Script>().victoryTxt = text;
        PlayerScene();
        Assert.False(text.gameObject.activeSelf);
        Host.Move(Stick, Vector2.right);
        Until(() => text.gameObject.activeSelf);
        Assert.True(animation.isDying);
    }

    [Fact]
    public void FlyersMoveAsTheirCommentsSayAndKill()
    {
        // F1 sits on the player's path, so the player is already dying when PlayerScene returns;
        // by then F1 has moved from x 2.5 to 0.5.
        var f1 = Box("F1", 2.5f, 0.5f, 1, 1, true).AddComponent<Flyer1>().Set("moveSpeed", 2f);
        // F2 drifts left from x 20 to about 19, and heigt 2 scales the sine that gives its y.
        var f2 = Box("F2", 20, 3).AddComponent<Flyer2>().Set("moveSpeed", 1f).Set("heigt", 2f);
        // F3 runs its waypoints once and then stays on the last one (12, 2). F4 waits delay
        // seconds at an end before turning back. F5 keeps going back and forth between x 5 and 7.
        var f3 = Box("F3", 10, 0).AddComponent<Flyer3>().Set("moveSpeed", 6f).Set("waypoints", new[] { Point(10, 2), Point(12, 2) });
        var f4 = Box("F4", 0, 20).AddComponent<Flyer4>().Set("moveSpeed", 6f).Set("delay", 1f).Set("waypoints", new[] { Point(0, 20), Point(2, 20) });
        var f5 = Box("F5", 5, 20).AddComponent<Flyer5>().Set("moveSpeed", 6f).Set("waypoints", new[] { Point(5, 20), Point(7, 20) });
        PlayerScene();
        Assert.True(animation.isDying);
        Assert.Equal(0.5f, f1.transform.position.x, 1);
        Assert.Equal(19, f2.transform.position.x, 1);
        Assert.Equal(System.Math.Sin(359) * 2, f2.transform.position.y, 1);
        Assert.True(Vector3.Distance(f4.transform.position, new Vector3(2, 20)) < 0.01f);
        Seconds(1);
        Assert.True(Vector3.Distance(f3.transform.position, new Vector3(12, 2)) < 0.01f);
        Until(() => f4.transform.position.x < 1);
        Assert.True(Vector3.Distance(f3.transform.position, new Vector3(12, 2)) < 0.01f);
        Until(() => f5.transform.position.x > 6.9f);
        Until(() => f5.transform.position.x < 5.1f);
    }

    [Fact]
    public void FlyerWithColActiveOffDoesNotKill()
    {
        var flyer = Box("Flyer", 0, 1, 1, 1, true).AddComponent<Flyer1>();
        PlayerScene();
        Assert.True(animation.isDying);
        // Waits out the first death, so isDying is false again before the flyer with ColActive off
        // is swept across the player.
        Seconds(1);
        flyer.ColActive = false;
        flyer.transform.position = new Vector3(3, 0.5f);
        Seconds(0.1f);
        flyer.transform.position = new Vector3(0, 0.5f);
        Seconds(0.1f);
        Assert.False(animation.isDying);
    }

    [Fact]
    public void YinYangSwitchesOnHAndIsRemovedOnI()
    {
        Material baseMaterial = new Material(), white = new Material();
        var platform = new GameObject("Platform");
        var look = platform.AddComponent<SpriteRenderer>();
        look.material = baseMaterial;
        var yinYang = platform.AddComponent<YinYang>().Set("whiteMaterial", white);
        var flyer = Box("Flyer", 0, 5, 1, 1, true);
        flyer.AddComponent<SpriteRenderer>();
        var flyerScript = flyer.AddComponent<Flyer1>();
        flyer.AddComponent<YinYang>();
        Host.Frame();
        Assert.True(yinYang.Yin);
        Assert.Equal(Color.black, look.color);
        Assert.False(flyerScript.ColActive);
        Host.Press(KeyCode.H);
        Host.Frame();
        Assert.Equal(Color.white, look.color);
        Assert.Same(white, look.material);
        // H is pressed a second time in the same frame as I. After the removal, the platform still
        // ends white with its base material, the flyer's ColActive is back on, and a log line
        // names the object.
        Host.Press(KeyCode.H);
        Host.Press(KeyCode.I);
        Host.Frame();
        Assert.Same(baseMaterial, look.material);
        Assert.Equal(Color.white, look.color);
        Assert.True(flyerScript.ColActive);
        Assert.False(yinYang);
        Assert.Contains("No more Yin Yang on Platform !", Log);
    }

    [Fact]
    public void YinYangManagerSwitchesOnTimeStopsOnPAndRestartsOnO()
    {
        // With tictac 1, Yin flips once a second. P holds it through 2.5 s, and O resets it to not
        // Yin before the count starts again.
        new GameObject("Manager").AddComponent<YinYangManager>().Set("tictac", 1f);
        var platform = new GameObject("Platform");
        var look = platform.AddComponent<SpriteRenderer>();
        var yinYang = platform.AddComponent<YinYang>();
        Host.Frame();
        Assert.False(yinYang.Yin);
        Seconds(1);
        Assert.True(yinYang.Yin);
        Host.Press(KeyCode.P);
        Seconds(2.5f);
        Assert.True(yinYang.Yin);
        Host.Press(KeyCode.O);
        Host.Frame();
        Assert.False(yinYang.Yin);
        Seconds(1);
        Assert.True(yinYang.Yin);
        // Once RemoveYinYang has run, the platform stays white even when the manager would have
        // flipped it.
        yinYang.RemoveYinYang();
        Seconds(2.5f);
        Assert.Equal(Color.white, look.color);
    }

    [Fact]
    public void DisapearFadesUnderfootLetsThePlayerThroughAndComesBack()
    {
        var platform = Box("Platform", 0, 3, 3, 0.5f);
        platform.layer = GroundLayer;
        var look = platform.AddComponent<SpriteRenderer>();
        var box = platform.GetComponent<BoxCollider2D>();
        platform.AddComponent<Disapear>().Set("spriteRenderer", look).Set("alpha", 1f).Set("pied", 0.3f)
            .Set("respawnTime", 2f).Set("present", Color.white).Set("transparent", Color.clear).Set("boxCol", box);
        // The player starts standing on the platform at y 3.75, and its weight at once pulls the
        // alpha below 1.
        PlayerScene(0, 4, 0.5f);
        Assert.Equal(3.75f, player.transform.position.y, 2);
        Assert.True(look.color.a < 1);
        // The collider becomes a trigger once the fade ends, and the player drops through to the
        // ground below y 1.
        Until(() => box.isTrigger);
        Until(() => player.isGround && player.transform.position.y < 1);
        // After respawnTime 2 s, the collider is solid again and the colour is back to present
        // (white).
        Seconds(2);
        Assert.False(box.isTrigger);
        Assert.Equal(Color.white, look.color);
        player.transform.position = new Vector3(0, 4);
        // Standing on it again makes it a trigger within 1.1 s.
        Seconds(1.1f);
        Assert.True(box.isTrigger);
    }

    [Fact]
    public void SecretFadesTheTilemapAndPlaysTheReveal()
    {
        var tilemap = new GameObject("Tiles").AddComponent<Tilemap>();
        Box("Secret", 3, 0.5f, 1, 1, true).AddComponent<Secret>().Set("tilemap", tilemap).Set("alpha", 1f);
        PlayerScene();
        Host.Move(Stick, Vector2.right);
        Until(() => Played(audio.secret_Reveal) == 1);
        // 1.1 s after the reveal clip, the tilemap alpha, which started at 1, has been driven
        // below 0.
        Seconds(1.1f);
        Assert.True(tilemap.color.a < 0);
    }

    [Fact]
    public void PorteAndDoorTpMoveThePlayer()
    {
        var there = Point(10, 5);
        Box("Porte", 3, 0.5f, 1, 1, true).AddComponent<Porte>().Set("tp", Point(-5, 2));
        var door = new GameObject("Door").AddComponent<DoorTp>().Set("Tp_Aller", there).Set("Tp_Retour", Point(-8, 3));
        PlayerScene();
        Host.Move(Stick, Vector2.right);
        // Touching the Porte moves the player straight to its tp point, x -5.
        Until(() => player.transform.position.x < 0);
        Assert.Equal(-5, player.transform.position.x);
        // TP_Aller and TP_Retour are called directly, and each puts the player exactly on Tp_Aller
        // or Tp_Retour.
        door.TP_Aller();
        Assert.Equal(there.position, player.transform.position);
        door.TP_Retour();
        Assert.Equal(new Vector3(-8, 3), player.transform.position);
    }
}
