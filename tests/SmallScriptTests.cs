/*
 * Tests each small script by attaching it to a fresh object, stepping the player loop by a frame
 * or a short time, and asserting on the engine state it leaves behind. That state covers
 * application settings, render queue and sorting order, animator speed and state, the active
 * scene, fog and lighting, static inventory fields, and which objects get destroyed. Sprite gives
 * a script a SpriteRenderer to act on. Several tests seed static fields of other scripts first,
 * because the script under test reads them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Small scripts that set a renderer, animator, scene or application state.
public class SmallScriptTests : GameTest
{
    static GameObject Sprite(string name, Vector3 position)
    {
        var go = Make(name, position);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    [Fact]
    public void ExitProgramQuits()
    {
        new GameObject("exit").AddComponent<ExitProgram_Script>();
        PlayerLoop.Frames(1);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void FrameRateLimiterSets60()
    {
        new GameObject("fps").AddComponent<FrameRateLimiter>();
        PlayerLoop.Frames(1);
        Assert.Equal(60, Application.targetFrameRate);
    }

    [Fact]
    public void ChangeRenderQueueSetsTheMaterialsQueue()
    {
        var go = Sprite("water", Vector3.zero);
        // The queue number is set before the frame runs, so the script applies 3100 rather than
        // its field's default.
        go.AddComponent<ChangeRenderQueue>().newRenderQueueNumber = 3100;
        PlayerLoop.Frames(1);
        Assert.Equal(3100, go.GetComponent<Renderer>().material.renderQueue);
    }

    [Fact]
    public void AnimationSpeedScriptsSetTheAnimatorSpeedOnEnable()
    {
        var a = new GameObject("a");
        a.AddComponent<Animator>();
        a.AddComponent<HalveAnimationSpeed>();
        var b = new GameObject("b");
        b.AddComponent<Animator>();
        Add<SetAnimationSpeed>(b, s => s.playSpeed = 2f);
        var c = new GameObject("c");
        c.AddComponent<Animator>();
        c.AddComponent<Stardust2DScript>();
        PlayerLoop.Frames(1);
        Assert.Equal(0.5f, a.GetComponent<Animator>().speed);
        Assert.Equal(2f, b.GetComponent<Animator>().speed);
        // The third script is checked only within the range 0.2 to 0.6, not against one value.
        Assert.InRange(c.GetComponent<Animator>().speed, 0.2f, 0.6f);
    }

    [Fact]
    public void SortingOrderScriptsDrawLowerOrNearerInFront()
    {
        var s2d = Sprite("static2d", new Vector3(0, 1.5f, 0));
        // The bump values are set before any frame. Each expected order below already includes its
        // object's bump.
        s2d.AddComponent<Layer_Order_2D_Static>().bump = 3;
        var stat = Sprite("static", new Vector3(0, 0, 7));
        stat.AddComponent<LayerOrderStatic>().bump = 1;
        var sage = Sprite("sage", new Vector3(0, 0, 4));
        sage.AddComponent<Layer_Order_SageSpell>();
        var moving = Sprite("moving", new Vector3(0, 2, 0));
        moving.AddComponent<Moving_Layer_Order>();
        var lo2d = Sprite("lo2d", new Vector3(0, -0.5f, 0));
        Add<LayerOrder2D>(lo2d, l => l.isStatic = true);
        var lo = Sprite("lo", new Vector3(0, 0, 2));
        lo.AddComponent<Layer_Order>();
        PlayerLoop.Run(0.05f);
        Assert.Equal(-147, s2d.GetComponent<Renderer>().sortingOrder);
        Assert.Equal(-6, stat.GetComponent<Renderer>().sortingOrder);
        // LayerOrderStatic removes itself after setting the order. LayerOrder2D does the same when
        // isStatic is true.
        Assert.Null(stat.GetComponent<LayerOrderStatic>());
        Assert.Equal(-4, sage.GetComponent<Renderer>().sortingOrder);
        Assert.Equal(-150, moving.GetComponent<Renderer>().sortingOrder);
        Assert.Equal(50, lo2d.GetComponent<Renderer>().sortingOrder);
        Assert.Null(lo2d.GetComponent<LayerOrder2D>());
        // Layer_Order stays on the object, so moving it to z 3 must change its order to -30 on a
        // later frame.
        lo.transform.position = new Vector3(0, 0, 3);
        PlayerLoop.Run(0.05f);
        Assert.Equal(-30, lo.GetComponent<Renderer>().sortingOrder);
    }

    [Fact]
    public void ChangeSceneOnEnableLoadsTheTargetScene()
    {
        // Title and Field are registered in that order, and targetScene 1 is expected to load
        // Field.
        SceneManager.Register("Title", "Field");
        var keep = new GameObject("kept");
        Object.DontDestroyOnLoad(keep);
        var gone = new GameObject("gone");
        Add<ChangeSceneOnEnable_Script>(new GameObject("door"), d => d.targetScene = 1);
        PlayerLoop.Frames(1);
        Assert.Equal("Field", SceneManager.GetActiveScene().name);
        // Unity's overloaded == reports a destroyed object as null. The plain object therefore
        // went with the old scene, while the DontDestroyOnLoad one survived.
        Assert.True(gone == null);
        Assert.True(keep != null);
    }

    [Fact]
    public void LD40ChangeSceneOnKeyPressLoadsSceneOneOnFlyOrFire()
    {
        SceneManager.Register("Title", "Level1");
        new GameObject("title").AddComponent<LD40_ChangeSceneOnKeyPress>();
        // Two frames without input leave Title active. A press of Fire then loads Level1 within
        // one frame.
        PlayerLoop.Frames(2);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        Input.Press("Fire");
        PlayerLoop.Frames(1);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HideSpriteWhenInAirshipHidesOnlyInTheAirshipScene()
    {
        SceneManager.Register("AirshipScene");
        var go = Sprite("npc", Vector3.zero);
        go.AddComponent<HideSpriteWhenInAirship_Script>();
        // No frame has run yet, so the sprite must be hidden as soon as the component is added in
        // AirshipScene.
        Assert.False(go.GetComponent<SpriteRenderer>().enabled);
        PlayerLoop.Reset();
        // After Reset, with Field as the only registered scene, the same script must leave the
        // sprite shown.
        SceneManager.Register("Field");
        var other = Sprite("npc", Vector3.zero);
        other.AddComponent<HideSpriteWhenInAirship_Script>();
        Assert.True(other.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void ExplosionsPlayTheirClipJitterAndVanish()
    {
        var a = Make("boom", new Vector3(1, 1, 1));
        a.AddComponent<Animator>();
        a.AddComponent<Explosion_Script>();
        var b = Make("boom41", Vector3.zero);
        b.AddComponent<Animator>();
        b.AddComponent<LD41_Explosion_Script>();
        PlayerLoop.Frames(1);
        Assert.True(a.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Explosion7"));
        Assert.True(b.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("LD41_CircleExplosion_Clip"));
        // After one frame the jitter keeps the explosion within 0.35 of its start. Both explosions
        // are destroyed within the next 0.4 s.
        Assert.InRange(Vector3.Distance(a.transform.position, new Vector3(1, 1, 1)), 0f, 0.35f);
        PlayerLoop.Run(0.4f);
        Assert.True(a == null);
        Assert.True(b == null);
    }

    [Fact]
    public void InventoryScriptRecordsItsPlaceAndLeaves()
    {
        // inventoryNumber 4 selects slot 4. The script writes its position into that slot's x, y
        // and z, advances the counter to 5, and destroys its object.
        CoinPlacerScript.inventoryNumber = 4;
        var coin = Make("coin", new Vector3(1, 2, 3));
        coin.AddComponent<Inventory_Script>();
        PlayerLoop.Frames(1);
        Vector4 slot = StaticArrayDeclarer.inventoryVector4Array[4];
        Assert.Equal(new Vector3(1, 2, 3), new Vector3(slot.x, slot.y, slot.z));
        Assert.Equal(5, CoinPlacerScript.inventoryNumber);
        Assert.True(coin == null);
    }

    [Fact]
    public void DisableFogTurnsFogOffAndRefreshesLighting()
    {
        RenderSettings.fog = true;
        // updates is read before the script runs. Exactly one lighting refresh must follow its
        // frame.
        int before = DynamicGI.updates;
        new GameObject("cam").AddComponent<disableFogAndSkyBox>();
        PlayerLoop.Frames(1);
        Assert.False(RenderSettings.fog);
        Assert.Equal(before + 1, DynamicGI.updates);
    }

    [Fact]
    public void ClipScriptsPlayTheirStates()
    {
        var random = new GameObject("random");
        random.AddComponent<Animator>();
        Add<AssignRandomClip>(random, r => r.clipsArray = new[] { "Idle", "Sway" });
        var later = new GameObject("later");
        later.AddComponent<Animator>();
        Add<ChangeClipAfterTime>(later, c => { c.timeUntilChange = 0.5f; c.clipToChangeTo = "Open"; });
        var fronder = new GameObject("fronder");
        fronder.AddComponent<Animator>();
        Add<FronderScript>(fronder, f => f.initialClip = "Frond");
        // This is read before any frame runs, so the random clip must already be playing once the
        // component is added.
        var state = random.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        Assert.True(state.IsName("Idle") || state.IsName("Sway"));
        // At 0.4 s, before timeUntilChange of 0.5, Open is not yet playing. By 1.1 s it is.
        PlayerLoop.Run(0.4f);
        Assert.False(later.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Open"));
        PlayerLoop.Run(0.7f);
        Assert.True(later.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Open"));
        Assert.True(fronder.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Frond"));
    }

    [Fact]
    public void FacadeAppearsWhenThePlayerReachesIt()
    {
        var facade = Sprite("facade", Vector3.zero);
        facade.AddComponent<Animator>();
        Trigger<CircleCollider2D>(facade);
        Add<Facade_Script>(facade, f => f.segmentName = "Rise");
        // The sprite is hidden as soon as the component is added. A Player body inside the trigger
        // then shows it, disables the collider, and plays the clip named by segmentName.
        Assert.False(facade.GetComponent<SpriteRenderer>().enabled);
        Body2D("player", Vector3.zero, "Player");
        PlayerLoop.Run(0.05f);
        Assert.True(facade.GetComponent<SpriteRenderer>().enabled);
        Assert.False(facade.GetComponent<CircleCollider2D>().enabled);
        Assert.True(facade.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Rise"));
    }

    [Fact]
    public void EnemySetActivatorShowsTheSetsForAcquiredItems()
    {
        Mover_2D_Sidescroller.rollingJumpAcquired = true;
        Mover_2D_Sidescroller.swordAcquired = false;
        Mover_2D_Sidescroller.bombAcquired = true;
        Mover_2D_Sidescroller.carpetAcquired = false;
        var sets = new GameObject[4];
        for (int i = 0; i < 4; i++) { sets[i] = new GameObject("set" + i); sets[i].SetActive(false); }
        Add<LD40_EnemySetActivator_Script>(new GameObject("activator"), a =>
        {
            a.bootSet = sets[0]; a.swordSet = sets[1]; a.bombSet = sets[2]; a.carpetSet = sets[3];
        });
        PlayerLoop.Frames(1);
        // Expected states follow boot, sword, bomb, carpet. rollingJumpAcquired is the flag that
        // turns on bootSet.
        Assert.Equal(new[] { true, false, true, false }, System.Array.ConvertAll(sets, s => s.activeSelf));
    }
}
