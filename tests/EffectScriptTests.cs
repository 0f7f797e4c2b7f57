/*
 * Tests effect scripts by building small scenes of GameObjects, stepping the player loop by frames
 * or by seconds, and asserting on the animators, colliders, meshes, particles and renderers those
 * scripts change. Each test builds its own objects through the GameTest helpers. It then
 * alternates PlayerLoop steps with key presses or moves, so start-up, trigger and timed behaviour
 * happen in a known order. The two local helpers share one rule: Anim reuses an existing Animator
 * or adds one, so calls made before and after a script starts reach the same component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Scripts that play effects, drive animators and respond to the player's keys.
public class EffectScriptTests : GameTest
{
    /// <summary>
    /// Adds an Animator only when the object has none, so a test can call this both to set up and
    /// to inspect the same animator.
    /// </summary>
    static Animator Anim(GameObject go) { return go.GetComponent<Animator>() ?? go.AddComponent<Animator>(); }

    /// <summary>
    /// Only layer 0 of the animator is checked, so a state playing on another layer reads as false.
    /// </summary>
    static bool Playing(GameObject go, string state) { return Anim(go).GetCurrentAnimatorStateInfo(0).IsName(state); }

    [Fact]
    public void BoxPlaysItsClipWhenAProjectileOverlaps()
    {
        var box = Make("box", Vector3.zero);
        // The animator exists before the script starts, so the first-frame assertion can see the
        // script switch it off.
        Anim(box);
        Trigger<BoxCollider2D>(box);
        Add<Box_Script>(box, b => b.myClip = "Break");
        // One frame lets the box's start-up run; its animator must then stay disabled until
        // something overlaps it.
        PlayerLoop.Frames(1);
        Assert.False(Anim(box).enabled);
        // The body sits exactly on the trigger, so the next physics step reports an overlap with
        // this tag.
        Body2D("slap", Vector3.zero, "PlayerProjectileTag");
        PlayerLoop.Run(0.05f);
        Assert.True(Anim(box).enabled);
        Assert.True(Playing(box, "Break"));
        // A speed of 1 shows the clip plays at its normal rate once triggered.
        Assert.Equal(1f, Anim(box).speed);
    }

    [Fact]
    public void ClayWaterCyclesThroughItsWaters()
    {
        var waters = new[] { new GameObject("w0"), new GameObject("w1"), new GameObject("w2") };
        // With three waters and a 0.5 s repeat rate, start-up hides only w0. The hidden one moves
        // to w1 at 0.5 s and to w2 at 1 s, which leaves w2 off and w0 on again.
        Add<ClayWaterScript>(new GameObject("water"), c => { c.waters = waters; c.repeatRate = 0.5f; });
        PlayerLoop.Frames(1);
        Assert.Equal(new[] { false, true, true }, System.Array.ConvertAll(waters, w => w.activeSelf));
        PlayerLoop.Run(1f);
        Assert.False(waters[2].activeSelf);
        Assert.True(waters[0].activeSelf);
    }

    [Fact]
    public void MasonLoaderShowsProgressAndLoadsTheScene()
    {
        SceneManager.Register("Title", "Field");
        var loader = new GameObject("loader");
        // Keeps the loader and its child bar alive through the scene change, so the bar can still
        // be read after Field loads.
        Object.DontDestroyOnLoad(loader);
        var bar = new GameObject("bar").AddComponent<Image>();
        bar.transform.SetParent(loader.transform);
        var mason = loader.AddComponent<MasonLoadSceneScript>();
        // progressBar is a private instance field, so reflection sets it; the script needs this
        // Image before loading starts.
        typeof(MasonLoadSceneScript).GetField("progressBar", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(mason, bar);
        MasonLoadSceneScript.sceneToLoad = "Field";
        // The call goes through the static myInstance, which must already point at this component
        // once it has been added.
        MasonLoadSceneScript.myInstance.CallMe();
        PlayerLoop.Frames(2);
        // Two frames into the load, progress is expected partway, from 0.2 to 0.9.
        Assert.InRange(bar.fillAmount, 0.2f, 0.9f);
        PlayerLoop.Frames(3);
        Assert.Equal("Field", SceneManager.GetActiveScene().name);
        // The bar ends at 0.9, not 1, compared to three decimal places.
        Assert.Equal(0.9f, bar.fillAmount, 3);
    }

    [Fact]
    public void SkinnedMeshColliderGetsTheBakedPose()
    {
        var go = new GameObject("boss");
        var skin = go.AddComponent<SkinnedMeshRenderer>();
        // A right triangle with legs of 2 on x and 3 on y, so its bounds measure 2 by 3 by 0.
        skin.sharedMesh = new Mesh { vertices = new[] { Vector3.zero, new Vector3(2, 0, 0), new Vector3(0, 3, 0) }, triangles = new[] { 0, 1, 2 } };
        var col = go.AddComponent<MeshCollider>();
        go.AddComponent<createColliderForSkinnedMesh>();
        PlayerLoop.Frames(1);
        // The collider must get a mesh baked from the renderer rather than the shared asset
        // itself.
        Assert.NotSame(skin.sharedMesh, col.sharedMesh);
        Assert.Equal(new Vector3(2, 3, 0), col.sharedMesh.bounds.size);
    }

    [Fact]
    public void AnimationOffsetsAndSpeedsAreRandomised()
    {
        var a = new GameObject("a");
        Anim(a);
        // Speed is drawn from 2 to 3 and the start offset is randomised, so only the range and the
        // state name can be checked.
        Add<AnimationSpeedRandomizer>(a, r => { r.randomizeSpeed = true; r.randomSpeedMin = 2; r.randomSpeedMax = 3; r.randomizeOffset = true; r.myStateName = "Idle"; });
        var b = new GameObject("b");
        Anim(b);
        // Plays Grow at half speed; the last assertion expects the script to have removed itself
        // after its first frame.
        Add<Clay_Plant_Script>(b, c => { c.clipName = "Grow"; c.speed = 0.5f; });
        PlayerLoop.Frames(1);
        Assert.InRange(Anim(a).speed, 2f, 3f);
        Assert.True(Playing(a, "Idle"));
        Assert.True(Playing(b, "Grow"));
        Assert.Equal(0.5f, Anim(b).speed);
        Assert.Null(b.GetComponent<Clay_Plant_Script>());
    }

    [Fact]
    public void ChibiBonesHoldTheirClipThenTumble()
    {
        var bone = new GameObject("bone");
        Anim(bone);
        var rb = bone.AddComponent<Rigidbody2D>();
        // Freezing everything lets the test see the script release the constraints when the bone
        // starts to tumble.
        rb.constraints = RigidbodyConstraints2D.FreezeAll;
        // Clip 2 is written to the animator's AnimNumber float, and the animator holds at speed 0
        // until the 0.5 s start time has passed.
        Add<ChibiBones_ClipChooserScript>(bone, c => { c.myClipNumber = 2; c.animationStartTime = 0.5f; });
        PlayerLoop.Frames(1);
        Assert.Equal(2f, Anim(bone).GetFloat("AnimNumber"));
        Assert.Equal(0f, Anim(bone).speed);
        PlayerLoop.Run(0.5f);
        Assert.Equal(1f, Anim(bone).speed);
        Assert.Equal(RigidbodyConstraints2D.None, rb.constraints);
        // The release also gives the bone an upward velocity from 1 to 3.
        Assert.InRange(rb.velocity.y, 1f, 3f);
    }

    [Fact]
    public void MazePathExtendsOnceWhenThePlayerArrives()
    {
        var path = Make("path", Vector3.zero);
        path.AddComponent<SpriteRenderer>();
        Anim(path);
        Trigger<CircleCollider2D>(path);
        // Two circle triggers, so the later assertion checks that every one of them is switched
        // off, not just the first.
        Trigger<CircleCollider2D>(path);
        Add<Maze_Path_Script>(path, m => m.segmentName = "Extend");
        Body2D("player", Vector3.zero, "Player");
        PlayerLoop.Run(0.05f);
        Assert.True(path.GetComponent<SpriteRenderer>().enabled);
        Assert.True(Playing(path, "Extend"));
        Assert.All(path.GetComponents<CircleCollider2D>(), c => Assert.False(c.enabled));
        // The arrival is also reported through a static flag on the audio manager, which persists
        // beyond this test.
        Assert.True(AudioManagerScript.mazePathSoundBool);
    }

    [Fact]
    public void WaveGenMovesEachTilesOwnMeshUpAndDown()
    {
        // Both tiles share one mesh asset; the last assertions check that each tile moves its own
        // copy while the asset keeps y at 0.
        var asset = new Mesh { vertices = new[] { Vector3.zero, new Vector3(1, 0, 0), new Vector3(0, 0, 1) }, triangles = new[] { 0, 2, 1 } };
        var filters = new MeshFilter[2];
        for (int i = 0; i < 2; i++)
        {
            var tile = new GameObject("sea");
            filters[i] = tile.AddComponent<MeshFilter>();
            filters[i].sharedMesh = asset;
            // Zero noise strength leaves only the sine term, so the expected height can be
            // computed exactly.
            Add<WaveGen>(tile, w => w.noiseStrength = 0f);
        }
        PlayerLoop.Frames(1);
        // Vertex 1 at (1, 0, 0) is expected at sin(Time.time + 1) * 0.1, compared to four decimal
        // places.
        foreach (MeshFilter filter in filters) Assert.Equal(Mathf.Sin(Time.time + 1f) * 0.1f, filter.mesh.vertices[1].y, 4);
        Assert.Equal(0f, asset.vertices[1].y);
        // Normals must reflect the moved mesh: the flat triangle's first normal points up, with y
        // above 0.9.
        Assert.True(filters[0].mesh.normals[0].y > 0.9f);
    }

    [Fact]
    public void SleepStopAnimationFreezesTheRootsAnimatorUntilDisabled()
    {
        var root = new GameObject("npc");
        // The Animator sits on the child Body, and the sleeper is its sibling, so the script has
        // to reach the animator through their shared root.
        var body = new GameObject("Body");
        body.transform.SetParent(root.transform);
        var anim = Anim(body);
        var sleeper = new GameObject("zzz");
        sleeper.transform.SetParent(root.transform);
        var stop = sleeper.AddComponent<SleepStopAnimation>();
        PlayerLoop.Frames(1);
        Assert.Equal(0f, anim.speed);
        // Disabling the component restores speed 1 at once, with no frame step in between.
        stop.enabled = false;
        Assert.Equal(1f, anim.speed);
    }

    [Fact]
    public void DropletFliesThenSplashesOnUntaggedGround()
    {
        var splash = PlayerLoop.Prefab("splash");
        var drop = Make("drop", new Vector3(0, 5, 0));
        Anim(drop);
        drop.AddComponent<Rigidbody>();
        Trigger<SphereCollider>(drop);
        Add<DropletScript>(drop, d => d.Splash = splash);
        PlayerLoop.Frames(1);
        Vector3 v = drop.GetComponent<Rigidbody>().velocity;
        // The launch velocity's y is expected to lie from 0 to 4.
        Assert.InRange(v.y, 0f, 4f);
        // Untagged ground half a unit below the drop; touching it should destroy the drop and
        // spawn the splash clone.
        var ground = Make("ground", new Vector3(0, 4.5f, 0));
        ground.AddComponent<BoxCollider>();
        PlayerLoop.Run(0.05f);
        // Unity's overloaded == makes a destroyed object compare equal to null.
        Assert.True(drop == null);
        Assert.NotNull(GameObject.Find("splash(Clone)"));
    }

    [Fact]
    public void DropletSpawnerDripsAtItsRate()
    {
        var drip = PlayerLoop.Prefab("drip");
        // At one drip per 0.5 s over 1.1 s, three drips are expected: one at the start, then one
        // at 0.5 s and one at 1.0 s.
        Add<LD40_DropletSpawner_Script>(Make("cloud", new Vector3(2, 0, 0)), d => { d.Droplet = drip; d.dropletRate = 0.5f; });
        PlayerLoop.Run(1.1f);
        var drips = Named("drip(Clone)");
        Assert.Equal(3, drips.Length);
        // The drip position is scattered about the cloud: x within 0.12 of 2, and y from 0.4 to
        // 1.3.
        Assert.InRange(drips[0].position.x, 1.88f, 2.12f);
        Assert.InRange(drips[0].position.y, 0.4f, 1.3f);
    }

    [Fact]
    public void ShieldShowsWhileTheAirshipIsInside()
    {
        var shield = new GameObject("shield");
        var rend = shield.AddComponent<MeshRenderer>();
        rend.enabled = false;
        Trigger<SphereCollider>(shield);
        shield.AddComponent<ShieldEnergy_Script>();
        // The ship is named Airship_Root and tagged Player, and it overlaps the shield trigger at
        // the origin.
        var ship = Body("Airship_Root", Vector3.zero, "Player");
        PlayerLoop.Run(0.05f);
        Assert.True(rend.enabled);
        // Moved nine units away, the ship no longer overlaps, and the renderer must be hidden
        // again.
        ship.transform.position = new Vector3(9, 0, 0);
        PlayerLoop.Run(0.05f);
        Assert.False(rend.enabled);
    }

    [Fact]
    public void LavaSetsThePlayerOnFireUntilASecondAfterLeaving()
    {
        var fire = new GameObject("fire");
        var flames = fire.AddComponent<ParticleSystem>();
        flames.Stop();
        var player = Body("player", Vector3.zero, "Player");
        Add<Lava_Handling_Script>(player, l => l.fire = fire);
        // A unit box centred at y -0.5 has its top at 0, touching the player at the origin on the
        // first physics step.
        var lava = Make("lava", new Vector3(0, -0.5f, 0));
        lava.tag = "Lava";
        lava.AddComponent<BoxCollider>();
        PlayerLoop.Run(0.05f);
        Assert.True(flames.isPlaying);
        player.transform.position = new Vector3(0, 5, 0);
        // Half a second after leaving, the flames still play; by 1.1 s they have stopped, which
        // brackets the one-second delay.
        PlayerLoop.Run(0.5f);
        Assert.True(flames.isPlaying);
        PlayerLoop.Run(0.6f);
        Assert.False(flames.isPlaying);
    }

    [Fact]
    public void BlurControlChangesTheBlurWithinItsRange()
    {
        var plane = new GameObject("plane");
        var rend = plane.AddComponent<MeshRenderer>();
        plane.AddComponent<BlurControl>();
        Input.Press("Up");
        // Holding Up for 1.5 s raises _blurSizeXY to about 1.5, which is about one unit per second
        // from 0.
        PlayerLoop.Run(1.5f);
        Assert.InRange(rend.material.GetFloat("_blurSizeXY"), 1.45f, 1.55f);
        Assert.Contains("Current value: 1.", GUI.shown[0]);
        Input.Release("Up");
        Input.Press("Down");
        // Two seconds of Down would take the value below zero, so the value must be clamped at 0.
        PlayerLoop.Run(2f);
        Assert.Equal(0f, rend.material.GetFloat("_blurSizeXY"));
    }

    [Fact]
    public void EnemyJumpJumpsWithABiggerJumpEveryThird()
    {
        var frog = Body2D("frog", Vector3.zero, "Enemy");
        var rb = frog.GetComponent<Rigidbody2D>();
        Add<LD40_EnemyJump_Script>(frog, j => { j.jumpRate = 1f; j.speed = 2f; });
        var jumps = new System.Collections.Generic.List<float>();
        for (int i = 0; i < 4; i++)
        {
            // Velocity is zeroed before each second, so each reading shows that second's jump
            // alone.
            rb.velocity = Vector2.zero;
            PlayerLoop.Run(1f);
            jumps.Add(rb.velocity.y);
        }
        // At speed 2 each jump is 2, and every third is 1.5 times larger, at 3.
        Assert.Equal(new[] { 2f, 2f, 3f, 2f }, jumps);
    }

    [Fact]
    public void ReplaceWithPrefabSwapsOnKeys()
    {
        var t = PlayerLoop.Prefab("T-version");
        var rock = Make("rock", new Vector3(1, 2, 3));
        Add<ReplaceWithPrefab>(rock, r => r.objectToSpawn = t);
        // Pressing T swaps the rock for the prefab at the rock's position within one frame.
        Input.Press(KeyCode.T);
        PlayerLoop.Frames(1);
        Assert.True(rock == null);
        Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("T-version(Clone)").transform.position);
    }

    [Fact]
    public void CameraFollowBringsTheTargetToTheViewCentre()
    {
        var player = Make("player", new Vector3(3, 1, 10));
        var cam = new GameObject("camera");
        cam.AddComponent<Camera>();
        // After two seconds with a 0.1 s damp time the camera has settled exactly: it takes the
        // target's x and y and sits at z -15.
        Add<Camera_Follow>(cam, c => { c.target = player.transform; c.dampTime = 0.1f; });
        PlayerLoop.Run(2f);
        Assert.Equal(new Vector3(3, 1, -15), cam.transform.position);
        player.transform.position = new Vector3(5, 1, 10);
        PlayerLoop.Run(2f);
        Assert.Equal(new Vector3(5, 1, -15), cam.transform.position);
    }
}
