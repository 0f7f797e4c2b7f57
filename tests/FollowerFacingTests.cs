/*
 * Checks that the eight-way facing scripts write a direction sector and a movement mode into
 * Animator floats, and that the caterpillar follower trails a leader and copies its animation
 * values. Each script is added through Add so its fields are set before it wakes. The moving cases
 * shift the transform by a fixed step each frame, so any speed the script sees comes from position
 * change rather than a rigidbody. The caterpillar cases find their leaders through objects named
 * Caldavel and Somsnosa.
 */
using UnityEngine;
using Xunit;

// Eight-way sprite facing and the party's caterpillar followers.
public class FollowerFacingTests : GameTest
{
    [Fact]
    public void SpriteFacingWritesTheYawSectorAndIdlesWhenSlow()
    {
        var npc = new GameObject("npc");
        var anim = npc.AddComponent<Animator>();
        Add<SpriteFacingMecanim>(npc, s => { s.setMode = true; s.idleWhenSlow = true; s.moveMode = 3; });
        npc.transform.rotation = Quaternion.Euler(0, 225, 0);
        PlayerLoop.Run(0.15f);
        // Standing still at yaw 225 with idleWhenSlow on, the sector is 1 and the mode stays 0.
        Assert.Equal(1f, anim.GetFloat("AnimNumber"));
        Assert.Equal(0f, anim.GetFloat("ModeNumber"));
        for (int i = 0; i < 5; i++)
        {
            // A 0.1-unit step every frame counts as moving, so ModeNumber takes the configured
            // moveMode of 3.
            npc.transform.position += new Vector3(0.1f, 0, 0);
            PlayerLoop.Frames(1);
        }
        Assert.Equal(3f, anim.GetFloat("ModeNumber"));
    }

    [Fact]
    public void SpriteFacingCanReadThePitchInstead()
    {
        var npc = new GameObject("npc");
        var anim = npc.AddComponent<Animator>();
        // With checkZ on, the sector comes from the X rotation: a 45-degree pitch at zero yaw
        // gives 9.
        Add<SpriteFacingMecanim>(npc, s => s.checkZ = true);
        npc.transform.rotation = Quaternion.Euler(45, 0, 0);
        PlayerLoop.Run(0.15f);
        Assert.Equal(9f, anim.GetFloat("AnimNumber"));
    }

    [Fact]
    public void FollowerFacingFliesWhenNotGroundedAndRunsWhenFast()
    {
        var follower = Make("follower", new Vector3(0, 0.5f, 0));
        follower.layer = LayerMask.NameToLayer("Follower");
        follower.AddComponent<CapsuleCollider>();
        var anim = follower.AddComponent<Animator>();
        var grounded = follower.AddComponent<Follower_CheckIfGrounded>();
        // Mask 1 is the Default layer, where the ground added later sits; the follower is on its
        // own Follower layer.
        grounded.myLayerMask = 1;
        var facing = Add<SpriteFacingMecanim_Follower>(follower, f => { f.idleWhenSlow = true; f.setMode = true; });
        follower.transform.rotation = Quaternion.Euler(0, 90, 0);
        PlayerLoop.Run(0.15f);
        // With no ground yet the follower counts as airborne: yaw 90 gives sector 6 and the flying
        // mode 4.
        Assert.Equal(6f, anim.GetFloat("AnimNumber"));
        Assert.Equal(4f, anim.GetFloat("ModeNumber"));
        Make("ground", new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>();
        for (int i = 0; i < 5; i++)
        {
            // Now grounded, a 0.2-unit step per frame is fast enough to switch the mode to 7, both
            // in the field and in the Animator.
            follower.transform.position += new Vector3(0.2f, 0, 0);
            PlayerLoop.Frames(1);
        }
        Assert.Equal(7, facing.mode);
        Assert.Equal(7f, anim.GetFloat("ModeNumber"));
    }

    [Fact]
    public void CaterpillarTrailsTheLeaderAndCopiesItsAnimation()
    {
        var leader = new GameObject("Caldavel");
        var leaderAnim = leader.AddComponent<Animator>();
        leaderAnim.SetFloat("AnimNumber", 6f);
        leaderAnim.SetFloat("ArrowDown", 1f);
        var somsnosa = Make("Somsnosa", new Vector3(-3, 0, 0));
        var anim = somsnosa.AddComponent<Animator>();
        var controller = new RuntimeAnimatorController();
        // The object name Somsnosa is what selects SomsnosaAnimController for this follower.
        Add<CaterpillarFollowerScript>(somsnosa, c => { c.SomsnosaAnimController = controller; c.myLayerMask = 1; });
        PlayerLoop.Run(0.55f);
        Assert.Same(controller, anim.runtimeAnimatorController);
        // 120 frames of 0.05 moves the leader 6 units east.
        for (int i = 0; i < 120; i++)
        {
            leader.transform.position += new Vector3(0.05f, 0, 0);
            PlayerLoop.Frames(1);
        }
        Assert.Equal(6f, anim.GetFloat("AnimNumber"));
        Assert.Equal(1f, anim.GetFloat("ModeNumber"));
        // The follower should end within 1.5 units of a point 0.8 below the leader.
        Assert.InRange(Vector3.Distance(somsnosa.transform.position, leader.transform.position + new Vector3(0, -0.8f, 0)), 0f, 1.5f);
        // A 1-unit-tall box centred at −2 has its top at −1.5; the follower should settle at −1.4,
        // checked to one decimal place.
        Make("ground", new Vector3(leader.transform.position.x, -2f, 0)).AddComponent<BoxCollider>().size = new Vector3(20, 1, 20);
        PlayerLoop.Run(3f);
        Assert.Equal(-1.4f, somsnosa.transform.position.y, 1);
    }

    // The second check, at five seconds, hands Pongorma from Caldavel to Somsnosa, who joined since.
    [Fact]
    public void CaterpillarCopiesItsNewLeaderAfterThePartyChanges()
    {
        var caldavel = new GameObject("Caldavel").AddComponent<Animator>();
        caldavel.SetFloat("AnimNumber", 6f);
        caldavel.SetFloat("ArrowDown", 1f);
        var pongorma = new GameObject("Pongorma");
        var anim = pongorma.AddComponent<Animator>();
        var own = new RuntimeAnimatorController();
        Add<CaterpillarFollowerScript>(pongorma, c => { c.PongormaAnimController = own; c.InstarAnimController = new RuntimeAnimatorController(); c.nameOfLeaderModeNumber = "ModeNumber"; });
        PlayerLoop.Run(0.6f);
        Assert.Same(own, anim.runtimeAnimatorController);
        Assert.Equal(1f, anim.GetFloat("ModeNumber"));
        var somsnosa = new GameObject("Somsnosa").AddComponent<Animator>();
        somsnosa.SetFloat("AnimNumber", 4f);
        somsnosa.SetFloat("ModeNumber", 3f);
        // 0.6 + 4.6 s puts the clock at 5.2 s, past the five-second check, so AnimNumber 4 and
        // ModeNumber 3 now come from Somsnosa.
        PlayerLoop.Run(4.6f);
        Assert.Equal(4f, anim.GetFloat("AnimNumber"));
        Assert.Equal(3f, anim.GetFloat("ModeNumber"));
    }
}
