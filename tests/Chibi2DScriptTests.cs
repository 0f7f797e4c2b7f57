/*
 * Exercises side-scroller scripts that each run by themselves from their fields and timers. A
 * turret fires its first bolt at a Player-layer target after about three seconds. An enemy
 * platform tracks its host and respawns it. A simple AI paces left and right. A concert ocean
 * fades a black sprite and sinks depending on the player's distance. A velocity-based facing picks
 * an eight-way animation number, and an audio manager plays clips from static flags.
 */
using UnityEngine;
using Xunit;

// The 2D side-scroller's turret, patrolling platforms, concert ocean, facing and sound manager.
public class Chibi2DScriptTests : GameTest
{
    [Fact]
    public void ChibiTurretFiresAtThePlayerInRange()
    {
        var chibi = new GameObject("ChibiCaldavel_Prefab");
        var target = Body2D("target", new Vector3(0, 3, 0), "Player");
        target.layer = LayerMask.NameToLayer("Player");
        target.transform.SetParent(chibi.transform);
        var turret = new GameObject("turret");
        turret.AddComponent<Animator>();
        var origin = Make("origin", new Vector3(0, 0.5f, 0));
        origin.transform.SetParent(turret.transform);
        // The mask holds only the target's layer; the target is 2.5 units above the muzzle.
        Add<Chibi_Turret_Script>(turret, t => { t.enemyProjectile = Shot("bolt"); t.projectileOrigin = origin.transform; t.myLayerMask = 1 << target.layer; });
        // No bolt by 2.9 s, one by 3.1 s, and no second one within the following second.
        PlayerLoop.Run(2.9f);
        Assert.Empty(Named("bolt(Clone)"));
        PlayerLoop.Run(0.2f);
        var bolt = GameObject.Find("bolt(Clone)");
        Assert.Equal(0f, bolt.transform.position.x, 3);
        Assert.InRange(bolt.transform.position.y, 0.5f, 1f);
        // The bolt heads straight up towards the target at more than 2.9 units/s.
        Assert.True(bolt.GetComponent<Rigidbody2D>().velocity.y > 2.9f);
        Assert.True(turret.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("ChibiTurret_Fire_Clip"));
        PlayerLoop.Run(1f);
        Assert.Single(Named("bolt(Clone)"));
    }

