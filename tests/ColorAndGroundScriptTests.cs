/*
 * Runs each component through the shared test loop and checks only what it leaves behind: colours,
 * velocities, flags and spawned objects. The chibi ground check publishes static flags, so they
 * are read off the class. The follower test checks a two-way hand-over between its flying and
 * navmesh components.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// Colour steps and lerps, the flying follower, the chibi's ground check and the gunner.
public class ColorAndGroundScriptTests : GameTest
{
    [Fact]
    public void BlockColorStepsUpWhileStoodOnAndBackAfter()
    {
        var block = Make("block", new Vector3(0, 0.5f, 0));
        var sr = block.AddComponent<SpriteRenderer>();
        Trigger<BoxCollider2D>(block);
        block.AddComponent<BlockColorTest>();
        // Adding the component is expected to set sorting order -50 and black before anything
        // overlaps it.
        Assert.Equal(-50, sr.sortingOrder);
        Assert.Equal(Color.black, sr.color);
        var player = Body2D("player", new Vector3(0, 0.5f, 0), "Player");
        // With the player overlapping, the colour steps from black to blue within 0.25 s and
        // reaches white by 0.95 s in all. Moving the player to x 9 lets it fall back to black
        // within a second.
        PlayerLoop.Run(0.25f);
        Assert.Equal(Color.blue, sr.color);
        PlayerLoop.Run(0.7f);
        Assert.Equal(Color.white, sr.color);
        player.transform.position = new Vector3(9, 0, 0);
        PlayerLoop.Run(1f);
        Assert.Equal(Color.black, sr.color);
    }

    [Fact]
    public void FlyingFollowerChasesThenHandsBackToTheNavmeshOnlyOverTheGround()
    {
        Ground(0f);
        var leader = Body("leader", new Vector3(0, 0, 4), "Player");
        leader.layer = LayerMask.NameToLayer("Player");
        leader.GetComponent<Rigidbody>().isKinematic = true;
        var follower = Make("follower", new Vector3(0, 0.5f, 0));
        follower.layer = LayerMask.NameToLayer("Follower");
        // The follower stays inactive until every component and field is set, so start-up code
        // runs on the finished object. The asserts right after enabling check that start-up: an
        // upward velocity of 10 and an enabled collider.
        follower.SetActive(false);
        follower.AddComponent<CapsuleCollider>();
        var body = follower.AddComponent<Rigidbody>();
        follower.AddComponent<NavMeshAgent>();
        var grounded = follower.AddComponent<Follower_CheckIfGrounded>();
        // Mask 1 is layer 0 alone, so neither the Player nor the Follower layer counts as ground.
        grounded.myLayerMask = 1;
        var nav = follower.AddComponent<Navmesh_Chase_Follower>();
        nav.enabled = false;
        var flying = follower.AddComponent<Follower_Chase_Flying>();
        flying.detectionLayer = 1 << leader.layer;
        follower.SetActive(true);
        Assert.Equal(10f, body.velocity.y);
        Assert.True(follower.GetComponent<CapsuleCollider>().enabled);
        // After 0.3 s the follower should be moving toward the leader at z 4 and be above y 1,
        // with flying still on and navmesh off.
        PlayerLoop.Run(0.3f);
        Assert.True(body.velocity.z > 0);
        Assert.True(follower.transform.position.y > 1f);
        Assert.True(flying.enabled);
        Assert.False(nav.enabled);
        // The stand-in has no gravity: the host brings the follower down and holds it on the ground.
        for (int i = 0; i < 60 && flying.enabled; i++)
        {
            follower.transform.position = new Vector3(follower.transform.position.x, 0.25f, follower.transform.position.z);
            body.velocity = new Vector3(body.velocity.x, 0f, body.velocity.z);
            PlayerLoop.Frames(1);
        }
        // Held on the ground, the flying component must switch itself off and re-enable the
        // navmesh chase. The 60-frame cap ends the loop if it never does.
        Assert.True(nav.enabled);
        Assert.False(flying.enabled);
    }

    [Fact]
    public void ChibiGroundCheckKeepsGroundForAFewStepsAndSeesWalls()
    {
        var chibi = Make("chibi", Vector3.zero);
        chibi.layer = LayerMask.NameToLayer("Player");
        chibi.AddComponent<CapsuleCollider2D>().size = new Vector2(0.4f, 1f);
        Add<Check_If_Grounded_ChibiCaldavel>(chibi, c => c.myLayerMask = 1);
        var ground = Make("ground", new Vector3(0, -0.45f, 0));
        ground.AddComponent<BoxCollider2D>();
        PlayerLoop.Run(0.05f);
        Assert.True(Check_If_Grounded_ChibiCaldavel.isGrounded_ChibiCaldavel);
        // Removing the ground must not clear the flag at once: it holds for four frames and is
        // gone within a further 0.1 s.
        ground.SetActive(false);
        PlayerLoop.Frames(4);
        Assert.True(Check_If_Grounded_ChibiCaldavel.isGrounded_ChibiCaldavel);
        PlayerLoop.Run(0.1f);
        Assert.False(Check_If_Grounded_ChibiCaldavel.isGrounded_ChibiCaldavel);
        var ceiling = Make("ceiling", new Vector3(0, 1.298f, 0));
        ceiling.AddComponent<BoxCollider2D>();
        var wall = Make("wall", new Vector3(0.65f, 0.35f, 0));
        wall.AddComponent<BoxCollider2D>();
        // The trigger on the west side must not count as a wall, unlike the solid box on the east.
        // The last assert expects the global queriesHitTriggers setting to be left on.
        Trigger<BoxCollider2D>(Make("zone", new Vector3(-0.65f, 0.35f, 0)));
        PlayerLoop.Frames(2);
        Assert.True(Check_If_Grounded_ChibiCaldavel.topSideHit2D_Chibi);
        Assert.True(Check_If_Grounded_ChibiCaldavel.eastSideHit2D_Chibi);
        Assert.False(Check_If_Grounded_ChibiCaldavel.westSideHit2D_Chibi);
        Assert.True(Physics2D.queriesHitTriggers);
    }

    [Fact]
    public void ColorLerpPingPongsOrLerpsOnceTheChosenColour()
    {
        var glow = new GameObject("glow");
        var rend = glow.AddComponent<MeshRenderer>();
        rend.material.SetColor("_EmissionColor", Color.black);
        Add<ColorLerpScript>(glow, c => { c.TargetColor = Color.white; c.setEmissionColor = true; c.speed = 0.5f; });
        // At speed 0.5 the emission red reads 0.5 after 1 s, 1 after 2 s and 0.5 again after 3 s,
        // so the colour ping-pongs.
        PlayerLoop.Run(1f);
        Assert.Equal(0.5f, rend.material.GetColor("_EmissionColor").r, 1);
        PlayerLoop.Run(1f);
        Assert.Equal(1f, rend.material.GetColor("_EmissionColor").r, 1);
        PlayerLoop.Run(1f);
        Assert.Equal(0.5f, rend.material.GetColor("_EmissionColor").r, 1);

        var once = new GameObject("once");
        var r2 = once.AddComponent<SpriteRenderer>();
        // With singleLerp set, the lerp starts from CustomInitialColor. One frame lands half-way
        // between blue and red, and three more reach red.
        Add<ColorLerpScript>(once, c => { c.TargetColor = Color.red; c.singleLerp = true; c.speed = 0.5f; c.setInitialColor = true; c.CustomInitialColor = Color.blue; });
        PlayerLoop.Frames(1);
        Assert.Equal(new Color(0.5f, 0, 0.5f, 1), r2.material.color);
        PlayerLoop.Frames(3);
        Assert.Equal(Color.red, r2.material.color);
    }

    [Fact]
    public void GunnerWalksARandomWayAndFiresBurstsThatWay()
    {
        var gunner = Body("gunner", Vector3.zero, "Enemy");
        gunner.AddComponent<Animator>();
        Add<GunnerScript>(gunner, g => { g.bullet = Shot("bullet"); g.bulletForce = 3f; g.movementForce = 1f; g.maxSpeed = 2f; });
        // Waits up to 120 frames for the first shot, then 0.45 s for the rest of the burst.
        for (int i = 0; i < 120 && Named("bullet(Clone)").Length == 0; i++) PlayerLoop.Frames(1);
        PlayerLoop.Run(0.45f);
        var bullets = Named("bullet(Clone)");
        // The burst is three bullets. Each has one axis at bulletForce 3, the walk speed stays
        // under maxSpeed 2, and a positive dot product means the shots go the way the gunner
        // walks.
        Assert.Equal(3, bullets.Length);
        Vector3 v = bullets[0].GetComponent<Rigidbody>().velocity;
        Vector3 walk = gunner.GetComponent<Rigidbody>().velocity;
        Assert.Equal(3f, Mathf.Max(Mathf.Abs(v.x), Mathf.Abs(v.z)));
        Assert.InRange(walk.magnitude, 0.5f, 2.01f);
        Assert.True(Vector3.Dot(v, walk) > 0);
    }
}
