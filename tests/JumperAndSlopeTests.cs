using UnityEngine;
using Xunit;

// The jumping field enemy with its radial shots, and Jetman's slope check.
public class JumperAndSlopeTests : GameTest
{
    [Fact]
    public void JumperHopsFromTheGroundAndFiresItsRing()
    {
        var ring = PlayerLoop.Prefab("orb");
        ring.AddComponent<Rigidbody>();
        var jumper = Make("jumper", new Vector3(0, 0.5f, 0));
        jumper.layer = LayerMask.NameToLayer("Enemy");
        jumper.SetActive(false);
        var rb = jumper.AddComponent<Rigidbody>();
        jumper.AddComponent<CapsuleCollider>();
        jumper.AddComponent<Animator>();
        var jump = jumper.AddComponent<EnemyJumpScript>();
        jump.myLayerMask = 1;
        var shots = jumper.AddComponent<LD40_2D_RadialProjectilesScript>();
        shots.Projectile1 = ring;
        shots.enabled = false;
        jumper.SetActive(true);
        Make("ground", new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(20, 1, 20);
        PlayerLoop.Run(1.05f);
        Assert.Equal(10f, rb.velocity.y);
        Assert.True(jumper.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("JumperTest"));
        var orbs = Named("orb(Clone)");
        Assert.Equal(4, orbs.Length);
        Assert.Equal(3f, orbs[0].GetComponent<Rigidbody>().velocity.magnitude, 3);
        Assert.False(shots.enabled);
    }

    [Fact]
    public void JetmanIsPulledOntoAnUphillSlopeWhileWalking()
    {
        Mover_2D_Jetman.facingRight = true;
        var jetman = Make("jetman", Vector3.zero);
        jetman.layer = LayerMask.NameToLayer("Player");
        jetman.AddComponent<Jetman_SlopeCheckRaycast>().myLayerMask = 1;
        Make("low", new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider2D>();
        Make("high", new Vector3(0.75f, -0.3f, 0)).AddComponent<BoxCollider2D>();
        PlayerLoop.Run(0.3f);
        Assert.Equal(0f, jetman.transform.position.y);
        Input.Press("right");
        PlayerLoop.Run(0.3f);
        Assert.True(jetman.transform.position.y > 0.1f);
    }
}
