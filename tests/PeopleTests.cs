/*
 * Covers the Cinemachine room cameras, camera follow, aiming, the villager's dialogue and quest,
 * the inventory and the NavMesh spirits. Most tests move a Walker, a Player-tagged body without
 * gravity, by setting its velocity or position rather than by input. The tests then wait with
 * Seconds or Until on texts, transforms, camera state and active flags.
 */
using System.Linq;
using Cinemachine;
using MainGame;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Workshop;
using Xunit;

public class PeopleTests : SceneTest
{
    /// <summary>
    /// A body tagged Player, floating where it is put.
    /// </summary>
    static GameObject Walker(float x, float y)
    {
        var walker = Box("Player", x, y);
        walker.tag = "Player";
        // The Rigidbody2D is what lets the walker's collider raise 2D trigger events, and zero
        // gravity keeps it at its y while its velocity is set.
        walker.AddComponent<Rigidbody2D>().gravityScale = 0;
        return walker;
    }

    /// <summary>
    /// Makes a virtual camera with the given priority and returns its confiner, whose
    /// m_BoundingVolume the rooms are expected to fill.
    /// </summary>
    static CinemachineConfiner Camera(string name, int priority)
    {
        var camera = new GameObject(name);
        camera.AddComponent<CinemachineVirtualCamera>().Priority = priority;
        return camera.AddComponent<CinemachineConfiner>();
    }

    /// <summary>
    /// A trigger room at x with a ROOMManager and a child holding a 3D BoxCollider; that collider
    /// is the volume a camera gets confined to.
    /// </summary>
    static BoxCollider Room(float x)
    {
        var room = Box("Room", x, 0, 3, 3, true);
        room.AddComponent<ROOMManager>();
        var volume = new GameObject("Volume");
        volume.transform.parent = room.transform;
        return volume.AddComponent<BoxCollider>();
    }

    [Fact]
    public void RoomsConfineTheWaitingCameraAndMakeItLive()
    {
        // CM 1, with priority 20, starts live, and CM 2 is the one waiting to switch in.
        var brain = new GameObject("Main Camera").AddComponent<CinemachineBrain>();
        CinemachineConfiner first = Camera("CM 1", 20), second = Camera("CM 2", 10);
        var manager = new GameObject("GameManager") { tag = "GameManager" }.AddComponent<CameraManager>();
        manager.brain = brain;
        manager.virtualCameraToSwitch = second.gameObject;
        manager.Set("virtualCameras", new[] { first, second }.Select(c => c.GetComponent<CinemachineVirtualCamera>()).ToArray());
        BoxCollider room1 = Room(3), room2 = Room(7);
        var walker = Walker(0, 0);
        Host.Frame();
        walker.GetComponent<Rigidbody2D>().velocity = new Vector2(5, 0);
        // Entering the room at x 3 confines the waiting CM 2 to that room and makes it live. The
        // room at x 7 then does the same for CM 1, so the two cameras alternate.
        Until(() => brain.ActiveVirtualCamera.VirtualCameraGameObject == second.gameObject);
        Assert.Same(room1, second.m_BoundingVolume);
        Until(() => brain.ActiveVirtualCamera.VirtualCameraGameObject == first.gameObject);
        Assert.Same(room2, first.m_BoundingVolume);
    }

    [Fact]
    public void CameraFollowSmoothDampsToThePlayerKeepingItsDepth()
    {
        var target = new GameObject("Player").transform;
        var follow = new GameObject("Camera").AddComponent<CameraFollow>();
        follow.transform.position = new Vector3(0, 0, -10);
        follow.player = target;
        follow.offSet = new Vector3(0, 1);
        follow.followTime = 0.3f;
        target.position = new Vector3(4, 2, 5);
        // With followTime 0.3, 0.1 s covers only part of the way to x 4.
        Seconds(0.1f);
        Assert.InRange(follow.transform.position.x, 0.1f, 3);
        Seconds(3);
        // After 3 s the camera sits at the target plus offSet, (4, 3), and keeps its own z of -10
        // instead of the target's 5.
        Assert.True(Vector3.Distance(new Vector3(4, 3, -10), follow.transform.position) < 0.01f);
    }

