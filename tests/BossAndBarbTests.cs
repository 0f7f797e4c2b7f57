/*
 * Tests two timed behaviours driven by PlayerLoop. BossScript holds the boss invulnerable for six
 * seconds, then switches on its already-added attack components in turn: a projectile ring, a
 * teleport with summoning, and a chase with flames. BarbedSpike_Script arms when the Player-layer
 * target comes close enough above it, turns to face the target, and then explodes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The 3D boss fight's driver and the Jetman level's homing barb.
public class BossAndBarbTests : GameTest
{
    [Fact]
    public void BossWaitsSixSecondsThenCyclesItsAttacks()
    {
        var slider = new GameObject("health bar").AddComponent<Slider>();
        // Starts hidden; the boss shows it when the fight begins.
        slider.gameObject.SetActive(false);
        var boss = Make("boss", Vector3.zero);
        boss.SetActive(false);
        boss.AddComponent<Rigidbody>();
        boss.AddComponent<SpriteRenderer>();
        new GameObject("sprite").AddComponent<Animator>().transform.SetParent(boss.transform);
        boss.AddComponent<SpriteFacingParametricScript>();
        var health = boss.AddComponent<EnemyHealthScript>();
        health.health = 30;
        health.invulnerable = true;
        var chase = boss.AddComponent<Boss_Chase>();
        // All attack components start disabled so the checks can see the driver turn each one on.
        chase.enabled = false;
        var flames = boss.AddComponent<SpawnPrefabWithinBox>();
        flames.prefabToSpawn = PlayerLoop.Prefab("flame");
        flames.enabled = false;
        var summoner = boss.AddComponent<SummonerScript>();
        summoner.Seed = Shot("seed");
        summoner.enabled = false;
        var ring = boss.AddComponent<LD40_2D_RadialProjectilesScript>();
        ring.Projectile1 = Shot("orb");
        ring.enabled = false;
        var driver = boss.AddComponent<BossScript>();
        driver.bossHealthSlider = slider;
        // Read as an x range of 10–20 and a z range of 30–40, matching the bounds checked after
        // the teleport.
        driver.teleportBounds = new Vector4(10, 20, 30, 40);
        boss.SetActive(true);
        // At 5.9 s the boss is still invulnerable; by 6.1 s the health bar is on and filled to the
        // boss's 30 health, and collisions are off.
        PlayerLoop.Run(5.9f);
        Assert.True(health.invulnerable);
        Assert.False(slider.gameObject.activeSelf);
        PlayerLoop.Run(0.2f);
        Assert.False(health.invulnerable);
        Assert.True(slider.gameObject.activeSelf);
        Assert.Equal(30f, slider.maxValue);
        Assert.Equal(30f, slider.value);
        Assert.False(boss.GetComponent<Rigidbody>().detectCollisions);
        PlayerLoop.Run(1.5f);
        // By 7.6 s at least 24 orbs have been fired in the ring phase.
        Assert.True(Named("orb(Clone)").Length >= 24);
        PlayerLoop.Run(0.5f);
        // By 8.1 s the boss has teleported inside teleportBounds, and summoning is on.
        Assert.InRange(boss.transform.position.x, 10f, 20f);
        Assert.InRange(boss.transform.position.z, 30f, 40f);
        Assert.True(summoner.enabled);
        // By 9.1 s the chase has started at speed 24 without fleeing, with flames on and summoning
        // off.
        PlayerLoop.Run(1f);
        Assert.True(chase.enabled);
        Assert.False(chase.flee);
        Assert.Equal(24f, chase.speed);
        Assert.True(flames.enabled);
        Assert.False(summoner.enabled);
    }

    [Fact]
    public void BarbArmsWhenSomethingPassesAboveThenHomesAndExplodes()
    {
        // The target starts 10 units above the barb, which does not arm it within the first 0.2 s.
        var target = Body2D("ChibiCaldavel_Prefab", new Vector3(0, 10, 0), "Player");
        target.layer = LayerMask.NameToLayer("Player");
        var barb = Make("barb", Vector3.zero);
        barb.SetActive(false);
        barb.AddComponent<Rigidbody2D>();
        Trigger<BoxCollider2D>(barb);
        var anim = barb.AddComponent<Animator>();
        var glow = new GameObject("glow");
        glow.AddComponent<SpriteRenderer>();
        var lerp = glow.AddComponent<ColorLerpScript>();
        lerp.enabled = false;
        glow.transform.SetParent(barb.transform);
        var spike = barb.AddComponent<BarbedSpike_Script>();
        // A mask holding only the Player layer's bit.
        spike.myLayerMask = 1 << target.layer;
        spike.speed = 20f;
        spike.myExplosion = PlayerLoop.Prefab("boom");
        spike.explosionSpawnPoint = barb.transform;
        barb.SetActive(true);
        PlayerLoop.Run(0.2f);
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Jetman_BarbedSpike_NonLooping"));
        // Moved to 4 units above, the target arms the barb within 0.1 s: its animation switches to
        // the looping state and the glow's colour lerp is switched on.
        target.transform.position = new Vector3(0, 4, 0);
        PlayerLoop.Run(0.1f);
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Jetman_BarbedSpike_Looping"));
        Assert.True(lerp.enabled);
        // Once armed, the barb points its up axis at the target and holds still.
        target.transform.position = new Vector3(6, 4, 0);
        PlayerLoop.Run(0.1f);
        Assert.Equal(new Vector3(6, 4, 0).normalized, barb.transform.up);
        Assert.Equal(Vector2.zero, barb.GetComponent<Rigidbody2D>().velocity);
        // Within a second it has destroyed itself and left an explosion.
        PlayerLoop.Run(1f);
        Assert.True(barb == null);
        Assert.NotNull(GameObject.Find("boom(Clone)"));
    }
}
