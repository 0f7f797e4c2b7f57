/*
 * Puts the Poolman, FlatTop and Jacket enemies through their timed states. Each test sets health
 * flags or places nodes, walls and projectiles next to the enemy, then reads velocity, facing,
 * active colliders and the animator's ModeNumber and AnimNumber. Parts and Jacket build the shared
 * set of components these enemies use, and callers keep an enemy inactive while wiring it so its
 * behaviour starts with its fields set.
 */
using UnityEngine;
using Xunit;

// The side-scroller's Poolman and FlatTop enemies.
public class ChibiEnemyTests : GameTest
{
    // The parts a chibi enemy is built of, on the given object.
    static void Parts(GameObject go)
    {
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Animator>();
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<CapsuleCollider2D>();
        go.AddComponent<LD41_Enemy_Health>();
        // The hazard becomes child 0; the Poolman test reads and toggles it by that index.
        new GameObject("hazard").transform.SetParent(go.transform);
    }

    static Animator Anim(GameObject go) { return go.GetComponent<Animator>(); }

    [Fact]
    public void PoolmanRisesPatrolsTurnsAtNodesAndRespawnsAfterMelting()
    {
        var prefab = PlayerLoop.Prefab("poolman");
        Parts(prefab);
        prefab.AddComponent<ChibiPoolman_Behavior>();
        var spawn = Make("spawn", new Vector3(-5, 0, 0));
        // This facing of −1 is the one a respawned Poolman starts with.
        spawn.AddComponent<ChibiPoolman_SpawnPoint_Behavior>().facing = -1;
        var pool = Make("pool", Vector3.zero);
        pool.SetActive(false);
        Parts(pool);
        var man = pool.AddComponent<ChibiPoolman_Behavior>();
        man.speed = 5f; man.maxSpeed = 1f; man.boostY = 0f; man.poolmanPrefab = prefab; man.respawnPoint = spawn;
        pool.SetActive(true);
        // The hazard is switched off after activation so the test can see the Poolman turn it back
        // on once it has risen.
        pool.transform.GetChild(0).gameObject.SetActive(false);
        // For the first second it rises, with ModeNumber 2 and no sideways motion; by 1.8 s the
        // hazard is on and it walks at maxSpeed 1.
        PlayerLoop.Run(1f);
        Assert.Equal(2f, Anim(pool).GetFloat("ModeNumber"));
        Assert.Equal(0f, pool.GetComponent<Rigidbody2D>().velocity.x);
        PlayerLoop.Run(0.8f);
        Assert.True(pool.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(1f, pool.GetComponent<Rigidbody2D>().velocity.x);
        // A trigger named Node_1 placed where the Poolman stands turns it round: facing −1 and
        // AnimNumber 1.
        var node = Make("Node_1", pool.transform.position);
        Trigger<BoxCollider2D>(node);
        PlayerLoop.Run(0.05f);
        Assert.Equal(-1, man.facing);
        Assert.Equal(1f, Anim(pool).GetFloat("AnimNumber"));
        // Setting deadBool starts the melt (ModeNumber 3); a second later a copy of poolmanPrefab
        // stands at the spawn point with that point's facing, AnimNumber 1, ModeNumber 2 and
        // health 0.
        pool.GetComponent<LD41_Enemy_Health>().deadBool = true;
        PlayerLoop.Run(0.05f);
        Assert.Equal(3f, Anim(pool).GetFloat("ModeNumber"));
        PlayerLoop.Run(1f);
        var copy = GameObject.Find("poolman(Clone)");
        Assert.Equal(new Vector3(-5, 0, 0), copy.transform.position);
        Assert.Equal(-1, copy.GetComponent<ChibiPoolman_Behavior>().facing);
        Assert.Equal(1f, Anim(copy).GetFloat("AnimNumber"));
        Assert.Equal(2f, Anim(copy).GetFloat("ModeNumber"));
        Assert.Equal(0, copy.GetComponent<LD41_Enemy_Health>().health);
        // The prefab's own animator stays at ModeNumber 0, so the setup went to the copy only.
        Assert.Equal(0f, Anim(prefab).GetFloat("ModeNumber"));
        // The melted original destroys itself within one more second.
        PlayerLoop.Run(1f);
        Assert.True(pool == null);
    }

    [Fact]
    public void FlatTopWalksTurnsAtWallsBlastsAndMelts()
    {
        var flat = Make("flattop", Vector3.zero);
        flat.tag = "Enemy";
        flat.SetActive(false);
        Parts(flat);
        var top = flat.AddComponent<ChibiFlatTop_Behavior>();
        // A mask of 1 selects only layer 0.
        top.speed = 5f; top.maxSpeed = 1f; top.boostY = 0f; top.myLayerMask = 1;
        flat.layer = LayerMask.NameToLayer("Enemy");
        flat.SetActive(true);
        PlayerLoop.Run(0.5f);
        Assert.Equal(1f, flat.GetComponent<Rigidbody2D>().velocity.x);
        // A wall 0.8 ahead turns it to face −1 within 0.1 s, and its tag changes from Enemy to
        // Untagged.
        var wall = Make("wall", new Vector3(flat.transform.position.x + 0.8f, 0.5f, 0));
        wall.AddComponent<BoxCollider2D>();
        PlayerLoop.Run(0.1f);
        Assert.Equal(-1, top.facing);
        Assert.Equal("Untagged", flat.tag);
        Object.Destroy(wall);
        // After the wall is gone and 6 s pass it is blasting, with ModeNumber 2; deadBool then
        // switches it to melting, with ModeNumber 3.
        PlayerLoop.Run(6f);
        Assert.True(top.currentlyBlasting);
        Assert.Equal(2f, Anim(flat).GetFloat("ModeNumber"));
        flat.GetComponent<LD41_Enemy_Health>().deadBool = true;
        PlayerLoop.Run(0.05f);
        Assert.True(top.currentlyMelting);
        Assert.Equal(3f, Anim(flat).GetFloat("ModeNumber"));
    }
}

/// <summary>
/// Tests the Jacket enemy's reaction to being wounded and to a nearby player projectile by checking
/// which of its collider objects is active.
/// </summary>
public class ChibiJacketTests : GameTest
{
    /// <summary>
    /// Builds an active Jacket above a 100-unit-wide floor and hands back the standing and
    /// right-running collider objects; the left-running one is created but not returned.
    /// </summary>
    static Chibi_Jacket_Behavior Jacket(out GameObject standing, out GameObject runRight)
    {
        var jacket = Make("jacket", Vector3.zero);
        jacket.layer = LayerMask.NameToLayer("Enemy");
        jacket.SetActive(false);
        jacket.AddComponent<SpriteRenderer>();
        jacket.AddComponent<Animator>();
        jacket.AddComponent<Rigidbody2D>();
        jacket.AddComponent<CapsuleCollider2D>();
        jacket.AddComponent<LD41_Enemy_Health>();
        var j = jacket.AddComponent<Chibi_Jacket_Behavior>();
        standing = new GameObject("standing");
        runRight = new GameObject("runRight");
        j.standingCollider = standing; j.runColliderRight = runRight; j.runColliderLeft = new GameObject("runLeft");
        // projectileLayerMask holds only the PlayerProjectile layer, the layer the shot in the hop
        // test is put on.
        j.maxSpeed = 1f; j.myLayerMask = 1; j.projectileLayerMask = 1 << LayerMask.NameToLayer("PlayerProjectile");
        jacket.SetActive(true);
        Make("ground", new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider2D>().size = new Vector2(100, 1);
        return j;
    }

    [Fact]
    public void JacketSprintsForThreeSecondsWhenWounded()
    {
        GameObject standing, runRight;
        var jacket = Jacket(out standing, out runRight);
        PlayerLoop.Run(0.1f);
        Assert.True(standing.activeSelf);
        // A wound swaps the standing collider for the right-running one and sets ModeNumber 3;
        // three seconds later it stands again and the wound flag has been cleared.
        jacket.GetComponent<LD41_Enemy_Health>().publicWoundBool = true;
        PlayerLoop.Run(0.1f);
        Assert.False(standing.activeSelf);
        Assert.True(runRight.activeSelf);
        Assert.Equal(3f, jacket.GetComponent<Animator>().GetFloat("ModeNumber"));
        PlayerLoop.Run(3f);
        Assert.True(standing.activeSelf);
        Assert.False(runRight.activeSelf);
        Assert.False(jacket.GetComponent<LD41_Enemy_Health>().publicWoundBool);
    }

    [Fact]
    public void JacketHopsOverASensedProjectile()
    {
        GameObject standing, runRight;
        var jacket = Jacket(out standing, out runRight);
        PlayerLoop.Run(0.1f);
        // A shot on the PlayerProjectile layer, 2 units ahead and 1.4 up, is sensed within 0.05 s,
        // and the Jacket jumps at 9 units/s or more with ModeNumber 2.
        var shot = Make("shot", new Vector3(2, 1.4f, 0));
        shot.layer = LayerMask.NameToLayer("PlayerProjectile");
        Trigger<BoxCollider2D>(shot);
        PlayerLoop.Run(0.05f);
        Assert.True(jacket.GetComponent<Rigidbody2D>().velocity.y >= 9f);
        Assert.Equal(2f, jacket.GetComponent<Animator>().GetFloat("ModeNumber"));
    }
}