    [Fact]
    public void EnemyPlatformFollowsItsHostAndRespawnsIt()
    {
        var prefab = PlayerLoop.Prefab("fish");
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<Rigidbody2D>();
        prefab.AddComponent<Simple_2D_Movement_AI>();
        var host = Object.Instantiate(prefab, new Vector3(3, 1, 0), Quaternion.identity);
        // Set on the host only; the respawn checked below carries the same 2.
        host.GetComponent<Simple_2D_Movement_AI>().maxSpeed = 2f;
        var platform = Add<EnemyPlatformScript_Chibi2D>(new GameObject("platform"), p => { p.platformHost = host; p.prefabToSpawn = prefab; });
        PlayerLoop.Frames(2);
        // After two frames the platform sits exactly on its host.
        Assert.Equal(host.transform.position, platform.transform.position);
        Vector3 last = host.transform.position;
        Object.Destroy(host);
        // Within 2.1 s of the host being destroyed, a new host exists within 0.2 of the old one's
        // last position; half a second later it is moving sideways.
        PlayerLoop.Run(2.1f);
        var respawned = platform.platformHost;
        Assert.True(respawned != null);
        Assert.Equal(2f, respawned.GetComponent<Simple_2D_Movement_AI>().maxSpeed);
        Assert.InRange(Vector3.Distance(last, respawned.transform.position), 0f, 0.2f);
        PlayerLoop.Run(0.5f);
        Assert.NotEqual(0f, respawned.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void Simple2DMovementPushesAndTurnsBack()
    {
        var fish = Body2D("fish", Vector3.zero, "Enemy");
        var sr = fish.AddComponent<SpriteRenderer>();
        Add<Simple_2D_Movement_AI>(fish, m => { m.maxSpeed = 1f; m.directionChangeRate = 1f; m.speed = 5f; });
        // It starts moving left, capped at maxSpeed 1, with its sprite flipped; by 1.5 s it has
        // turned right and unflipped.
        PlayerLoop.Run(0.5f);
        Assert.Equal(-1f, fish.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.True(sr.flipX);
        PlayerLoop.Run(1f);
        Assert.True(fish.GetComponent<Rigidbody2D>().velocity.x > 0);
        Assert.False(sr.flipX);
    }

    [Fact]
    public void ConcertOceanFadesWithDistanceAndSinksFarFromTheCentre()
    {
        var center = new GameObject("center");
        var player = Body("Caldavel", new Vector3(20, 0, 0), "Player");
        var ocean = Make("ocean", new Vector3(20, 0, 0));
        Trigger<BoxCollider>(ocean).size = new Vector3(1, 4, 1);
        var black = new GameObject("black").AddComponent<SpriteRenderer>();
        Add<ConcertOcean_Script>(ocean, o => { o.centerPoint = center.transform; o.spRend = black; o.maxSinkage = 1f; o.sinkRate = 0.1f; });
        // With the player 20 units from the centre, the black sprite is fully clear and the ocean
        // has sunk to about its maxSinkage of 1.
        PlayerLoop.Run(0.5f);
        Assert.Equal(0f, black.color.a);
        Assert.InRange(ocean.transform.position.y, -1.05f, -0.95f);
        // At 2 units from the centre, alpha becomes (255 − 80)/255 ≈ 0.686, and the ocean rises
        // back towards 0.
        player.transform.position = new Vector3(2, 0, 0);
        PlayerLoop.Run(0.5f);
        Assert.Equal((255f - 80f) / 255f, black.color.a, 3);
        Assert.InRange(ocean.transform.position.y, 0f, 0.5f);
    }

    [Fact]
    public void VelocityFacingPicksTheEightWayAnimNumber()
    {
        var npc = new GameObject("npc");
        var anim = npc.AddComponent<Animator>();
        npc.AddComponent<SpriteFacing_2D_VelocityBased>();
        // The first 1.05 s pass with no movement; after that, each 0.1 s step moves the object,
        // and AnimNumber follows that step's direction.
        PlayerLoop.Run(1.05f);
        npc.transform.position = new Vector3(0.5f, 0.5f, 0);
        PlayerLoop.Run(0.1f);
        // Up and right gives AnimNumber 9.
        Assert.Equal(9f, anim.GetFloat("AnimNumber"));
        npc.transform.position = new Vector3(0, 0.5f, 0);
        PlayerLoop.Run(0.1f);
        // A move to the left, from x 0.5 to 0, gives AnimNumber 4.
        Assert.Equal(4f, anim.GetFloat("AnimNumber"));
        npc.transform.position = new Vector3(0, 0, 0);
        PlayerLoop.Run(0.1f);
        // Straight down gives AnimNumber 2.
        Assert.Equal(2f, anim.GetFloat("AnimNumber"));
    }

    [Fact]
    public void LD40SoundsPlayOncePerFlagAndHurtSoundsAreGated()
    {
        var source = new GameObject("audio").AddComponent<AudioSource>();
        var respawn = new AudioClip();
        var hurt = new AudioClip();
        Add<LD40_AudioManagerScript>(source.gameObject, a => { a.respawnSE = respawn; a.enemyHurtSE = hurt; });
        LD40_AudioManagerScript.enemyHurt_SEBool = true;
        PlayerLoop.Frames(1);
        // The respawn clip plays on the first frame without the test setting a flag for it,
        // followed by the hurt clip.
        Assert.Equal(new[] { respawn, hurt }, source.played);
        LD40_AudioManagerScript.enemyHurt_SEBool = true;
        PlayerLoop.Frames(1);
        // A second hurt flag right after the first plays nothing, but that same flag sounds once
        // 0.15 s have passed.
        Assert.Equal(2, source.played.Count);
        PlayerLoop.Run(0.15f);
        Assert.Equal(new[] { respawn, hurt, hurt }, source.played);
    }
}
