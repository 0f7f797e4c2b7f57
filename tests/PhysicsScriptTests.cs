/*
 * Checks field and minigame scripts that act through rigidbodies, trigger and collision messages
 * or physics queries. Each test builds bodies and triggers at chosen positions, steps the loop for
 * a set time or frame count, and asserts on velocities, parents, collider switches, spawned clones
 * found by name, or destruction. ContactLog records 2D collision messages in order, so a test can
 * see which contacts the physics still reports after a script asks to ignore them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Scripts that move through rigidbodies, react to contact messages or query the physics stand-in.
public class PhysicsScriptTests : GameTest
{
    /// <summary>
    /// Logs each 2D enter and stay as a word and the other object's name, in arrival order.
    /// </summary>
    class ContactLog : MonoBehaviour
    {
        public List<string> log = new List<string>();
        void OnCollisionEnter2D(Collision2D c) { log.Add("enter " + c.gameObject.name); }
        void OnCollisionStay2D(Collision2D c) { log.Add("stay " + c.gameObject.name); }
    }

    /// <summary>
    /// Mask with only the Player layer's bit set, for the scripts' detection queries.
    /// </summary>
    static int PlayerLayerMask() { return 1 << LayerMask.NameToLayer("Player"); }

    static GameObject Target(Vector3 position)
    {
        // Named, tagged and layered Player so name, tag and layer lookups all find it; kinematic
        // so it stays where placed.
        var player = Body("Player", position, "Player");
        player.layer = LayerMask.NameToLayer("Player");
        player.GetComponent<Rigidbody>().isKinematic = true;
        return player;
    }

    [Fact]
    public void ChasersMoveTowardOrAwayFromTheTargetFacingIt()
    {
        Target(new Vector3(3, 0, 0));
        var boss = Body("boss", Vector3.zero, "Enemy");
        Add<Boss_Chase>(boss, b => b.detectionLayer = PlayerLayerMask());
        var enemy = Body("enemy", Vector3.zero, "Enemy");
        Add<Enemy_Chase>(enemy, e => { e.detectionLayer = PlayerLayerMask(); e.flee = true; });
        var far = Body("far", new Vector3(0, 0, 50), "Enemy");
        Add<Enemy_Chase>(far, e => e.detectionLayer = PlayerLayerMask());
        // With the target at x 3, the boss pushes toward it and faces +x, the fleeing enemy moves
        // to negative x, and the enemy 50 units off on z sees nothing and stays at rest.
        PlayerLoop.Run(0.2f);
        Assert.True(boss.GetComponent<Rigidbody>().velocity.x > 0);
        Assert.Equal(Vector3.right, boss.transform.forward);
        Assert.True(enemy.GetComponent<Rigidbody>().velocity.x < 0);
        Assert.Equal(Vector3.zero, far.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void VerticalChaserPushesIn3DAndHaltsWhenTheTargetIsLost()
    {
        var player = Target(new Vector3(0, 3, 0));
        var flyer = Body("flyer", Vector3.zero, "Enemy");
        Add<Enemy_Chase_Vertical>(flyer, e => { e.detectionLayer = PlayerLayerMask(); e.haltOnLost = true; });
        // The vertical chaser pushes up toward the target 3 above it; once the target is
        // destroyed, haltOnLost zeroes its velocity.
        PlayerLoop.Run(0.2f);
        Assert.True(flyer.GetComponent<Rigidbody>().velocity.y > 0);
        Object.Destroy(player);
        PlayerLoop.Run(0.2f);
        Assert.Equal(Vector3.zero, flyer.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void ChibiFireProjectileShootsUpAndRemovesTheShot()
    {
        var shot = Shot("shot");
        var chibi = Make("chibi", new Vector3(1, 2, 3));
        chibi.transform.rotation = Quaternion.Euler(0, 0, 90);
        // The fire happens during AddComponent. Rolled 90 degrees about z, the chibi's up points
        // along -x, so the clone flies at (-4, 0), spawned at the chibi's x and y with z set to 0.
        Add<Chibi_FireProjectileOnEnable>(chibi, c => { c.enemyProjectile = shot; c.projectileForce = 4f; c.projectileLifetime = 0.5f; });
        var copy = GameObject.Find("shot(Clone)");
        Assert.Equal(new Vector3(1, 2, 0), copy.transform.position);
        Assert.Equal(new Vector2(-4, 0), copy.GetComponent<Rigidbody2D>().velocity);
        // The clone is gone after its 0.5 s lifetime.
        PlayerLoop.Run(0.6f);
        Assert.True(copy == null);
    }

    [Fact]
    public void ChibiIgnoresEnemiesAfterFirstContact()
    {
        var chibi = Body2D("chibi", Vector3.zero, "Player");
        chibi.AddComponent<Chibi_IgnoreEnemyCollision>();
        var enemy = Body2D("enemy", new Vector3(0.5f, 0, 0), "Enemy");
        var log = enemy.AddComponent<ContactLog>();
        var wall = Make("wall", new Vector3(-1f, 0, 0));
        wall.AddComponent<BoxCollider2D>();
        var wallLog = wall.AddComponent<ContactLog>();
        // The chibi overlaps the enemy: the enemy logs one enter and no stays, so later contacts
        // are ignored, while the wall keeps reporting stays.
        PlayerLoop.Run(0.1f);
        Assert.Equal(new[] { "enter chibi" }, log.log);
        Assert.Contains("stay chibi", wallLog.log);
    }

    [Fact]
    public void CylindricalRollerRaisesTheSpinCap()
    {
        var roller = Body("roller", Vector3.zero, "Untagged");
        roller.AddComponent<CylindricalRollerScript>();
        PlayerLoop.Frames(1);
        // The spin cap is raised to 50 within the first frame.
        Assert.Equal(50f, roller.GetComponent<Rigidbody>().maxAngularVelocity);
    }

    [Fact]
    public void DelayedUnfreezeDropsThePlatformAfterThePlayerSteppedOn()
    {
        var platform = Make("platform", Vector3.zero);
        var rb = platform.AddComponent<Rigidbody>();
        Trigger<BoxCollider>(platform).size = new Vector3(2, 2, 2);
        platform.AddComponent<DelayedUnfreezeScript>();
        // Before anyone steps on it, the platform is frozen in place and has no gravity.
        PlayerLoop.Frames(2);
        Assert.Equal(RigidbodyConstraints.FreezeAll, rb.constraints);
        Assert.False(rb.useGravity);
        var player = Body("player", new Vector3(0, 0.5f, 0), "Player");
        // Once the player stands in it, it still holds at 0.2 s and drops by 0.4 s, free to move
        // only vertically.
        PlayerLoop.Run(0.2f);
        Assert.False(rb.useGravity);
        PlayerLoop.Run(0.2f);
        Assert.True(rb.useGravity);
        Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation, rb.constraints);
        // With the player gone, gravity is off again within 0.1 s.
        player.transform.position = new Vector3(10, 0, 0);
        PlayerLoop.Run(0.1f);
        Assert.False(rb.useGravity);
    }

    [Fact]
    public void PlayerContactDestroysTheObjectOrTheChosenOne()
    {
        var crate = Make("crate", Vector3.zero);
        crate.AddComponent<BoxCollider>();
        crate.AddComponent<DestroyOnPlayerCollision>();
        var door = new GameObject("door");
        var plate = Make("plate", new Vector3(5, 0, 0));
        Trigger<BoxCollider>(plate);
        var once = Add<DestroySelectedGO_OnCollision>(plate, d => d.objectToBeDestroyed = door);
        var other = Body("other", new Vector3(5, 0.5f, 0), "Enemy");
        // An Enemy-tagged body on the plate leaves the door standing.
        PlayerLoop.Run(0.1f);
        Assert.True(door != null);
        Body("player", new Vector3(0, 0.5f, 0), "Player");
        // Retagged Player, the body is moved off and back so a fresh enter arrives with the new
        // tag; the plate then destroys the door and itself, and the player landing on the crate
        // destroys the crate.
        other.tag = "Player";
        other.transform.position = new Vector3(20, 0, 0);
        PlayerLoop.Run(0.1f);
        other.transform.position = new Vector3(5, 0.5f, 0);
        PlayerLoop.Run(0.1f);
        Assert.True(crate == null);
        Assert.True(door == null);
        Assert.True(once == null);
    }

    [Fact]
    public void FluidPlatformSinksUnderThePlayerAndRisesBack()
    {
        var fluid = Make("fluid", Vector3.zero);
        Trigger<BoxCollider>(fluid);
        Add<FlyingPalace_Fluid_Behavior>(fluid, f => { f.maxSinkage = 0.5f; f.sinkRate = 0.1f; });
        var player = Body("player", new Vector3(0, 0.5f, 0), "Player");
        // After 0.5 s under the player, the fluid rests near -0.5, its maxSinkage.
        PlayerLoop.Run(0.5f);
        Assert.InRange(fluid.transform.position.y, -0.55f, -0.45f);
        // Once the player leaves, it rises back to between -0.01 and 0.5.
        player.transform.position = new Vector3(10, 0, 0);
        PlayerLoop.Run(0.2f);
        Assert.InRange(fluid.transform.position.y, -0.01f, 0.5f);
    }

    [Fact]
    public void HopScriptHopsWithAnImpulse()
    {
        var hopper = Body("hopper", Vector3.zero, "Untagged");
        hopper.AddComponent<HopScript>();
        // No hop before 0.45 s; by 0.55 s an impulse gives an upward speed of 8 to 12.
        PlayerLoop.Run(0.45f);
        Assert.Equal(0f, hopper.GetComponent<Rigidbody>().velocity.y);
        PlayerLoop.Run(0.1f);
        Assert.InRange(hopper.GetComponent<Rigidbody>().velocity.y, 8f, 12f);
    }

    [Fact]
    public void GravityZoneLightensThePlayerWhileInside()
    {
        var zone = Make("zone", Vector3.zero);
        Trigger<BoxCollider2D>(zone);
        zone.AddComponent<Jetman_GravityZone_Script>();
        var player = Body2D("jetman", new Vector3(0.5f, 0, 0), "Player");
        var rb = player.GetComponent<Rigidbody2D>();
        // Inside the zone gravityScale is 0.2; after leaving it is 1 again.
        PlayerLoop.Run(0.1f);
        Assert.Equal(0.2f, rb.gravityScale);
        player.transform.position = new Vector3(10, 0, 0);
        PlayerLoop.Run(0.1f);
        Assert.Equal(1f, rb.gravityScale);
    }

    [Fact]
    public void JetmanProjectileFliesAlongItsTurnedRightAndDiesOnGeometry()
    {
        var prefab = PlayerLoop.Prefab("shot");
        prefab.AddComponent<Jetman_Projectile_Movement_Script>();
        Trigger<BoxCollider2D>(prefab);
        prefab.AddComponent<Rigidbody2D>();
        var shot = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        // In 0.1 s from the origin, unrotated, the shot moves 0.75 along -y with no x drift.
        PlayerLoop.Run(0.1f);
        Assert.Equal(0f, shot.transform.position.x, 3);
        Assert.Equal(-0.75f, shot.transform.position.y, 3);
        // Touching a LevelGeometry-tagged collider destroys the shot.
        var wall = Make("wall", new Vector3(0, -2, 0));
        wall.tag = "LevelGeometry";
        wall.AddComponent<BoxCollider2D>();
        PlayerLoop.Run(0.2f);
        Assert.True(shot == null);
    }

    [Fact]
    public void RadialProjectilesFireARingOnceAndSwitchOff()
    {
        var shot = Shot("orb");
        var ring = Add<LD40_2D_RadialProjectilesScript>(new GameObject("boss"), r =>
        {
            r.Projectile1 = shot; r.circleDivisions = 4; r.projectileForce = 2f; r.height = 1f;
        });
        // Four divisions split the circle into 90-degree steps, so clones fly along +z, +x, -z and
        // -x at projectileForce 2, spawned at height 1; the ring fires during AddComponent and the
        // script disables itself.
        var shots = Named("orb(Clone)");
        Assert.Equal(4, shots.Length);
        Assert.False(ring.enabled);
        var velocities = System.Array.ConvertAll(shots, s => s.GetComponent<Rigidbody>().velocity);
        Assert.Contains(new Vector3(0, 0, 2), velocities);
        Assert.Contains(new Vector3(2, 0, 0), velocities);
        Assert.Contains(new Vector3(0, 0, -2), velocities);
        Assert.Contains(new Vector3(-2, 0, 0), velocities);
        Assert.Equal(1f, shots[0].position.y);
    }

    [Fact]
    public void EnvironmentDestructionRemovesDestructiblesItTouches()
    {
        var fire = Body2D("fire", Vector3.zero, "Untagged");
        Trigger<BoxCollider2D>(fire);
        fire.AddComponent<LD40_EnvironmentDestructionScript>();
        var hut = Make("hut", new Vector3(0.5f, 0, 0));
        hut.tag = "DestructibleTag";
        hut.AddComponent<BoxCollider2D>();
        var rock = Make("rock", new Vector3(-0.5f, 0, 0));
        rock.AddComponent<BoxCollider2D>();
        // Only the touched object tagged DestructibleTag is destroyed; the untagged rock stays.
        PlayerLoop.Run(0.1f);
        Assert.True(hut == null);
        Assert.True(rock != null);
    }

    [Fact]
    public void HomingHeadsForBunnymansSecondChild()
    {
        var bunny = new GameObject("Bunnyman");
        Make("a", new Vector3(-5, 0, 0)).transform.SetParent(bunny.transform);
        Make("b", new Vector3(0, 4, 0)).transform.SetParent(bunny.transform);
        var missile = Body2D("missile", Vector3.zero, "Untagged");
        missile.AddComponent<LD40_HomingScript>();
        // The missile heads for Bunnyman's second child at (0,4,0), straight up, at unit speed
        // (0,1), not for the first child at (-5,0,0).
        PlayerLoop.Frames(2);
        Assert.Equal(new Vector2(0, 1), missile.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void ShooterFiresAtTheRememberedTargetWithPauses()
    {
        var shot = Shot("pot");
        var chibi = new GameObject("ChibiCaldavel_Prefab");
        var target = Body2D("target", new Vector3(0, 3, 0), "Player");
        target.layer = LayerMask.NameToLayer("Player");
        // The target is a child of the object named ChibiCaldavel_Prefab.
        target.transform.SetParent(chibi.transform);
        Add<LD40_Shooter_Script>(new GameObject("shooter"), s =>
        {
            s.enemyProjectile = shot; s.myLayerMask = PlayerLayerMask(); s.fireRate = 0.5f; s.projectileForce = 2f;
        });
        // No shot in the first 2.9 s; one by 3.1 s, moving (0,2): force 2 toward the target 3
        // units above.
        PlayerLoop.Run(2.9f);
        Assert.Empty(Named("pot(Clone)"));
        PlayerLoop.Run(0.2f);
        var shots = Named("pot(Clone)");
        Assert.Single(shots);
        Assert.Equal(new Vector2(0, 2), shots[0].GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void LadderRungIsSolidOnlyWhileThePlayerIsAbove()
    {
        var rung = Make("rung", Vector3.zero);
        var col = rung.AddComponent<BoxCollider>();
        rung.AddComponent<LadderRungScript>();
        var player = Make("Caldavel", new Vector3(0, -1, 0));
        // For the first 2 s the rung collider stays off with the player below; then it is on with
        // the player named Caldavel at y 1 and off again at y 3.
        PlayerLoop.Run(2.1f);
        Assert.False(col.enabled);
        player.transform.position = new Vector3(0, 1, 0);
        PlayerLoop.Frames(1);
        Assert.True(col.enabled);
        player.transform.position = new Vector3(0, 3, 0);
        PlayerLoop.Frames(1);
        Assert.False(col.enabled);
    }

    [Fact]
    public void LadderRungGivenIts2DColliderSwitchesItToo()
    {
        var rung = Make("rung", Vector3.zero);
        var col = rung.AddComponent<BoxCollider2D>();
        // Given rungCollider2D, the script switches that collider, here for the object named
        // ChibiCaldavel_Prefab.
        Add<LadderRungScript>(rung, r => r.rungCollider2D = col);
        var player = Make("ChibiCaldavel_Prefab", new Vector3(0, -1, 0));
        PlayerLoop.Run(2.1f);
        Assert.False(col.enabled);
        player.transform.position = new Vector3(0, 1, 0);
        PlayerLoop.Frames(1);
        Assert.True(col.enabled);
    }

    [Fact]
    public void MovementLerpSwingsTheBodyToAndFro()
    {
        var body = Body("swing", Vector3.zero, "Untagged");
        Add<Movement_Lerp_Script>(body, m => { m.speed = 0.5f; m.moveForceX = 2f; });
        var rb = body.GetComponent<Rigidbody>();
        // The velocity is set to moveForceX one way and then the other: +2 at 0.07 s, -2 by 0.15
        // s.
        PlayerLoop.Run(0.07f);
        Assert.Equal(new Vector3(2, 0, 0), rb.velocity);
        PlayerLoop.Run(0.08f);
        Assert.Equal(new Vector3(-2, 0, 0), rb.velocity);
    }

    [Fact]
    public void MovingPlatformsCarryWhatStandsInTheirTrigger()
    {
        var ride = new GameObject("ride");
        var platform = Make("Carpet", Vector3.zero);
        platform.tag = "MovingPlatform";
        platform.transform.SetParent(ride.transform);
        Trigger<BoxCollider>(platform);
        Trigger<BoxCollider2D>(platform);
        var walker = Body("walker", new Vector3(0.5f, 0, 0), "Player");
        walker.AddComponent<Moving_Platform_Script>();
        var chibi = Body2D("chibi", new Vector3(0.5f, 0, 0), "Player");
        chibi.AddComponent<Moving_Platform_2D_Script>();
        var bomb = Body2D("bomb", new Vector3(-0.5f, 0, 0), "Untagged");
        bomb.AddComponent<Moving_Platform_2D_BombVersion_Script>();
        // The 3D walker is parented to the platform's parent, ride, while the 2D chibi and bomb
        // are parented to the platform itself, and the static onCarpet flag is set.
        PlayerLoop.Run(0.1f);
        Assert.Equal(ride.transform, walker.transform.parent);
        Assert.Equal(platform.transform, chibi.transform.parent);
        Assert.Equal(platform.transform, bomb.transform.parent);
        Assert.True(Moving_Platform_2D_Script.onCarpet);
        // Leaving the trigger clears every parent.
        walker.transform.position = chibi.transform.position = bomb.transform.position = new Vector3(9, 0, 0);
        PlayerLoop.Run(0.1f);
        Assert.Null(walker.transform.parent);
        Assert.Null(chibi.transform.parent);
        Assert.Null(bomb.transform.parent);
        // A second platform passing over them and on does not take them off the one they stand on.
        var lift = Make("lift", new Vector3(20, 0, 0));
        lift.tag = "MovingPlatform";
        Trigger<BoxCollider2D>(lift);
        // Both 2D bodies start on lift; passing overlaps them and then moves away, and they keep
        // lift as their parent.
        chibi.transform.position = bomb.transform.position = new Vector3(19.8f, 0, 0);
        PlayerLoop.Run(0.1f);
        var passing = Make("passing", new Vector3(19.5f, 0, 0));
        passing.tag = "MovingPlatform";
        Trigger<BoxCollider2D>(passing);
        PlayerLoop.Run(0.1f);
        passing.transform.position = new Vector3(30, 0, 0);
        PlayerLoop.Run(0.1f);
        Assert.Equal(lift.transform, chibi.transform.parent);
        Assert.Equal(lift.transform, bomb.transform.parent);
    }

    [Fact]
    public void OneWayPlatformLetsThePlayerThrough()
    {
        var platform = Make("platform", Vector3.zero);
        var solid = platform.AddComponent<BoxCollider>();
        Trigger<BoxCollider>(platform).size = new Vector3(1, 3, 1);
        platform.AddComponent<OneWayPlatformScript>();
        // Solid and trigger collider share the object; with the player below, the solid one is off
        // so the player can rise through.
        var player = Body("player", new Vector3(0, -1.5f, 0), "Player");
        PlayerLoop.Run(0.1f);
        Assert.False(solid.enabled);
        // With the player above, the solid collider is back on.
        player.transform.position = new Vector3(0, 5, 0);
        PlayerLoop.Run(0.1f);
        Assert.True(solid.enabled);
    }

    [Fact]
    public void PushWallCheckerKnowsWhenTheDungeonWalkerStandsThere()
    {
        var spot = Make("spot", Vector3.zero);
        Trigger<BoxCollider>(spot);
        var checker = spot.AddComponent<PushWall_PositionChecker_Script>();
        var walker = Body("DungeonWalker_Player", Vector3.zero, "Player");
        // The flag follows the body named DungeonWalker_Player in and out of the trigger.
        PlayerLoop.Run(0.05f);
        Assert.True(checker.playerAtPushWallPosition);
        walker.transform.position = new Vector3(3, 0, 0);
        PlayerLoop.Run(0.05f);
        Assert.False(checker.playerAtPushWallPosition);
    }

    [Fact]
    public void RemoveColliderAfterTimeDisablesTheColliderAfter200Frames()
    {
        var go = new GameObject("blast");
        var col = go.AddComponent<SphereCollider>();
        var s = go.AddComponent<RemoveColliderAfterTime>();
        // Counted in frames, not time: still on after 195 frames, and off with the script disabled
        // by 205.
        PlayerLoop.Frames(195);
        Assert.True(col.enabled);
        PlayerLoop.Frames(10);
        Assert.False(col.enabled);
        Assert.False(s.enabled);
    }

    [Fact]
    public void SetInitialVelocityLaunchesAlongUp()
    {
        var go = Body2D("leaf", Vector3.zero, "Untagged");
        // Rotated -90 degrees about z, transform.up points along +x, so speed 3 gives (3, 0).
        go.transform.rotation = Quaternion.Euler(0, 0, -90);
        go.AddComponent<SetInitialVelocity_2D>().speed = 3f;
        PlayerLoop.Frames(1);
        Assert.Equal(new Vector2(3, 0), go.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void SpawnWithinCollider2DSpawnsInsideThePolygonEachStep()
    {
        var area = new GameObject("area");
        area.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(0, 0), new Vector2(4, 0), new Vector2(0, 4) };
        area.AddComponent<SpawnPrefabWithinCollider2D>().prefabToSpawn = PlayerLoop.Prefab("flower");
        // The triangle (0,0), (4,0), (0,4) holds points with x + y at most 4; five spawns arrive
        // in 0.1 s, one per step.
        PlayerLoop.Run(0.1f);
        var flowers = Named("flower(Clone)");
        Assert.Equal(5, flowers.Length);
        foreach (var f in flowers) Assert.True(f.position.x + f.position.y <= 4f);
    }

    [Fact]
    public void SporeGasReleasesThreeBurstsOfEight()
    {
        var gas = Shot("gas");
        Add<Spore_Gas_Script>(new GameObject("spore"), s => { s.Gas = gas; s.gasForce = 1f; });
        // The first burst of eight is out by 1.05 s and includes the diagonal (-1, 0, 1) at
        // gasForce 1, not normalised.
        PlayerLoop.Run(1.05f);
        var burst = Named("gas(Clone)");
        Assert.Equal(8, burst.Length);
        Assert.Contains(new Vector3(-1, 0, 1), System.Array.ConvertAll(burst, g => g.GetComponent<Rigidbody>().velocity));
        // A second later there are 24 clones, three bursts.
        PlayerLoop.Run(1f);
        Assert.Equal(24, Named("gas(Clone)").Length);
    }

    [Fact]
    public void StaffManFacesTheTargetAndFiresForward()
    {
        var target = Make("target", new Vector3(5, 0, 0));
        var shot = Shot("staff");
        Add<StaffManScript>(new GameObject("staffman"), s => { s.target = target.transform; s.StaffProjectile = shot; s.projectileForce = 3f; });
        // Two shots by 1.05 s; the second flies +x at force 3, toward the target at x 5.
        PlayerLoop.Run(1.05f);
        var shots = Named("staff(Clone)");
        Assert.Equal(2, shots.Length);
        Assert.Equal(new Vector3(3, 0, 0), shots[1].GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void SummonerThrowsEightSeedsAroundIt()
    {
        var seed = Shot("seed");
        Add<SummonerScript>(new GameObject("summoner"), s => s.Seed = seed);
        // Eight seeds after 1 s, one of them flying (0, 5, -1).
        PlayerLoop.Run(1f);
        var seeds = Named("seed(Clone)");
        Assert.Equal(8, seeds.Length);
        Assert.Contains(new Vector3(0, 5, -1), System.Array.ConvertAll(seeds, g => g.GetComponent<Rigidbody>().velocity));
    }

    [Fact]
    public void TeleporterMovesThePlayerToTheWaypoint()
    {
        var waypoint = Make("waypoint", new Vector3(10, 1, 20));
        var pad = Make("pad", Vector3.zero);
        Trigger<BoxCollider>(pad);
        Add<TeleporterScript>(pad, t => { t.teleportWaypoint = waypoint.transform; t.maintainX = true; });
        var player = Body("player", new Vector3(0.3f, 0, 0), "Player");
        // With maintainX the player keeps x 0.3 and y 0 and takes only the waypoint's z, 20.
        PlayerLoop.Run(0.05f);
        Assert.Equal(new Vector3(0.3f, 0, 20), player.transform.position);
    }

    [Fact]
    public void TeleporterWithoutAWaypointUsesItsCoordinates()
    {
        var pad = Make("pad", Vector3.zero);
        Trigger<BoxCollider>(pad);
        Add<TeleporterScript>(pad, t => t.destinationCoordinates = new Vector3(3, 1, 3));
        var player = Body("player", Vector3.zero, "Player");
        // With no waypoint the player goes straight to destinationCoordinates.
        PlayerLoop.Run(0.05f);
        Assert.Equal(new Vector3(3, 1, 3), player.transform.position);
    }

    [Fact]
    public void TrampolineNetOpensWhileThePlayerFallsFast()
    {
        var player = Body("Player_Field", new Vector3(0, 10, 0), "Player");
        var net = new GameObject("net");
        var col = net.AddComponent<MeshCollider>();
        net.AddComponent<TrampolineNetColliderScript>();
        // The body named Player_Field falling at 5 has the net's collider off; at rest the
        // collider is back on within 1 s.
        player.GetComponent<Rigidbody>().velocity = new Vector3(0, -5, 0);
        PlayerLoop.Run(1.05f);
        Assert.False(col.enabled);
        player.GetComponent<Rigidbody>().velocity = Vector3.zero;
        PlayerLoop.Run(1f);
        Assert.True(col.enabled);
    }

    [Fact]
    public void TurretFiresFromItsFirstChildAndFacesTheTarget()
    {
        var target = Make("target", new Vector3(0, 0, -10));
        var turret = new GameObject("turret");
        Make("muzzle", new Vector3(0, 1, 0)).transform.SetParent(turret.transform);
        var shot = Shot("bolt");
        Add<TurretScript>(turret, t => { t.TurretProjectile = shot; t.fireRate = 1f; t.propulsionForce = 2f; t.repeating = true; t.facePlayer = true; t.target = target.transform; });
        // The muzzle child sits at y 1; three bolts come out in 0.5 s, the third flying (0, 0, -2)
        // toward the target on -z.
        PlayerLoop.Run(0.5f);
        var bolts = Named("bolt(Clone)");
        Assert.Equal(3, bolts.Length);
        Assert.Equal(new Vector3(0, 0, -2), bolts[2].GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void VibrateWhenSlappedShakesThenRests()
    {
        var bush = Make("bush", new Vector3(1, 0, 0));
        Trigger<BoxCollider>(bush);
        bush.AddComponent<VibrateWhenSlapped>();
        var slap = Body("slap", new Vector3(1, 0, 0), "PlayerProjectileTag");
        var xs = new List<float>();
        for (int i = 0; i < 6; i++)
        {
            PlayerLoop.Frames(1);
            xs.Add(bush.transform.position.x);
        }
        // While the slap overlaps, the bush is seen 0.06 either side of x 1.
        Assert.Contains(0.94f, xs);
        Assert.Contains(1.06f, xs);
        // With the slap gone, it settles back at exactly (1, 0, 0).
        Object.Destroy(slap);
        PlayerLoop.Run(0.5f);
        Assert.Equal(new Vector3(1, 0, 0), bush.transform.position);
        // Switched off mid-shake and on again, it rests where it rested.
        var again = Body("slap", new Vector3(1, 0, 0), "PlayerProjectileTag");
        PlayerLoop.Frames(3);
        var shake = bush.GetComponent<VibrateWhenSlapped>();
        shake.enabled = false;
        Object.Destroy(again);
        PlayerLoop.Frames(1);
        shake.enabled = true;
        float min, max;
        // Over 60 sampled frames x never leaves 1.
        Sweep(60, () => bush.transform.position.x, out min, out max);
        Assert.Equal(1f, min);
        Assert.Equal(1f, max);
    }

    [Fact]
    public void WarpWaterRisesWhileThePlayerIsIn()
    {
        var water = Make("water", Vector3.zero);
        Trigger<BoxCollider>(water);
        Make("sprite", Vector3.zero).transform.SetParent(water.transform);
        Add<WarpWaterScript>(water, w => { w.movementSpeed = 0.25f; w.targetYPosition = 1f; });
        var player = Body("player", Vector3.zero, "Player");
        // With the player inside, the child sprite reaches targetYPosition 1 within 10 frames, and
        // is back at 0 within 10 frames after the player leaves.
        PlayerLoop.Frames(10);
        Assert.Equal(1f, water.transform.GetChild(0).position.y);
        player.transform.position = new Vector3(5, 0, 0);
        PlayerLoop.Frames(10);
        Assert.Equal(0f, water.transform.GetChild(0).position.y);
    }

    [Fact]
    public void WaveAttackLaunchesRowsOfProjectiles()
    {
        var shot = Shot("wave");
        Add<WaveAttackScript>(Make("wave", new Vector3(0, 0, 0)), w =>
        {
            w.Projectile1 = w.Projectile2 = w.Projectile3 = w.Projectile4 = w.Projectile5 = w.Projectile6 = shot;
            w.Projectile7 = w.Projectile8 = w.Projectile9 = w.Projectile10 = w.Projectile11 = shot;
            w.projectileQuantity = 5;
        });
        // Eleven projectile slots hold one prefab; projectileQuantity 5 gives ten clones in 0.6 s,
        // each with x within ±4 and forward z speed 1.2 to 6.
        PlayerLoop.Run(0.6f);
        var shots = Named("wave(Clone)");
        Assert.Equal(10, shots.Length);
        foreach (var s in shots)
        {
            Assert.InRange(s.position.x, -4f, 4f);
            Assert.InRange(s.GetComponent<Rigidbody>().velocity.z, 1.2f, 6f);
        }
    }

    [Fact]
    public void WobbleOnCollisionWobblesForFiveSeconds()
    {
        var plant = Make("plant", Vector3.zero);
        Trigger<BoxCollider>(plant);
        var wobble = plant.AddComponent<SpriteWobbleScript>();
        wobble.enabled = false;
        plant.AddComponent<WobbleOnCollision>();
        Body("player", Vector3.zero, "Player");
        // Contact with the player enables the wobble, off again 5 s later.
        PlayerLoop.Run(0.1f);
        Assert.True(wobble.enabled);
        PlayerLoop.Run(5f);
        Assert.False(wobble.enabled);
    }

    [Fact]
    public void WorldMapEdgeWrapsTheAirship()
    {
        var edge = Make("edge", new Vector3(60, 0, 0));
        edge.AddComponent<BoxCollider>().size = new Vector3(2, 100, 200);
        edge.AddComponent<WorldMap_LoopingWarp>();
        var ship = Body("Airship_Root", new Vector3(60, 5, 10), "Player");
        // Entering the edge at x 60 moves the ship from (60, 5, 10) to (40, 5, 90): y is kept, x
        // and z change.
        PlayerLoop.Run(0.05f);
        Assert.Equal(new Vector3(40, 5, 90), ship.transform.position);
    }

    // The leader moves, stops, and is then carried away: the point recorded is where it was.
    [Fact]
    public void FollowerPositionsRecordAPointBehindAMovingBody()
    {
        var leader = Body("leader", Vector3.zero, "Player");
        var trail = leader.AddComponent<FollowerPositionsCreator>();
        var rb = leader.GetComponent<Rigidbody>();
        rb.velocity = new Vector3(2, 0, 0);
        PlayerLoop.Run(0.2f);
        rb.velocity = Vector3.zero;
        PlayerLoop.Run(1.1f);
        leader.transform.position = new Vector3(5, 0, 0);
        PlayerLoop.Run(0.5f);
        // followerPosition1 lies at x 0.3 to 0.5, a point behind the 0.4 reached at 2 per second
        // over 0.2 s, with y at -1.
        Assert.InRange(trail.followerPosition1.x, 0.3f, 0.5f);
        Assert.Equal(-1f, trail.followerPosition1.y);
    }
}