    [Fact]
    public void PointAtAimTargetFacesItUnlessTooNear()
    {
        var aim = new GameObject("Aim").transform;
        var pointer = new GameObject("Pointer").AddComponent<PointAtAimTarget>();
        pointer.AimTarget = aim;
        // Aiming from the origin at (3, 4), forward becomes the unit direction (0.6, 0.8).
        aim.position = new Vector3(3, 4);
        Host.Frame();
        Assert.True(Vector3.Distance(new Vector3(0.6f, 0.8f), pointer.transform.rotation * Vector3.forward) < 1e-4f);
        // At (0.05, 0) the target is too near, so the rotation stays at the previous (0.6, 0.8).
        aim.position = new Vector3(0.05f, 0);
        Host.Frame();
        Assert.True(Vector3.Distance(new Vector3(0.6f, 0.8f), pointer.transform.rotation * Vector3.forward) < 1e-4f);
    }

    /// <summary>
    /// Builds a villager that types a character every 0.02 s and waits readingTime 0.2 between
    /// lines, with the two items Rond and Carre to ask for.
    /// </summary>
    Pnj Villager()
    {
        var pnj = new GameObject("Pnj").AddComponent<Pnj>();
        pnj.dialogueText = new GameObject("Text").AddComponent<TextMeshPro>();
        pnj.textUI = new GameObject("Prompt");
        pnj.allItems = new[] { new GameObject("Rond"), new GameObject("Carre") };
        pnj.speedText = 0.02f;
        pnj.readingTime = 0.2f;
        return pnj;
    }

    [Fact]
    public void VillagerTypesItsLinesInTheZoneAndOpensTheQuest()
    {
        var pnj = Villager();
        var zone = Box("Zone", 3, 0, 2, 2, true).AddComponent<Trigger>();
        zone.pnj = pnj;
        pnj.trigger = zone;
        var walker = Walker(3, 0);
        Seconds(0.1f);
        // Standing in the zone shows the prompt before any key is pressed.
        Assert.True(pnj.textUI.activeSelf);
        Host.Press(KeyCode.Space);
        // Space starts typing: "h" on the first frame and "he" 0.02 s later.
        Host.Frame();
        float start = Time.time;
        Assert.Equal("h", pnj.dialogueText.text);
        Seconds(0.02f);
        Assert.Equal("he", pnj.dialogueText.text);
        Until(() => pnj.dialogueText.text == "comment va");
        // Space while the line is still being shown is refused with a log line, and the dialogue
        // later ends on "..." with isSpeaking false.
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.Contains("peut pas frere", Log);
        Until(() => pnj.dialogueText.text == "...");
        Assert.False(pnj.isSpeaking);
        // The wait is measured from the start of typing, so the quest must open between 12.9 s and
        // 13.1 s after it.
        Seconds(12.9f - (Time.time - start));
        Assert.False(pnj.inQuest);
        Seconds(0.2f);
        Assert.True(pnj.inQuest);
        // Moving out of the zone hides the prompt and clears isIn.
        walker.transform.position = new Vector3(10, 0);
        Seconds(0.1f);
        Assert.False(pnj.textUI.activeSelf);
        Assert.False(zone.isIn);
    }

    [Fact]
    public void QuestTakesTheWantedItemAndRefusesAnother()
    {
        var pnj = Villager();
        Box("Basket", 3, 0, 2, 2, true).AddComponent<CollectItem>().pnj = pnj;
        // One frame lets the villager pick randomItems. A walker named after an item is what the
        // basket checks, so the other name is refused first with its line.
        Host.Frame();
        pnj.inQuest = true;
        string wanted = pnj.allItems[pnj.randomItems].name, other = wanted == "Rond" ? "Carre" : "Rond";
        Walker(3, 0).name = other;
        Until(() => pnj.dialogueText.text == "pas bon frère !");
        Until(() => pnj.dialogueText.text == "...");
        Walker(3, 0).name = wanted;
        // The wanted name is accepted: dialogues[3] names the item, and the quest ends after
        // "j'investie".
        Until(() => pnj.dialogueText.text == "oh nice !");
        Assert.Equal("donne moi ce cercle " + pnj.allItems[pnj.randomItems].name, pnj.dialogues[3]);
        Until(() => pnj.dialogueText.text == "j'investie");
        Assert.True(pnj.inQuest);
        Until(() => !pnj.inQuest);
    }

