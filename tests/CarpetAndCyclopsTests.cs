/*
 * Drives two pieces of player code through input and static state. The LD40 carpet picks up a
 * rider and flies on the up key. When its time runs out, it removes itself and leaves a fresh
 * carpet at its start point, and it stops short of walls. CyclopsAnimatorScript turns movement,
 * falling and firing into the player animator's ArrowDown and AnimNumber parameters. Static flags
 * on the mover, grounding and animator classes keep their values between tests, so each test sets
 * them first.
 */
using ORKFramework;
using UnityEngine;
using Xunit;

// The LD40 flying carpet and the field player's sprite animator.
public class CarpetAndCyclopsTests : GameTest
{
    // The carpet prefab that the carpet spawner drops; its own respawn is a copy of itself.
    static GameObject Carpet()
    {
        var prefab = PlayerLoop.Prefab("LD40_Carpet");
        prefab.tag = "MovingPlatform";
        prefab.AddComponent<SpriteRenderer>();
        Trigger<BoxCollider2D>(prefab);
        var script = prefab.AddComponent<LD40_CarpetScript>();
        // Instantiate remaps a reference to the prefab itself onto the new instance, so each
        // carpet's respawn is copied from that carpet, and its name gains a second "(Clone)".
        script.carpetPrefab = prefab; script.myLayerMask = 1;
        return prefab;
    }

    [Fact]
    public void CarpetFliesTheChibiReturnsHomeWhenItsTimeIsUpAndFliesAgain()
    {
        Keys();
        Mover_ChibiCaldavel.facingRight = true;
        Check_If_Grounded_ChibiCaldavel.topSideHit2D_Chibi = false;
        var carpet = Object.Instantiate(Carpet(), new Vector3(0, 2, 0), Quaternion.identity);
        var rider = Body2D("rider", new Vector3(0, 2.5f, 0), "Player");
        rider.layer = LayerMask.NameToLayer("Player");
        rider.AddComponent<Moving_Platform_2D_Script>();
        Input.Press("up");
        // One second of up makes the rider a child of the carpet and carries the carpet up and 1.1
        // to 1.4 units to the right.
        PlayerLoop.Run(1f);
        Assert.Same(carpet.transform, rider.transform.parent);
        Assert.InRange(carpet.transform.position.x, 1.1f, 1.4f);
        Assert.True(carpet.transform.position.y > 3f);
        Input.Release("up");
        // After 11.6 s more the carpet is gone, the rider is unparented, and the respawn waits at
        // the original (0, 2, 0).
        PlayerLoop.Run(11.6f);
        Assert.True(carpet == null);
        Assert.Null(rider.transform.parent);
        var home = Named("LD40_Carpet(Clone)(Clone)")[0];
        Assert.Equal(new Vector3(0, 2, 0), home.position);
        rider.transform.position = new Vector3(0, 2.5f, 0);
        // Standing on the new carpet again is enough for it to take the rider and move right, with
        // no key held.
        PlayerLoop.Run(0.5f);
        Assert.Same(home, rider.transform.parent);
        Assert.True(home.position.x > 0.5f);
    }

    [Fact]
    public void CarpetStopsAtWalls()
    {
        Keys();
        // Set directly so the carpet flies as though ridden, with the rider simply parented under
        // it.
        Moving_Platform_2D_Script.inside2D = true;
        Moving_Platform_2D_Script.onCarpet = true;
        Mover_ChibiCaldavel.facingRight = true;
        var carpet = Object.Instantiate(Carpet(), Vector3.zero, Quaternion.identity);
        Make("rider", new Vector3(0, 0.5f, 0)).transform.SetParent(carpet.transform);
        Make("wall", new Vector3(1.5f, 0, 0)).AddComponent<BoxCollider2D>();
        // A free second of flight would reach at least 1.1; the wall at 1.5 keeps the carpet below
        // 0.8.
        PlayerLoop.Run(1f);
        Assert.InRange(carpet.transform.position.x, 0f, 0.8f);
    }

    [Fact]
    public void CyclopsSpriteShowsRunningJumpingAndFiring()
    {
        Keys();
        // Grounded, not dodging or dashing, and with no dodge animation running.
        Check_If_Grounded.isGrounded = true;
        Mover.isDodging = Mover.isAirDashing = Mover.isAirDashingProne = Mover.runningJump = false;
        CyclopsAnimatorScript.dodgeAnimationTimer = 0f;
        var player = new GameObject("player");
        var body = player.AddComponent<Rigidbody>();
        var twin = player.AddComponent<TwinStickProjectile>();
        twin.enabled = false;
        var sprite = new GameObject("sprite");
        var anim = sprite.AddComponent<Animator>();
        sprite.AddComponent<CyclopsAnimatorScript>();
        sprite.transform.SetParent(player.transform);
        Input.Press("left");
        Input.Press("z");
        PlayerLoop.Frames(2);
        // Two frames of left with z held give ArrowDown 7 and AnimNumber 4.
        Assert.Equal(7f, anim.GetFloat("ArrowDown"));
        Assert.Equal(4f, anim.GetFloat("AnimNumber"));
        Input.Release("z");
        Check_If_Grounded.isGrounded = false;
        body.velocity = new Vector3(0, -8, 0);
        // Off the ground and falling at 8 units/s, eight frames later ArrowDown is 5 and the
        // static isFalling flag is set.
        PlayerLoop.Frames(8);
        Assert.Equal(5f, anim.GetFloat("ArrowDown"));
        Assert.True(CyclopsAnimatorScript.isFalling);
        Check_If_Grounded.isGrounded = true;
        // Firing with both facings at 1 gives ArrowDown 6 and AnimNumber 9.
        twin.isFiring = true;
        TwinStickProjectile.xFacing = 1;
        TwinStickProjectile.zFacing = 1;
        PlayerLoop.Frames(1);
        Assert.Equal(6f, anim.GetFloat("ArrowDown"));
        Assert.Equal(9f, anim.GetFloat("AnimNumber"));
        // With ORK control blocked, ArrowDown keeps its last value even though firing has stopped.
        ORK.Control.Blocked = true;
        twin.isFiring = false;
        PlayerLoop.Frames(1);
        Assert.Equal(6f, anim.GetFloat("ArrowDown"));
    }
}
