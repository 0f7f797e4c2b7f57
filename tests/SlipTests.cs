/*
 * Checks three scripts against exact expected values: a gib's drag over time, a follower trail
 * recording where its leader stopped, and a turret whose shake must stay centred on its own
 * position. Each test builds its object, runs the simulated player loop for set times, and asserts
 * on the resulting state.
 */
using UnityEngine;
using Xunit;

// Plain slips that gave wrong results, each shown through its script.
public class SlipTests : GameTest
{
    [Fact]
    public void GibDragRisesToFifteenAtThreeQuarterSeconds()
    {
        var gib = Body("gib", Vector3.zero, "Untagged");
        gib.AddComponent<Animator>();
        gib.AddComponent<GibScript>();
        // At 0.5 s drag is 10. By 0.8 s, just past three quarters of a second, it must read 15.
        PlayerLoop.Run(0.5f);
        Assert.Equal(10f, gib.GetComponent<Rigidbody>().drag);
        PlayerLoop.Run(0.3f);
        Assert.Equal(15f, gib.GetComponent<Rigidbody>().drag);
    }

    // The leader stops at x 9.6, is carried back to x 5: a move toward smaller |x| is far enough too.
    [Fact]
    public void FollowerTrailCountsAMoveTowardTheOrigin()
    {
        var leader = Body("leader", new Vector3(10, 0, 0), "Player");
        var trail = leader.AddComponent<FollowerPositionsCreator>();
        var rb = leader.GetComponent<Rigidbody>();
        // Moving at -2 along x for 0.2 s carries the leader from 10 to 9.6, where it then rests
        // for 1.1 s.
        rb.velocity = new Vector3(-2, 0, 0);
        PlayerLoop.Run(0.2f);
        rb.velocity = Vector3.zero;
        PlayerLoop.Run(1.1f);
        leader.transform.position = new Vector3(5, 0, 0);
        PlayerLoop.Run(0.5f);
        Assert.InRange(trail.followerPosition1.x, 9.5f, 9.7f);
        Assert.Equal(-1f, trail.followerPosition1.y);
    }

    [Fact]
    public void TurretShakesAroundItsOwnPlaceNotItsMuzzles()
    {
        var turret = Make("turret", new Vector3(5, 0, 0));
        Make("muzzle", new Vector3(5, 2, 1)).transform.SetParent(turret.transform);
        Add<TurretScript>(turret, t => { t.TurretProjectile = Shot("bolt"); t.fireRate = 10f; t.vibrate = true; });
        PlayerLoop.Run(0.2f);
        // After 0.2 s the turret stays within 0.2 of its placed point at x 5, not near its muzzle
        // child at (5, 2, 1). After another second it is back exactly on that point.
        Assert.InRange(Vector3.Distance(turret.transform.position, new Vector3(5, 0, 0)), 0f, 0.2f);
        PlayerLoop.Run(1f);
        Assert.Equal(new Vector3(5, 0, 0), turret.transform.position);
    }
}
