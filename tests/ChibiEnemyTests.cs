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
        spawn.AddComponent<ChibiPoolman_SpawnPoint_Behavior>().facing = -1;
        var pool = Make("pool", Vector3.zero);
        pool.SetActive(false);
        Parts(pool);
        var man = pool.AddComponent<ChibiPoolman_Behavior>();
        man.speed = 5f; man.maxSpeed = 1f; man.boostY = 0f; man.poolmanPrefab = prefab; man.respawnPoint = spawn;
        pool.SetActive(true);
        pool.transform.GetChild(0).gameObject.SetActive(false);
        PlayerLoop.Run(1f);
        Assert.Equal(2f, Anim(pool).GetFloat("ModeNumber"));
        Assert.Equal(0f, pool.GetComponent<Rigidbody2D>().velocity.x);
        PlayerLoop.Run(0.8f);
        Assert.True(pool.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(1f, pool.GetComponent<Rigidbody2D>().velocity.x);
        var node = Make("Node_1", pool.transform.position);
        Trigger<BoxCollider2D>(node);
        PlayerLoop.Run(0.05f);
        Assert.Equal(-1, man.facing);
        Assert.Equal(1f, Anim(pool).GetFloat("AnimNumber"));
        pool.GetComponent<LD41_Enemy_Health>().deadBool = true;
        PlayerLoop.Run(0.05f);
        Assert.Equal(3f, Anim(pool).GetFloat("ModeNumber"));
        PlayerLoop.Run(1f);
        var copy = GameObject.Find("poolman(Clone)");
        Assert.Equal(new Vector3(-5, 0, 0), copy.transform.position);
        Assert.Equal(-1, copy.GetComponent<ChibiPoolman_Behavior>().facing);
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
        top.speed = 5f; top.maxSpeed = 1f; top.boostY = 0f; top.myLayerMask = 1;
        flat.layer = LayerMask.NameToLayer("Enemy");
        flat.SetActive(true);
        PlayerLoop.Run(0.5f);
        Assert.Equal(1f, flat.GetComponent<Rigidbody2D>().velocity.x);
        var wall = Make("wall", new Vector3(flat.transform.position.x + 0.8f, 0.5f, 0));
        wall.AddComponent<BoxCollider2D>();
        PlayerLoop.Run(0.1f);
        Assert.Equal(-1, top.facing);
        Assert.Equal("Untagged", flat.tag);
        Object.Destroy(wall);
        PlayerLoop.Run(6f);
        Assert.True(top.currentlyBlasting);
        Assert.Equal(2f, Anim(flat).GetFloat("ModeNumber"));
        flat.GetComponent<LD41_Enemy_Health>().deadBool = true;
        PlayerLoop.Run(0.05f);
        Assert.True(top.currentlyMelting);
        Assert.Equal(3f, Anim(flat).GetFloat("ModeNumber"));
    }
}
