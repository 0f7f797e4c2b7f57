/*
 * Exercises the damage, death and ground-check scripts by putting colliders against each other,
 * running the clock, and then reading health values, colours, spawned clones and destroyed
 * objects. Hits come from bodies tagged PlayerProjectileTag or BombTag, made with Body or Body2D
 * so they carry a rigidbody. HitAgain separates a shot and brings it back, so the second contact
 * counts as a fresh hit and not as the same contact continuing. Prefab fields are filled with
 * PlayerLoop.Prefab objects, and spawning is checked by looking up their "(Clone)" names.
 * Destroyed objects are tested with == null, which Unity's object equality makes true once an
 * object is destroyed.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// Hit points, gore and followers.
public class HealthScriptTests : GameTest
{
    static GameObject Hit(Vector3 at) { return Body("shot", at, "PlayerProjectileTag"); }

    // Moves the shot away for one step and back, so the next step is a new hit.
    static void HitAgain(GameObject shot)
    {
        Vector3 at = shot.transform.position;
        // Fifty units clears every collider in these tests, and 0.05 s on each side gives the exit
        // and the new entry a step each.
        shot.transform.position = at + new Vector3(50, 0, 0);
        PlayerLoop.Run(0.05f);
        shot.transform.position = at;
        PlayerLoop.Run(0.05f);
    }

    [Fact]
    public void SidescrollerGroundCheckFindsGroundAndWalls()
    {
        var player = Make("chibi", Vector3.zero);
        player.layer = LayerMask.NameToLayer("Player");
        // The capsule spans y −0.5 to 0.5 and x −0.25 to 0.25; mask 1 is the Default layer, where
        // the ground and wall are.
        player.AddComponent<CapsuleCollider2D>().size = new Vector2(0.5f, 1f);
        Add<Check_If_Grounded_Sidescroller>(player, c => c.myLayerMask = 1);
        // A unit box centred at −0.3 has its top at 0.2, reaching up into the lower half of the
        // capsule.
        var ground = Make("ground", new Vector3(0, -0.3f, 0));
        ground.AddComponent<BoxCollider2D>();
        PlayerLoop.Frames(1);
        Assert.True(Check_If_Grounded_Sidescroller.isGrounded_Sidescroller);
        ground.SetActive(false);
        PlayerLoop.Frames(2);
        Assert.False(Check_If_Grounded_Sidescroller.isGrounded_Sidescroller);
        // The wall's right face at −0.1 sits 0.15 left of the capsule's edge, so only the west
        // flag is set.
        var wall = Make("wall", new Vector3(-0.6f, 0.5f, 0));
        wall.AddComponent<BoxCollider2D>();
        PlayerLoop.Frames(1);
        Assert.True(Check_If_Grounded_Sidescroller.westSideHit2D);
        Assert.False(Check_If_Grounded_Sidescroller.eastSideHit2D);
    }

    [Fact]
    public void NavmeshFollowerRunsWhenFarWalksWhenNearAndFliesWhenOutOfReach()
    {
        Ground(0f);
        var leader = Body("leader", new Vector3(6, 0, 0), "Player");
        leader.layer = LayerMask.NameToLayer("Player");
        var follower = new GameObject("follower");
        // Kept inactive while the chase is set up; the flying chase starts disabled so only the
        // navmesh chase runs at first.
        follower.SetActive(false);
        follower.AddComponent<CapsuleCollider>();
        follower.AddComponent<Rigidbody>();
        follower.AddComponent<NavMeshAgent>();
        follower.AddComponent<Follower_Chase_Flying>().enabled = false;
        var chase = follower.AddComponent<Navmesh_Chase_Follower>();
        chase.detectionRadius = 10f; chase.detectionLayer = 1 << leader.layer; chase.walkSpeed = 1f; chase.runSpeed = 4f;
        follower.SetActive(true);
        PlayerLoop.Frames(1);
        // On the first frame the collider is off, the body is kinematic, and the leader 6 units
        // away gets run speed 4.
        Assert.False(follower.GetComponent<CapsuleCollider>().enabled);
        Assert.Equal(4f, follower.GetComponent<NavMeshAgent>().speed);
        Assert.True(follower.GetComponent<Rigidbody>().isKinematic);
        PlayerLoop.Run(1f);
        // After a second of closing in, the follower drops to walk speed 1 and is between 3 and 6
        // on x.
        Assert.Equal(1f, follower.GetComponent<NavMeshAgent>().speed);
        Assert.InRange(follower.transform.position.x, 3f, 6f);
        leader.transform.position = new Vector3(6, 5, 0);
        PlayerLoop.Run(0.8f);
        Assert.True(chase.enabled);
        PlayerLoop.Run(0.1f);
        // Raised 5 units, the leader is out of reach; the handover comes between 0.8 and 0.9 s,
        // turning off the chase and agent and turning on the flying chase.
        Assert.False(chase.enabled);
        Assert.False(follower.GetComponent<NavMeshAgent>().enabled);
        Assert.True(follower.GetComponent<Follower_Chase_Flying>().enabled);
    }

    [Fact]
    public void BlockGlowsTowardTheTargetAndBreaksOnTheLastHit()
    {
        var block = new GameObject("block");
        var rend = block.AddComponent<MeshRenderer>();
        Trigger<BoxCollider>(block);
        Add<BlockHealthScript>(block, b =>
        {
            b.health = 3; b.initalEmissionColor = Color.black; b.targetEmissionColor = Color.white;
            b.Blood = PlayerLoop.Prefab("blood"); b.Giblet = PlayerLoop.Prefab("gib"); b.gibQuantity = 2;
        });
        var shot = Hit(Vector3.zero);
        PlayerLoop.Run(0.05f);
        // Out of health 3, one hit gives mid grey, the second full white, and the third destroys
        // the block and spawns gibQuantity gibs.
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), rend.material.GetColor("_EmissionColor"));
        HitAgain(shot);
        Assert.Equal(Color.white, rend.material.GetColor("_EmissionColor"));
        HitAgain(shot);
        Assert.True(block == null);
        Assert.Equal(2, Named("gib(Clone)").Length);
    }

    [Fact]
    public void LD40EnemyFlashesOnHitsAndBleedsOut()
    {
        var enemy = Make("HorizontalFish", new Vector3(1, 0, 0));
        var sr = enemy.AddComponent<SpriteRenderer>();
        sr.color = Color.green;
        Trigger<BoxCollider2D>(enemy);
        var health = Add<LD40_Enemy_Health>(enemy, e => { e.health = 2; e.swordExplosion = PlayerLoop.Prefab("spark"); e.blood = PlayerLoop.Prefab("blood"); });
        var sword = Body2D("sword", new Vector3(1, 0, 0), "PlayerProjectileTag");
        PlayerLoop.Run(0.05f);
        Assert.Equal(1, health.health);
        // Health 2 drops to 1; the sprite flashes white and a spark clone appears at once.
        Assert.Equal(Color.white, sr.color);
        Assert.NotNull(GameObject.Find("spark(Clone)"));
        PlayerLoop.Run(0.3f);
        // The flash lasts under 0.35 s, after which the sprite is back to green.
        Assert.Equal(Color.green, sr.color);
        PlayerLoop.Run(0.25f);
        Assert.True(sword == null);
        Body2D("sword", new Vector3(1, 0, 0), "PlayerProjectileTag");
        PlayerLoop.Run(0.05f);
        Assert.True(enemy == null);
        // Blood spawns half a unit above the enemy's position.
        Assert.Equal(new Vector3(1, 0.5f, 0), GameObject.Find("blood(Clone)").transform.position);
    }

    [Fact]
    public void LD40BombKillsANormalEnemyAndHurtsABoss()
    {
        var enemy = Make("crab", Vector3.zero);
        enemy.AddComponent<SpriteRenderer>();
        Trigger<BoxCollider2D>(enemy);
        Add<LD40_Enemy_Health>(enemy, e => { e.blood = PlayerLoop.Prefab("blood"); });
        var boss = Make("boss", new Vector3(10, 0, 0));
        boss.AddComponent<SpriteRenderer>();
        Trigger<BoxCollider2D>(boss);
        var bossHealth = Add<LD40_Enemy_Health>(boss, e => { e.isBoss = true; e.health = 25; });
        Body2D("bomb", Vector3.zero, "BombTag");
        Body2D("bomb", new Vector3(10, 0, 0), "BombTag");
        PlayerLoop.Run(0.05f);
        Assert.True(enemy == null);
        // One bomb kills a normal enemy outright, but takes only 10 from the boss's 25.
        Assert.Equal(15, bossHealth.health);
    }

    [Fact]
    public void OceanWaveBobsOnScreenAndBrightensWhenTouched()
    {
        var wave = Make("wave", Vector3.zero);
        var sr = wave.AddComponent<SpriteRenderer>();
        wave.AddComponent<Animator>();
        Trigger<BoxCollider2D>(wave);
        Add<OceanWaveScript>(wave, o => { o.color1 = Color.blue; o.travelDistance = 0.5f; o.travelSpeed = 0.1f; });
        PlayerLoop.Frames(1);
        // On the first frame the colour is black, not color1.
        Assert.Equal(Color.black, sr.color);
        float top = 0f;
        for (int i = 0; i < 40; i++) { PlayerLoop.Frames(1); top = Mathf.Max(top, wave.transform.position.y); }
        // With travelDistance 0.5, the highest point over 40 frames lands between 0.5 and 0.65.
        Assert.InRange(top, 0.5f, 0.65f);
        Assert.InRange(wave.transform.position.y, -0.15f, 0.65f);
        Body2D("player", wave.transform.position, "Player");
        PlayerLoop.Run(0.05f);
        // Touching the player sets the sprite to color1.
        Assert.Equal(Color.blue, sr.color);
    }

    [Fact]
    public void GibFliesSlowsSticksAndSplashes()
    {
        var prefab = Shot("gib");
        prefab.AddComponent<BoxCollider>();
        prefab.AddComponent<Animator>();
        var g = prefab.AddComponent<GibScript>();
        g.destroyOnCollision = true; g.destroyTime = 1f; g.splashOnDeath = true; g.splashPrefab = PlayerLoop.Prefab("splash");
        g.dripOn = true; g.Droplet = PlayerLoop.Prefab("drip"); g.moveBackBool = true; g.moveBackSpeed = 0.1f;
        // Spawned 5 units up, clear of anything to hit.
        var gib = Object.Instantiate(prefab, new Vector3(0, 5, 0), Quaternion.identity);
        PlayerLoop.Frames(1);
        Assert.InRange(gib.GetComponent<Rigidbody>().velocity.y, 4f, 15f);
        PlayerLoop.Run(0.5f);
        Assert.Equal(10f, gib.GetComponent<Rigidbody>().drag);
        Assert.NotEmpty(Named("drip(Clone)"));
        // Ground is placed right where the gib is, so the next step is a collision.
        var ground = Make("ground", gib.transform.position);
        ground.AddComponent<BoxCollider>();
        PlayerLoop.Run(0.05f);
        // On landing, the rigidbody is removed and the animation freezes.
        Assert.Null(gib.GetComponent<Rigidbody>());
        Assert.Equal(0f, gib.GetComponent<Animator>().speed);
        float z = gib.transform.position.z;
        PlayerLoop.Run(0.5f);
        // moveBackBool keeps pushing the stuck gib along +z.
        Assert.True(gib.transform.position.z > z);
        PlayerLoop.Run(0.5f);
        // destroyTime of 1 s ends it and, with splashOnDeath set, leaves a splash clone.
        Assert.True(gib == null);
        Assert.NotNull(GameObject.Find("splash(Clone)"));
    }

    [Fact]
    public void CloakedWitchShedsHerCloakWhenBeaten()
    {
        var witch = Body("witch", Vector3.zero, "Enemy");
        Object.Destroy(witch.GetComponent<BoxCollider>());
        // The box collider is swapped for a sphere trigger.
        Trigger<SphereCollider>(witch);
        var body = new GameObject("body");
        var emerged = new GameObject("emerged");
        emerged.SetActive(false);
        var bodySr = body.AddComponent<SpriteRenderer>();
        var headSr = new GameObject("head").AddComponent<SpriteRenderer>();
        Add<CloakedWitchHealthScript>(witch, w =>
        {
            w.health = 1; w.Body = body; w.EmergedWitch = emerged; w.bodySpRend = bodySr; w.headSpRend = headSr;
            w.Blood = PlayerLoop.Prefab("blood"); w.Giblet = PlayerLoop.Prefab("gib"); w.Husk = PlayerLoop.Prefab("husk");
        });
        var shot = Hit(new Vector3(0, 0, 0.2f));
        // Kinematic, so the shot stays at z 0.2 inside the sphere.
        shot.GetComponent<Rigidbody>().isKinematic = true;
        PlayerLoop.Run(0.05f);
        // With health 1, the first hit only tints the head yellow.
        Assert.Equal(new Color(1, 1, 0, 1), headSr.color);
        HitAgain(shot);
        Assert.True(emerged.activeSelf);
        Assert.True(body == null);
        Assert.NotNull(GameObject.Find("husk(Clone)"));
        // The second hit activates the emerged witch, destroys the body, leaves a husk and stops
        // collisions; the witch herself is gone within 0.15 s.
        Assert.False(witch.GetComponent<Rigidbody>().detectCollisions);
        PlayerLoop.Run(0.15f);
        Assert.True(witch == null);
    }
}
