/*
 * Tests enemy, spawner and player-tool scripts in both 2D and 3D. Each test builds its objects,
 * steps PlayerLoop by frames or seconds, and asserts on transforms, physics bodies, animators and
 * spawned clones. Key presses, player moves and SetActive calls are placed between steps, so
 * triggers fire, timers elapse and toggles flip in a known order. Clones are counted by their
 * "(Clone)" name through Named.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// Scripts of enemies, spawners and the player's tools in the 2D and 3D levels.
public class EnemyScriptTests : GameTest
{
    [Fact]
    public void LightColorLerpMovesOnceToTheTarget()
    {
        var lamp = new GameObject("lamp");
        var light = lamp.AddComponent<Light>();
        light.color = Color.black;
        // After two frames the red channel is expected at 0.5, halfway, and after seven frames
        // exactly at the target; alpha stays 1 throughout.
        Add<LightColorLerpScript>(lamp, l => { l.TargetColor = Color.red; l.singleLerp = true; l.speed = 0.25f; });
        PlayerLoop.Frames(2);
        Assert.Equal(new Color(0.5f, 0, 0, 1), light.color);
        PlayerLoop.Frames(5);
        Assert.Equal(Color.red, light.color);
    }

    [Fact]
    public void NavmeshChaseSetTargetWalksToTheTarget()
    {
        var target = Make("target", new Vector3(4, 0, 0));
        var chaser = new GameObject("chaser");
        chaser.AddComponent<Animator>();
        chaser.AddComponent<NavMeshAgent>().speed = 2f;
        Add<Navmesh_Chase_SetTarget>(chaser, c => c.chaseThis = target);
        // At speed 2, one second covers about 2 of the 4 units, and ModeNumber is set to 1 during
        // the chase.
        PlayerLoop.Run(1f);
        Assert.InRange(chaser.transform.position.x, 1.8f, 2.1f);
        Assert.Equal(1f, chaser.GetComponent<Animator>().GetFloat("ModeNumber"));
        // Three seconds in total is enough to arrive exactly on the target.
        PlayerLoop.Run(2f);
        Assert.Equal(new Vector3(4, 0, 0), chaser.transform.position);
    }

    [Fact]
    public void DummyPrefabPlacerTogglesRepeatedPlacementOnY()
    {
        var dummy = PlayerLoop.Prefab("dummy");
        Add<DummyPrefabPlacer>(Make("placer", new Vector3(1, 0, 0)), d => { d.objectToSpawn = dummy; d.yOffset = 2f; d.repeatRate = 0.5f; });
        // Y toggles repeated placement; the key is released after one frame so it counts as a
        // single press.
        Input.Press(KeyCode.Y);
        PlayerLoop.Frames(1);
        Input.Release(KeyCode.Y);
        // In 0.6 s at a 0.5 s rate, two dummies appear, the first at the placer plus yOffset, (1,
        // 2, 0).
        PlayerLoop.Run(0.6f);
        Assert.Equal(2, Named("dummy(Clone)").Length);
        Assert.Equal(new Vector3(1, 2, 0), Named("dummy(Clone)")[0].position);
        // A second Y press turns placement off, so the count stays at 2 over the next second.
        Input.Press(KeyCode.Y);
        PlayerLoop.Frames(1);
        PlayerLoop.Run(1f);
        Assert.Equal(2, Named("dummy(Clone)").Length);
    }

    [Fact]
    public void CarpetSpawnersLayACarpetAndFadeTheLastOne()
    {
        var carpet = PlayerLoop.Prefab("carpet");
        var fading = PlayerLoop.Prefab("fading");
        // Facing is a static flag on the sidescroller mover that outlives this test. Facing left,
        // the carpet lands one unit left and half a unit up, from (5, 1, 0) to (4, 1.5, 0).
        Mover_2D_Sidescroller.facingRight = false;
        Add<LD40_CarpetSpawnerScript>(Make("player", new Vector3(5, 1, 0)), c => { c.carpetPrefab = carpet; c.myFadingCarpet = fading; });
        Input.Press("CarpetButton");
        PlayerLoop.Frames(1);
        Assert.Equal(new Vector3(4, 1.5f, 0), GameObject.Find("carpet(Clone)").transform.position);
        Input.Release("CarpetButton");
        PlayerLoop.Run(0.6f);
        Input.Press("CarpetButton");
        // The second press lays a new carpet and replaces the old one with a fading copy, leaving
        // one of each.
        PlayerLoop.Frames(2);
        Assert.Single(Named("carpet(Clone)"));
        Assert.Single(Named("fading(Clone)"));

        var pad = Make("pad", Vector3.zero);
        Trigger<BoxCollider2D>(pad);
        Add<Chibi_CarpetSpawnerScript>(pad, c => { c.carpetPrefab = PlayerLoop.Prefab("chibiCarpet"); c.myFadingCarpet = fading; });
        // The chibi at (0.2, 0.3) enters the pad and gets a carpet at its own x, 0.2 below it.
        Body2D("chibi", new Vector3(0.2f, 0.3f, 0), "Player");
        PlayerLoop.Run(0.05f);
        Assert.Equal(new Vector3(0.2f, 0.1f, 0), GameObject.Find("chibiCarpet(Clone)").transform.position);
    }

    [Fact]
    public void WheelSpinsWithTheArrowsAndFeedsTheMotionMaterial()
    {
        var wheel = Body("wheel", Vector3.zero, "Untagged");
        var blur = new GameObject("blur").AddComponent<MeshRenderer>();
        Add<ExampleWheelController>(wheel, w => { w.acceleration = 100f; w.motionVectorRenderer = blur; });
        Input.Press(KeyCode.UpArrow);
        PlayerLoop.Run(0.5f);
        // Up arrow spins the wheel about x in the negative direction, below -10 after half a
        // second.
        Assert.True(wheel.GetComponent<Rigidbody>().angularVelocity.x < -10f);
        Assert.Equal(0.25f, blur.material.GetFloat("_MotionAmount"));
    }

    [Fact]
    public void ViewSkeletonCollectsTheHierarchy()
    {
        var root = new GameObject("hips");
        new GameObject("spine").transform.SetParent(root.transform);
        var view = new GameObject("view").AddComponent<ViewSkeleton>();
        view.rootNode = root.transform;
        // The nodes are collected in the gizmo pass, so childNodes fills only after DrawGizmos;
        // the two nodes are hips and spine.
        PlayerLoop.DrawGizmos(null);
        Assert.Equal(2, view.childNodes.Length);
    }

    [Fact]
    public void BugsWanderAlongAnAxisSlowly()
    {
        var bug = Body("bug", Vector3.zero, "Untagged");
        bug.AddComponent<Animator>();
        Add<Bug_Script_NonDirectional>(bug, b => b.northClip = "Crawl");
        PlayerLoop.Frames(1);
        Vector3 v = bug.GetComponent<Rigidbody>().velocity;
        Assert.Equal(0f, v.y);
        // Exactly one of x and z is nonzero, so the bug walks along a single horizontal axis.
        Assert.True((v.x == 0f) != (v.z == 0f));
        // The speed is expected to lie from 1/6 to 1/3.
        Assert.InRange(v.magnitude, 1f / 6f, 1f / 3f);
        Assert.True(bug.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Crawl"));
    }

    [Fact]
    public void SandDarkensAStageEachTimeThePlayerEnters()
    {
        var sand = new GameObject("sand");
        sand.AddComponent<SpriteRenderer>();
        Trigger<BoxCollider2D>(sand);
        Add<OC_Sand_Script>(sand, s => { s.color1 = Color.yellow; s.color2 = Color.red; });
        PlayerLoop.Frames(1);
        // The sprite starts clear; the first entry sets color1, and a second entry after leaving
        // sets color2.
        Assert.Equal(Color.clear, sand.GetComponent<SpriteRenderer>().color);
        var player = Body2D("player", Vector3.zero, "Player");
        PlayerLoop.Run(0.05f);
        Assert.Equal(Color.yellow, sand.GetComponent<SpriteRenderer>().color);
        player.transform.position = new Vector3(5, 0, 0);
        PlayerLoop.Run(0.05f);
        player.transform.position = Vector3.zero;
        PlayerLoop.Run(0.05f);
        Assert.Equal(Color.red, sand.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void FollowerGroundCheckSeesGroundBelowOnly()
    {
        // A capsule two units tall whose bottom stands on the ground's top.
        var follower = Make("follower", new Vector3(0, 1f, 0));
        follower.layer = LayerMask.NameToLayer("Follower");
        follower.AddComponent<CapsuleCollider>().radius = 0.5f;
        // Mask 1 selects only the Default layer, which the ground box is on.
        var check = Add<Follower_CheckIfGrounded>(follower, f => f.myLayerMask = 1);
        var ground = Make("ground", new Vector3(0, -0.5f, 0));
        ground.AddComponent<BoxCollider>();
        var zone = Make("zone", new Vector3(0, 0.5f, 0));
        // A trigger in the same spot: once the ground is gone it must not count as ground, as the
        // final assertion shows.
        Trigger<BoxCollider>(zone);
        PlayerLoop.Run(0.05f);
        Assert.True(check.isGrounded_Follower);
        ground.SetActive(false);
        PlayerLoop.Run(0.05f);
        Assert.False(check.isGrounded_Follower);
    }

    [Fact]
    public void JetmanGunFiresWhileXIsHeldAtItsRate()
    {
        var bullet = PlayerLoop.Prefab("bullet");
        // The prefab is red, but the copies are expected white, so the gun sets the bullet colour.
        bullet.AddComponent<SpriteRenderer>().color = Color.red;
        var flash = PlayerLoop.Prefab("flash");
        var jetman = new GameObject("jetman");
        var gun = Make("gun", new Vector3(1, 0, 0));
        gun.transform.SetParent(jetman.transform);
        Add<Jetman_Projectile_Script>(gun, g => { g.bullet = bullet; g.muzzleFlash = flash; });
        Input.Press(KeyCode.X);
        // Holding X for 0.25 s yields three bullets, each at the gun's world position (1, 0, 0).
        PlayerLoop.Run(0.25f);
        var bullets = Named("bullet(Clone)");
        Assert.Equal(3, bullets.Length);
        Assert.Equal(Color.white, bullets[0].GetComponent<SpriteRenderer>().color);
        Assert.Equal(new Vector3(1, 0, 0), bullets[0].position);
        Assert.NotEmpty(Named("flash(Clone)"));
    }

    [Fact]
    public void DestructibleFadesOutWhenAPlayerProjectileHits()
    {
        var wall = new GameObject("wall");
        var rend = wall.AddComponent<MeshRenderer>();
        rend.material.color = Color.white;
        Trigger<BoxCollider>(wall);
        Add<DestructibleColliderScript>(wall, d => { d.TargetColor = Color.clear; d.lerpDuration = 1f; });
        var shot = Body("shot", Vector3.zero, "Untagged");
        // The shot is recognised by its layer, since it stays Untagged.
        shot.layer = LayerMask.NameToLayer("PlayerProjectile");
        PlayerLoop.Run(0.5f);
        // Halfway through the 1 s fade, alpha is near 0.5; once the fade is over, the wall is
        // destroyed.
        Assert.InRange(rend.material.color.a, 0.4f, 0.6f);
        PlayerLoop.Run(0.6f);
        Assert.True(wall == null);
    }

    [Fact]
    public void ClampXYKeepsTheObjectRightOfXAndBelowY()
    {
        var go = Make("cam", new Vector3(-5, 2, 0));
        // x is held at or above 0 and y at or below 10; a position inside both limits is left
        // unchanged, as the third step shows.
        Add<Clamp_XY_Position>(go, c => { c.xClamp = 0; c.yClamp = 10; });
        PlayerLoop.Frames(1);
        Assert.Equal(new Vector3(0, 2, 0), go.transform.position);
        go.transform.position = new Vector3(3, 20, 0);
        PlayerLoop.Frames(1);
        Assert.Equal(new Vector3(3, 10, 0), go.transform.position);
        go.transform.position = new Vector3(1, 5, 0);
        PlayerLoop.Frames(1);
        Assert.Equal(new Vector3(1, 5, 0), go.transform.position);
    }

    [Fact]
    public void ShrimpLeapsAtJetmanWhenCloseThenWalksUntilTheNextCheck()
    {
        var jetman = new GameObject("Jetman");
        new GameObject("sprite").transform.SetParent(jetman.transform);
        // The body child at (2, 1, 0) is the point the test measures the leap against.
        Make("body", new Vector3(2, 1, 0)).transform.SetParent(jetman.transform);
        var shrimp = Body2D("shrimp", Vector3.zero, "Enemy");
        shrimp.AddComponent<Animator>();
        var ai = shrimp.AddComponent<Simple_2D_Movement_AI>();
        shrimp.AddComponent<Jetman_Shrimp_Script>();
        // Just past one second the shrimp has found Jetman close: the walking AI is off, gravity
        // is removed and the jump clip plays.
        PlayerLoop.Run(1.05f);
        Assert.False(ai.enabled);
        Assert.Equal(0f, shrimp.GetComponent<Rigidbody2D>().gravityScale);
        Assert.True(shrimp.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Jetman_Shrimp_Jump"));
        // The stand-in has no gravity: the host takes away the drift boostY gave it, as gravity would.
        shrimp.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        float before = Vector3.Distance(shrimp.transform.position, new Vector3(2, 1, 0));
        PlayerLoop.Run(0.5f);
        // Over 0.5 s the shrimp closes one unit on the body, compared to one decimal place.
        Assert.Equal(before - 1f, Vector3.Distance(shrimp.transform.position, new Vector3(2, 1, 0)), 1);
        // About 1.05 s after the leap began, it ends: the AI and gravity return and the walk-left
        // clip plays.
        PlayerLoop.Run(0.55f);
        Assert.True(ai.enabled);
        Assert.Equal(1f, shrimp.GetComponent<Rigidbody2D>().gravityScale);
        Assert.True(shrimp.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Jetman_Shrimp_Walk_Left"));
        // One more second brings the next check, and the shrimp leaps again.
        PlayerLoop.Run(1f);
        Assert.False(ai.enabled);
        // Switched off mid-jump and on again, it lands and keeps looking for the player.
        shrimp.SetActive(false);
        PlayerLoop.Run(1.5f);
        shrimp.SetActive(true);
        PlayerLoop.Frames(1);
        Assert.True(ai.enabled);
        Assert.Equal(1f, shrimp.GetComponent<Rigidbody2D>().gravityScale);
        PlayerLoop.Run(1.05f);
        Assert.False(ai.enabled);
    }

    [Fact]
    public void NonSpriteEnemyFlashesThenDiesIntoGibs()
    {
        var enemy = new GameObject("enemy");
        var rend = enemy.AddComponent<MeshRenderer>();
        rend.material.color = Color.white;
        Trigger<BoxCollider>(enemy);
        Add<EnemyHealthScriptNonSprite>(enemy, e =>
        {
            // With health 1 the enemy survives the first hit, flashing red for less than 0.1 s,
            // and dies on the second.
            e.health = 1; e.targetColor = Color.red; e.gibQuantity = 2;
            e.Blood = PlayerLoop.Prefab("blood"); e.Giblet = PlayerLoop.Prefab("gib");
        });
        var shot = Body("shot", Vector3.zero, "PlayerProjectileTag");
        PlayerLoop.Run(0.05f);
        Assert.Equal(Color.red, rend.material.color);
        PlayerLoop.Run(0.1f);
        Assert.Equal(Color.white, rend.material.color);
        shot.transform.position = new Vector3(9, 0, 0);
        PlayerLoop.Run(0.05f);
        shot.transform.position = Vector3.zero;
        PlayerLoop.Run(0.05f);
        Assert.True(enemy == null);
        Assert.Equal(2, Named("gib(Clone)").Length);
        // Blood is spawned half a unit above the enemy, and the two gibs match gibQuantity.
        Assert.Equal(new Vector3(0, 0.5f, 0), GameObject.Find("blood(Clone)").transform.position);
    }

    [Fact]
    public void AfterImageLeavesFadingCopiesWhileEnabled()
    {
        var chibi = Make("chibi", new Vector3(1, 2, 0));
        var sr = chibi.AddComponent<SpriteRenderer>();
        sr.sprite = new Sprite();
        sr.color = Color.blue;
        // A copy every 0.1 s, each destroyed after 0.25 s, gives two live copies at 0.15 s.
        var trail = Add<After_Image>(chibi, a => { a.spawnRate = 0.1f; a.destroyTime = 0.25f; });
        PlayerLoop.Run(0.15f);
        // FindAll drops destroyed copies that still compare equal to null.
        var copies = System.Array.FindAll(Object.FindObjectsOfType<Afterimage_Lerp>(), a => a != null);
        Assert.Equal(2, copies.Length);
        var copy = copies[0].GetComponent<SpriteRenderer>();
        Assert.Same(sr.sprite, copy.sprite);
        Assert.Equal(Color.blue, copy.color);
        Assert.Equal(new Vector3(1, 2, 0), copy.transform.position);
        Assert.NotNull(copy.GetComponent<Layer_Order>());
        // Once the trail is disabled no new copies appear, and the existing ones are gone within
        // 0.3 s.
        trail.enabled = false;
        PlayerLoop.Run(0.3f);
        Assert.Empty(Object.FindObjectsOfType<Afterimage_Lerp>());
    }
}