    [Fact]
    public void InventoryPicksUpDropsTheChoiceAndMovesTheCursor()
    {
        var curseur = new GameObject("Curseur").AddComponent<RectTransform>();
        var slots = new[] { new GameObject("Slot 0"), new GameObject("Slot 1") };
        foreach (var slot in slots)
        {
            slot.AddComponent<RawImage>();
        }
        var walker = Walker(0, 0);
        walker.AddComponent<Inventory>().Set("imageItemUI", slots);
        var items = new[] { Box("Gem", 2, 0, 0.5f, 0.5f, true), Box("Key", 4, 0, 0.5f, 0.5f, true) };
        var icons = new[] { new Sprite(), new Sprite() };
        items[0].AddComponent<Item>().Set("icone", icons[0]);
        items[1].AddComponent<Item>().Set("icone", icons[1]);
        Host.Frame();
        // On the first frame the cursor sits at x -150, the first slot.
        Assert.Equal(-150, curseur.anchoredPosition.x);
        walker.GetComponent<Rigidbody2D>().velocity = new Vector2(5, 0);
        // Walking right picks up Gem and then Key. Both are deactivated, and their icons fill the
        // slots in pickup order.
        Seconds(1);
        walker.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Assert.False(items[0].activeSelf || items[1].activeSelf);
        Assert.Same(icons[1].texture, slots[1].GetComponent<RawImage>().texture);

        Host.Press(KeyCode.R);
        Host.Frame();
        Host.Press(KeyCode.R);
        Host.Frame();
        // After two R presses, E drops the Key 1.35 units to the walker's right and empties slot
        // 1; a second E drops the Gem.
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.True(items[1].activeSelf);
        Assert.Equal(walker.transform.position + new Vector3(1.35f, 0), items[1].transform.position);
        Assert.Same(icons[0].texture, slots[0].GetComponent<RawImage>().texture);
        Assert.Null(slots[1].GetComponent<RawImage>().texture);
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.True(items[0].activeSelf);

        // Scrolling up moves the cursor 100 to x -50. Two downward scrolls from there end at -150,
        // not -250.
        Host.Scroll(1);
        Host.Frame();
        Assert.Equal(-50, curseur.anchoredPosition.x);
        Host.Scroll(-1);
        Host.Frame();
        Host.Scroll(-1);
        Host.Frame(2);
        Assert.Equal(-150, curseur.anchoredPosition.x);
    }

    [Fact]
    public void SpiritsChaseOneAtATimeAndGoOnTheirColour()
    {
        var player = Walker(0, 0);
        var prefab = Box("Spirit", 0, 0, 1, 1, true);
        prefab.AddComponent<NavMeshAgent>();
        prefab.AddComponent<TargetNavMesh>().goal = prefab;
        var manager = new GameObject("NPCManager").AddComponent<NPCManager>().Set("spirits", Host.Prefab(prefab));
        // Clones are expected at the manager's position (10, 0) and named "NPC n° 0" to 9, in
        // queue order.
        manager.transform.position = new Vector3(10, 0);
        Host.Frame(2);
        var spirits = manager.npc.ToArray();
        Assert.Equal(Enumerable.Range(0, 10).Select(i => "NPC n° " + i), spirits.Select(s => s.name));
        var front = spirits[0].GetComponent<TargetNavMesh>();
        var keys = new[] { KeyCode.Y, KeyCode.U, KeyCode.I, KeyCode.O };
        Host.Press(keys[(front.rngColor + 1) % 4]);
        Until(() => Vector3.Distance(front.transform.position, player.transform.position) < 0.5f);
        Assert.True(front.gameObject.activeSelf);
        Assert.Equal(10, manager.npc.Count);
        Assert.Equal(new Vector3(10, 0), spirits[1].transform.position);
        // The matching key deactivates the front spirit. The next one becomes npc.Peek() and
        // leaves x 10 within 0.5 s.
        Host.Press(keys[front.rngColor]);
        Seconds(0.1f);
        Assert.False(front.gameObject.activeSelf);
        Assert.Same(spirits[1], manager.npc.Peek());
        Seconds(0.5f);
        Assert.True(spirits[1].transform.position.x < 10);
    }
}
