/*
 * Covers the secret wall and the airship landing check, both driven by player input. The wall
 * turns its node into floor after a push and then wakes an enemy. The landing check compares the
 * ground under three ray origins and also obeys ORK's control block.
 */
using ORKFramework;
using ORKFramework.Behaviours;
using UnityEngine;
using Xunit;

// The dungeon's secret wall and the airship's landing check.
public class DungeonAndAirshipTests : GameTest
{
    [Fact]
    public void SecretWallMeltsWhenPushedAndWakesItsEnemy()
    {
        Keys();
        var node = new GameObject("node");
        node.AddComponent<MeshRenderer>();
        var data = node.AddComponent<DungeonNode_Data>();
        data.nodeMode = 16;
        var enemy = new GameObject("enemy");
        enemy.SetActive(false);
        var wall = Make("wall", Vector3.zero);
        var anim = wall.AddComponent<Animator>();
        var evt = wall.AddComponent<EventInteraction>();
        Trigger<BoxCollider>(wall);
        Add<Dungeon_SecretDoor_Script>(wall, d => { d.myNode = node; d.enemyToActivate = enemy; });
        PlayerLoop.Run(0.1f);
        // On start the node mode goes from 16 to 5; once the wall has melted it reads 0.
        Assert.Equal(5, data.nodeMode);
        var front = Body("FrontRayCastOrigin", Vector3.zero, "Untagged");
        front.GetComponent<Rigidbody>().isKinematic = true;
        PlayerLoop.Run(0.05f);
        // Pressing up while the front ray origin overlaps the wall's trigger starts the
        // interaction once.
        Input.Press("up");
        PlayerLoop.Frames(1);
        Assert.Equal(1, evt.starts);
        PlayerLoop.Run(0.3f);
        // The melting flag is static, shared by every secret wall, and is cleared once the enemy
        // wakes.
        Assert.True(Dungeon_SecretDoor_Script.dungeonWallMeltingBool);
        PlayerLoop.Run(0.3f);
        Assert.Equal(0, data.nodeMode);
        Assert.Equal(1f, anim.GetFloat("ModeNumber"));
        PlayerLoop.Run(1f);
        Assert.True(enemy.activeSelf);
        Assert.False(Dungeon_SecretDoor_Script.dungeonWallMeltingBool);
        PlayerLoop.Run(1f);
        // A further second starts no new interaction, so the wall fires only once.
        Assert.Equal(1, evt.starts);
    }

    static Airship_LandingCheck_Script Ship(Vector3 a, Vector3 b, Vector3 c, GameObject prompt)
    {
        var ship = new GameObject("ship");
        return Add<Airship_LandingCheck_Script>(ship, l =>
        {
            // Each origin is its own object at the given point; mask 1 limits the rays to layer 0.
            l.originA = Make("a", a).transform; l.originB = Make("b", b).transform; l.originC = Make("c", c).transform;
            l.myLandingText = prompt; l.myLayerMask = 1;
        });
    }

    [Fact]
    public void LandingIsApprovedOnlyOverFlatGround()
    {
        Keys();
        Ground(0f);
        Make("rock", new Vector3(10, 0.5f, 0)).AddComponent<BoxCollider>();
        var prompt = new GameObject("prompt");
        var over = Ship(new Vector3(0, 3, 0), new Vector3(1, 3, 0), new Vector3(0, 3, 1), prompt);
        // Over flat ground the prompt shows within 12 frames and return approves, with pointA
        // reading the ground height 0.
        PlayerLoop.Frames(12);
        Assert.True(prompt.activeSelf);
        Input.Press("return");
        PlayerLoop.Frames(1);
        Assert.True(over.landingOK);
        Assert.Equal(0f, over.pointA);

        // Only origin a is over the rock at x 10; b and c are over bare ground, so heights differ
        // and landing is refused.
        var rough = Ship(new Vector3(10, 3, 0), new Vector3(12, 3, 0), new Vector3(10, 3, 2), new GameObject("prompt2"));
        // Return is released and pressed again so the new ship sees a fresh press.
        Input.Release("return");
        PlayerLoop.Frames(1);
        Input.Press("return");
        PlayerLoop.Frames(1);
        Assert.False(rough.landingOK);
        // With ORK control blocked, even flat ground is refused.
        ORK.Control.Blocked = true;
        var blocked = Ship(new Vector3(0, 3, 0), new Vector3(1, 3, 0), new Vector3(0, 3, 1), new GameObject("prompt3"));
        Input.Release("return");
        PlayerLoop.Frames(1);
        Input.Press("return");
        PlayerLoop.Frames(1);
        Assert.False(blocked.landingOK);
    }
}
