/*
 * Runs sprite and effect scripts inside a simulated Unity player loop and checks what each leaves
 * behind: positions, colours, sorting orders, Rigidbody constraints and which objects still exist.
 * Each test builds its objects with the shared GameTest helpers and configures the script under
 * test. It then advances time with PlayerLoop.Run for seconds or PlayerLoop.Frames for whole
 * frames before asserting. Several tests write static fields on game scripts first, such as the
 * inventory counter, power-up flags and the grounded flag, so each result depends on those values
 * being set in the order shown. Destroyed objects are detected by comparing the reference with
 * null, relying on Unity's equality check for destroyed objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Scripts that tint, fade, sort, switch or spawn sprites and their effects.
public class SpriteScriptTests : GameTest
{
    /// <summary>
    /// Builds a named object at the given position through Make and gives it a SpriteRenderer, the
    /// component the sprite scripts below read and write.
    /// </summary>
    static GameObject Sprite(string name, Vector3 position)
    {
        var go = Make(name, position);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    // The red drop that LD40_DropletSpawner_Script spawns.
    static GameObject Droplet(GameObject splash)
    {
        // The drop prefab is built in place. Its red colour lets the splash test see that the
        // splash copies the drop's tint, and the trigger collider plus Rigidbody2D give it physics
        // contacts.
        var prefab = PlayerLoop.Prefab("drop");
        prefab.AddComponent<SpriteRenderer>().color = Color.red;
        Trigger<BoxCollider2D>(prefab);
        prefab.AddComponent<Rigidbody2D>();
        // The splash prefab is passed in so each test decides what the droplet spawns when it
        // lands.
        prefab.AddComponent<LD40_Droplet_Script>().Splash = splash;
        return prefab;
    }

    [Fact]
    public void DropletSplashesOnGroundInItsOwnColour()
    {
        var splash = PlayerLoop.Prefab("splash");
        splash.AddComponent<SpriteRenderer>();
        // The drop starts at y = 1 and the ground at y = 1.5, so with default box sizes their
        // colliders overlap from the first physics step.
        var drop = Object.Instantiate(Droplet(splash), new Vector3(0, 1, 0), Quaternion.identity);
        // The ground is named Ground_01 and carries only a plain BoxCollider2D, so this is the
        // object the drop is expected to splash on.
        var ground = Make("Ground_01", new Vector3(0, 1.5f, 0));
        ground.AddComponent<BoxCollider2D>();
        PlayerLoop.Run(0.05f);
        Assert.True(drop == null);
        var copy = GameObject.Find("splash(Clone)");
        // The splash is expected 0.1 below the drop's start, at y = 0.9, not at the ground's
        // position.
        Assert.Equal(new Vector3(0, 0.9f, 0), copy.transform.position);
        // Red is the colour set on the droplet prefab; the splash prefab's own SpriteRenderer was
        // left at its default, so the splash takes its tint from the drop.
        Assert.Equal(Color.red, copy.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void SpawnedDropletOnARockDriesUpAfterTwoSeconds()
    {
        // A Rock with a solid collider gives the droplet something other than ground to land on.
        Make("Rock", Vector3.zero).AddComponent<BoxCollider2D>();
        var drop = Object.Instantiate(Droplet(PlayerLoop.Prefab("splash")), Vector3.zero, Quaternion.identity);
        // Brackets the two-second lifetime on both sides: the drop still exists at 1.9 s and is
        // gone by 2.05 s.
        PlayerLoop.Run(1.9f);
        Assert.True(drop != null);
        PlayerLoop.Run(0.15f);
        Assert.True(drop == null);
    }

    [Fact]
    public void LayerOrderWithElevationSortsByFeetAndHeight()
    {
        var go = Sprite("tree", new Vector3(0, 2, 0));
        // With the tree at y = 2 and an elevation of 1, one frame is enough for the script to
        // write a sortingOrder of -94.
        Add<Layer_Order_With_Elevation>(go, l => l.elevation = 1f);
        PlayerLoop.Frames(1);
        Assert.Equal(-94, go.GetComponent<Renderer>().sortingOrder);
    }

    [Fact]
    public void SpriteShadowCastsWhileEnabled()
    {
        var go = Sprite("npc", Vector3.zero);
        var s = go.AddComponent<SpriteShadowScript>();
        var rend = go.GetComponent<SpriteRenderer>();
        // These are asserted right after AddComponent with no frame run, so the shadow settings
        // are expected on enable, and disabling is expected to switch casting off again.
        Assert.Equal(UnityEngine.Rendering.ShadowCastingMode.On, rend.shadowCastingMode);
        Assert.False(rend.receiveShadows);
        s.enabled = false;
        Assert.Equal(UnityEngine.Rendering.ShadowCastingMode.Off, rend.shadowCastingMode);
    }

    [Fact]
    public void CoinsCountIntoTheSharedInventory()
    {
        // A fresh CoinPlacerScript is expected to set the shared inventoryNumber to 100 after one
        // frame.
        new GameObject("placer").AddComponent<CoinPlacerScript>();
        PlayerLoop.Frames(1);
        Assert.Equal(100, CoinPlacerScript.inventoryNumber);
        // The coin is added while inventoryNumber is 7 and the counter is changed to 8 afterwards,
        // so the pickup landing in slot 7 shows the coin keeps the slot it had when added.
        CoinPlacerScript.inventoryNumber = 7;
        // Slot 7's w starts at 5 and is expected to reach 15 after pickup, so one coin adds 10 to
        // its slot's w.
        StaticArrayDeclarer.inventoryVector4Array[7].w = 5;
        var coin = Make("coin", Vector3.zero);
        Trigger<SphereCollider>(coin);
        coin.AddComponent<CoinInstanceScript>();
        CoinPlacerScript.inventoryNumber = 8;
        // A Player-tagged body at the coin's position triggers the pickup, after which the coin is
        // expected to be destroyed.
        Body("player", Vector3.zero, "Player");
        PlayerLoop.Run(0.05f);
        Assert.Equal(15f, StaticArrayDeclarer.inventoryVector4Array[7].w);
        Assert.True(coin == null);
    }

    [Fact]
    public void BombExplodesAfterThreeSecondsForOneSecond()
    {
        var blast = PlayerLoop.Prefab("blast");
        var hit = PlayerLoop.Prefab("hitbox");
        var prefab = PlayerLoop.Prefab("bomb");
        var script = prefab.AddComponent<LD40_Bomb_Script>();
        script.explosionGraphicsPrefab = blast; script.hitBoxPrefab = hit;
        // The bomb sits at x = 2 so the hit box position can be checked against it.
        var bomb = Object.Instantiate(prefab, new Vector3(2, 0, 0), Quaternion.identity);
        // Timeline: nothing at 2.9 s; by 3.2 s the hit box is at the bomb's position, the
        // explosion sound flag is set and the bomb is destroyed; by 4.2 s the blast graphic is
        // gone again.
        PlayerLoop.Run(2.9f);
        Assert.Null(GameObject.Find("blast(Clone)"));
        PlayerLoop.Run(0.3f);
        Assert.Equal(new Vector3(2, 0, 0), GameObject.Find("hitbox(Clone)").transform.position);
        Assert.True(LD40_AudioManagerScript.bombExplosion_SEBool);
        Assert.True(bomb == null);
        PlayerLoop.Run(1f);
        Assert.Null(GameObject.Find("blast(Clone)"));
    }

    [Fact]
    public void BombDropperDropsOnlyWithThePowerUpAndAtItsRate()
    {
        var bombPrefab = PlayerLoop.Prefab("bomb");
        // bombAcquired is a static flag on the mover; with it false the dropper component is
        // expected to be destroyed within one frame.
        Mover_2D_Sidescroller.bombAcquired = false;
        var without = Add<LD40_BombDropper_Script>(new GameObject("a"), d => d.bombPrefab = bombPrefab);
        PlayerLoop.Frames(1);
        Assert.True(without == null);
        Mover_2D_Sidescroller.bombAcquired = true;
        // With a bombRate of 1 s, the second press only two frames later falls inside the
        // cooldown, so exactly one bomb is expected, at the dropper's x = 1.
        Add<LD40_BombDropper_Script>(Make("player", new Vector3(1, 0, 0)), d => { d.bombPrefab = bombPrefab; d.bombRate = 1f; });
        // Press, release, then press again, so that a second spawn can only be blocked by the rate
        // and not by the button still being held.
        Input.Press("BombButton");
        PlayerLoop.Frames(1);
        Input.Release("BombButton");
        PlayerLoop.Frames(1);
        Input.Press("BombButton");
        PlayerLoop.Frames(1);
        Assert.Single(Named("bomb(Clone)"));
        Assert.Equal(new Vector3(1, 0, 0), Named("bomb(Clone)")[0].position);
    }

    [Fact]
    public void ColliderShrinksInTheAir()
    {
        var player = new GameObject("player");
        var caps = player.AddComponent<CapsuleCollider2D>();
        player.AddComponent<LD40_ChangeColliderSizeWhenJumping>();
        // The collider follows the static grounded flag each frame: airborne gives size 0.3 x 0.5
        // with offset y 0.5, and grounded gives height 0.8.
        Check_If_Grounded_Sidescroller.isGrounded_Sidescroller = false;
        PlayerLoop.Frames(1);
        Assert.Equal(new Vector2(0.3f, 0.5f), caps.size);
        Assert.Equal(new Vector2(0f, 0.5f), caps.offset);
        Check_If_Grounded_Sidescroller.isGrounded_Sidescroller = true;
        PlayerLoop.Frames(1);
        Assert.Equal(new Vector2(0.3f, 0.8f), caps.size);
    }

    [Fact]
    public void LockSpriteColorUndoesChanges()
    {
        var go = Sprite("s", Vector3.zero);
        go.GetComponent<SpriteRenderer>().color = Color.green;
        // Green, the colour present when the script starts, is the one it keeps restoring.
        go.AddComponent<LockSpriteColor>();
        PlayerLoop.Frames(1);
        // The colour is changed after the first frame, so the test checks the restore in a later
        // update and not only a start-time capture.
        go.GetComponent<SpriteRenderer>().color = Color.red;
        PlayerLoop.Frames(1);
        Assert.Equal(Color.green, go.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void SetAnimNumberRestartsAndSetsTheNumberOnce()
    {
        var go = new GameObject("npc");
        var anim = go.AddComponent<Animator>();
        Add<SetAnimNumberOnEnable>(go, s => s.desiredFloat = 3f);
        // Checked with no frame run, so AnimNumber and the restart to New State are expected on
        // enable; after one frame the component is expected to have removed itself.
        Assert.Equal(3f, anim.GetFloat("AnimNumber"));
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("New State"));
        PlayerLoop.Frames(1);
        Assert.Null(go.GetComponent<SetAnimNumberOnEnable>());
    }

    [Fact]
    public void BattleScenePlacementAndFreezing()
    {
        // The battle scripts are expected to act only in a scene named Battle Scene; the Field
        // test below is the counterpart.
        SceneManager.Register("Battle Scene");
        var fighter = Make("fighter", Vector3.zero);
        Add<SetBattlePosition>(fighter, s => s.myBattlePosition = new Vector3(4, 0, 2));
        var carried = new GameObject("carried");
        // carried starts inactive and is activated only after its camera child and scripts are
        // attached, so FreezeRB_InBattle's enable step runs with the camera already in place.
        carried.SetActive(false);
        var cam = new GameObject("cam").AddComponent<Camera>();
        cam.transform.SetParent(carried.transform);
        carried.AddComponent<Rigidbody>();
        carried.AddComponent<FreezeRB_InBattle>();
        carried.SetActive(true);
        var a = new GameObject("a");
        Add<DisableChildrenOnBattleEntry_Script>(new GameObject("party"), d => d.childs = new[] { a });
        PlayerLoop.Frames(1);
        Assert.Equal(new Vector3(4, 0, 2), fighter.transform.position);
        // In battle the child camera is expected to be off and the Rigidbody fully frozen; outside
        // battle only rotation is frozen.
        Assert.False(cam.enabled);
        Assert.Equal(RigidbodyConstraints.FreezeAll, carried.GetComponent<Rigidbody>().constraints);
        Assert.False(a.activeSelf);
    }

    [Fact]
    public void OutsideBattleOnlyRotationFreezes()
    {
        SceneManager.Register("Field");
        var fighter = Make("fighter", Vector3.zero);
        Add<SetBattlePosition>(fighter, s => s.myBattlePosition = new Vector3(4, 0, 2));
        var carried = new GameObject("carried");
        carried.AddComponent<Rigidbody>();
        carried.AddComponent<FreezeRB_InBattle>();
        var a = new GameObject("a");
        Add<DisableChildrenOnBattleEntry_Script>(new GameObject("party"), d => d.childs = new[] { a });
        PlayerLoop.Frames(1);
        // Outside the battle scene the fighter keeps its position and the listed children stay
        // active.
        Assert.Equal(Vector3.zero, fighter.transform.position);
        Assert.Equal(RigidbodyConstraints.FreezeRotation, carried.GetComponent<Rigidbody>().constraints);
        Assert.True(a.activeSelf);
    }

    [Fact]
    public void CollectedItemsAreGoneOnReload()
    {
        // Both flags are static: the sword flag is true, so the sword pickup should vanish on
        // load, and the potion flag is false, so the potion stays.
        Mover_2D_Sidescroller.swordAcquired = true;
        LD40_ItemCollectionScript.potion2Acquired = false;
        var sword = new GameObject("sword");
        Add<LD40_DestroyCollectedItemOnReload_Script>(sword, d => d.itemType = "Sword");
        var potion = new GameObject("potion");
        Add<LD40_DestroyCollectedItemOnReload_Script>(potion, d => d.itemType = "Potion2");
        PlayerLoop.Frames(1);
        Assert.True(sword == null);
        Assert.True(potion != null);
    }

    [Fact]
    public void AfterimageLerpFadesToClearInHalfASecond()
    {
        var go = Sprite("ghost", Vector3.zero);
        // Starting from (1, 0.5, 0, 1), alpha is expected near 0.5 at 0.25 s and at 0 by 0.55 s,
        // while the other channels stay as they were.
        go.GetComponent<Renderer>().material.color = new Color(1, 0.5f, 0, 1);
        go.AddComponent<Afterimage_Lerp>();
        PlayerLoop.Run(0.25f);
        Assert.InRange(go.GetComponent<Renderer>().material.color.a, 0.4f, 0.6f);
        PlayerLoop.Run(0.3f);
        Assert.Equal(new Color(1, 128 / 255f, 0, 0), go.GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void TriggerAudioSourcePlaysOnEachEnable()
    {
        var go = new GameObject("sfx");
        var source = go.AddComponent<AudioSource>();
        // A clip is assigned so the source has something to play.
        source.clip = new AudioClip();
        go.AddComponent<triggerAudioSource>();
        // Adding the component to an active object enables it once, and this deactivate and
        // reactivate cycle enables it again, giving the two plays counted in played.
        go.SetActive(false);
        go.SetActive(true);
        Assert.Equal(2, source.played.Count);
        Assert.True(source.isPlaying);
    }

    [Fact]
    public void GasCloudFadesShrinksAndDrifts()
    {
        var gas = Sprite("gas", Vector3.zero);
        gas.AddComponent<Animator>();
        gas.AddComponent<Rigidbody>();
        gas.transform.localScale = new Vector3(2, 2, 2);
        // From scale 2 with a clear target colour, after about two seconds the cloud is expected
        // at scale 0.5, fully clear, and rising at 1 unit per second because moveUp is set.
        Add<GasCloudScript>(gas, g => { g.TargetColor = Color.clear; g.moveUp = true; });
        PlayerLoop.Run(2.05f);
        Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), gas.transform.localScale);
        Assert.Equal(Color.clear, gas.GetComponent<Renderer>().material.color);
        Assert.Equal(new Vector3(0, 1, 0), gas.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void SingleHealPlaysTheChosenClip()
    {
        var go = new GameObject("heal");
        go.AddComponent<Animator>();
        // clipNumber 1 is expected to select SingleHeal_Clip_2, so the clip names are numbered one
        // higher than clipNumber.
        Add<SingleHeal_Spell_Script>(go, s => s.clipNumber = 1);
        PlayerLoop.Frames(1);
        Assert.True(go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("SingleHeal_Clip_2"));
    }

    [Fact]
    public void EarthwormLegsTrailAPointAheadOfTheTarget()
    {
        var body = Make("worm", new Vector3(5, 0, 0));
        var legs = new GameObject("legs");
        legs.AddComponent<Animator>();
        // After one frame the legs' animation is expected just past animationOffsetAmount, 0.25.
        // After two more seconds of smoothing they settle at the body's x and y but at z = 2.
        Add<Earthworm_Legs_Script>(legs, l => { l.target = body.transform; l.smoothTime = 0.1f; l.animationOffsetAmount = 0.25f; });
        PlayerLoop.Frames(1);
        Assert.InRange(legs.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime, 0.25f, 0.27f);
        PlayerLoop.Run(2f);
        Assert.Equal(new Vector3(5, 0, 2), legs.transform.position);
    }

    [Fact]
    public void LerpColorAccordingToPositionTintsByDepth()
    {
        var go = Sprite("bush", new Vector3(0, 0, 5));
        // z = 5 is halfway between minimumZ 0 and maximumZ 10, so the tint is halfway from black
        // to white: 0.5 grey with alpha 1.
        Add<LerpColorAccordingToPosition>(go, l => { l.minimumZ = 0; l.maximumZ = 10; l.minColor = Color.black; l.maxColor = Color.white; });
        PlayerLoop.Frames(1);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), go.GetComponent<SpriteRenderer>().color);
    }
}
