/*
 * Covers the things the player works with Accept, the zoom keys and the slap key, plus the LD40
 * floppy save point. Each case builds only the objects a script works on, with the names and tags
 * shown, then checks the state the script changes.
 */
using ORKFramework;
using ORKFramework.Behaviours;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Things the player works with Accept, the zoom keys and the slap key, and the LD40 save floppies.
public class InteractionTests : GameTest
{
    [Fact]
    public void AcceptStartsTheEventThePlayerStandsAtAndShowsTheMazeMark()
    {
        Keys();
        var npc = Make("npc", Vector3.zero);
        Trigger<BoxCollider2D>(npc);
        var evt = npc.AddComponent<EventInteraction>();
        Add<ForceInteraction_Script>(npc, f => f.mazeExclamationBool = true);
        var avatar = Body2D("avatar", new Vector3(9, 0, 0), "Player");
        var mark = new GameObject("InteractionExclamationPoint_Sprite").AddComponent<SpriteRenderer>();
        mark.enabled = false;
        mark.transform.SetParent(avatar.transform);
        Tap("return");
        // Accept pressed at x 9, away from the npc's trigger, starts nothing.
        Assert.Equal(0, evt.starts);
        avatar.transform.position = Vector3.zero;
        PlayerLoop.Run(0.05f);
        // Standing in the trigger shows the avatar's child mark, and Accept now starts the event
        // once.
        Assert.True(mark.enabled);
        Tap("return");
        Assert.Equal(1, evt.starts);
        avatar.transform.position = new Vector3(9, 0, 0);
        PlayerLoop.Run(0.05f);
        // Leaving the trigger hides the mark again.
        Assert.False(mark.enabled);
    }

    [Fact]
    public void FloppyRecordsTheSpawnPointAndHealsTheChibi()
    {
        SceneManager.Register("LD40_Level");
        var chibi = Body2D("chibi", Vector3.zero, "Player");
        var health = chibi.AddComponent<ChibiCaldavel_Health>();
        health.enabled = false;
        health.maxHealth = 3;
        health.currentHealth = 1;
        chibi.AddComponent<LD40_FloppyScript>();
        var stand = Make("floppyStand", new Vector3(0, 0, 0));
        var floppy = Make("floppy", new Vector3(0, 0, 0));
        floppy.tag = "LD40_FloppyTag";
        floppy.transform.SetParent(stand.transform);
        floppy.AddComponent<SpriteRenderer>();
        Trigger<BoxCollider2D>(floppy);
        // The stand moves after parenting, so the floppy moves with it; the recorded spawn point
        // is the stand's (0.3, 0, 0).
        stand.transform.position = new Vector3(0.3f, 0, 0);
        PlayerLoop.Run(0.05f);
        Assert.Equal(new Vector3(0.3f, 0, 0), ORK.Game.Variables.GetVector3("ORKVariable_ChibiSpawnPosition"));
        Assert.True(ORK.Game.Variables.GetBool("ORKVariable_spawnPositionHasBeenSet"));
        Assert.Equal((Color)new Color32(255, 170, 192, 255), floppy.GetComponent<SpriteRenderer>().color);
        Assert.Equal(3, health.currentHealth);
        // Touching the floppy sets the spawn flag, tints the floppy, refills health from 1 to
        // maxHealth 3, and sets healthHandlerBool.
        Assert.True(health.healthHandlerBool);
    }

    [Fact]
    public void ZoomKeysSwitchBetweenPerspectiveAndTwoOrthoSizes()
    {
        Keys();
        var cam = new GameObject("cam").AddComponent<Camera>();
        cam.orthographic = true;
        cam.gameObject.AddComponent<ZoomWithScrollWheel>();
        PlayerLoop.Frames(1);
        // The cycle is orthographic → perspective → orthographic at 7.2 on "[", then orthographic
        // at 1.8 → perspective on "]".
        Tap("[");
        Assert.False(cam.orthographic);
        Tap("[");
        Assert.True(cam.orthographic);
        Assert.Equal(7.2f, cam.orthographicSize);
        Tap("]");
        Assert.True(cam.orthographic);
        Assert.Equal(1.8f, cam.orthographicSize);
        Tap("]");
        Assert.False(cam.orthographic);
    }

    [Fact]
    public void LaunchProjectileFiresTheWayLastPointed()
    {
        Keys();
        // Maps a Left button so LaunchProjectile can read the last direction pressed.
        Rewired.ReInput.players.GetPlayer(0).MapButton("Left", "left");
        var thrower = Make("thrower", Vector3.zero);
        Add<LaunchProjectile>(thrower, l => { l.Projectile1 = Shot("rock"); l.propulsionForce = 3f; l.verticalForce = 1f; });
        Input.Press("left");
        PlayerLoop.Frames(1);
        Input.Release("left");
        Input.Press("x");
        PlayerLoop.Frames(1);
        var rock = GameObject.Find("rock(Clone)");
        Assert.Equal(new Vector3(-0.8f, 0.4f, 0), rock.transform.position);
        // Facing left, the rock spawns at (−0.8, 0.4, 0) with velocity (−propulsionForce,
        // verticalForce, 0) = (−3, 1, 0).
        Assert.Equal(new Vector3(-3, 1, 0), rock.GetComponent<Rigidbody>().velocity);
        PlayerLoop.Run(0.25f);
        // Holding x for 0.25 s more leaves three rocks in the scene.
        Assert.Equal(3, Named("rock(Clone)").Length);
    }

    [Fact]
    public void LeverRaisesTheAirshipOnceOrJustRocksWhenItIsUp()
    {
        Keys();
        var lever = new GameObject("lever");
        var leverAnim = lever.AddComponent<Animator>();
        // The walker stands at this spot 20 units back, and the kinematic front origin sits on the
        // switch trigger.
        var spot = Make("spot", new Vector3(0, 0, -20));
        Trigger<BoxCollider>(spot);
        spot.AddComponent<PushWall_PositionChecker_Script>();
        var changer = new GameObject("changer");
        changer.SetActive(false);
        var sw = Make("switch", Vector3.zero);
        Trigger<BoxCollider>(sw);
        Add<Dungeon_Switch_AirshipRise>(sw, s => { s.lever1 = lever; s.playerPosition_1 = spot; s.mySceneChanger = changer; });
        Body("DungeonWalker", new Vector3(0, 0, -20), "Player");
        var front = Body("FrontRayCastOrigin", Vector3.zero, "Untagged");
        front.GetComponent<Rigidbody>().isKinematic = true;
        PlayerLoop.Run(0.05f);
        ORK.Game.Variables.Set("BigAirshipActive", true);
        Tap("return");
        Assert.Equal(2f, leverAnim.GetFloat("AnimNumber"));
        // With the airship already up, Accept only rocks the lever (AnimNumber 2) and leaves the
        // scene changer inactive.
        Assert.False(changer.activeSelf);
        ORK.Game.Variables.Set("BigAirshipActive", false);
        Tap("return");
        Assert.Equal(1f, leverAnim.GetFloat("AnimNumber"));
        Assert.True(changer.activeSelf);
        // With the airship down, Accept pulls the lever (AnimNumber 1), activates the scene
        // changer and marks the airship as triggered.
        Assert.True(sw.GetComponent<Dungeon_Switch_AirshipRise>().airshipTriggered);
    }
}
