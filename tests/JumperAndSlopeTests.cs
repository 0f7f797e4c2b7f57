/*
 * Tests the field enemy that hops and fires radial orbs, and the check that lifts Jetman along a
 * slope. Each test steps the player loop and reads velocities, clip states, spawned clones, logged
 * angles and positions.
 */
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
        // Kept inactive while its components are added and configured, then activated with the
        // shots component off.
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
        Ground(0f);
        // After 1.05 s over the ground the jumper has upward speed 10, plays JumperTest and has
        // fired four orbs at speed 3. The shots component ends disabled again.
        PlayerLoop.Run(1.05f);
        Assert.Equal(10f, rb.velocity.y);
        Assert.True(jumper.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("JumperTest"));
        var orbs = Named("orb(Clone)");
        Assert.Equal(4, orbs.Length);
        Assert.Equal(3f, orbs[0].GetComponent<Rigidbody>().velocity.magnitude, 3);
        Assert.False(shots.enabled);
        // In the air only the horizontal speed is held to its limit.
        rb.velocity = new Vector3(1.5f, 10f, 0f);
        PlayerLoop.Frames(2);
        Assert.Equal(new Vector3(1.5f, 10f, 0f), rb.velocity);
    }

    [Fact]
    public void JetmanIsLiftedUpATwentyDegreeSlopeWhileWalking()
    {
        Mover_2D_Jetman.facingRight = true;
        var jetman = Make("jetman", new Vector3(0, 0.1f, 0));
        jetman.layer = LayerMask.NameToLayer("Player");
        jetman.AddComponent<Jetman_SlopeCheckRaycast>().myLayerMask = 1;
        // rise = 3 tan 20° ≈ 1.092, so the top edge from (-3, -rise) to (3, rise) climbs at 20
        // degrees.
        float rise = 3f * Mathf.Tan(20f * Mathf.Deg2Rad);
        Make("slope", Vector3.zero).AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-3, -rise), new Vector2(3, rise), new Vector2(3, -3), new Vector2(-3, -3) };
        PlayerLoop.Frames(1);
        // The last debug line is parsed with invariant culture as the measured angle, 20 to three
        // decimals; standing still leaves y at 0.1.
        Assert.Equal(20f, float.Parse(Debug.history[Debug.history.Count - 1], System.Globalization.CultureInfo.InvariantCulture), 3);
        Assert.Equal(0.1f, jetman.transform.position.y);
        Input.Press("right");
        PlayerLoop.Frames(3);
        // Walking right for three frames lifts y at 2.5 per second: 0.1 + 2.5 × 3 / 60 = 0.225.
        Assert.Equal(0.1f + 2.5f * 3f / 60f, jetman.transform.position.y, 4);
    }
}
