/*
 * Builds a chibi player with Mover_ChibiCaldavel on a 2D body. It checks how keys and static flags
 * become velocity, animator parameters and spawned projectiles, then adds the level pieces the
 * chibi meets: trampolines, propellers, buttons, doors, health pips with a death fade, and booths
 * that take the chibi away. Chibi resets the static grounding and hurt flags before each build,
 * since statics keep values from earlier tests. Tap holds a key for a set number of frames and
 * then leaves one frame for the release. Booth builds on Chibi and wires a trigger button to
 * whichever booth script it is given.
 */
using ORKFramework;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The chibi player of the 2D side-scroller parts, its health, and the things it uses.
public class ChibiPlayerTests : GameTest
{
    /// <summary>
    /// Filled by Chibi, which every test calls first.
    /// </summary>
    GameObject chibi;
    Rigidbody2D rb;
    Animator anim;

    void Chibi()
    {
        Keys();
        // Grounded with no wall contact on either side, so movement starts from the plain ground
        // case.
        Check_If_Grounded_ChibiCaldavel.isGrounded_ChibiCaldavel = true;
        Check_If_Grounded_ChibiCaldavel.eastSideHit2D_Chibi = Check_If_Grounded_ChibiCaldavel.westSideHit2D_Chibi = false;
        Check_If_Grounded_ChibiCaldavel.high_eastSideHit2D_Chibi = Check_If_Grounded_ChibiCaldavel.high_westSideHit2D_Chibi = false;
        ChibiCaldavel_Health.chibiHurtBool = false;
        chibi = Make("ChibiCaldavel_Prefab", Vector3.zero);
        chibi.tag = "Player";
        // Inactive while parts are added, so the mover's Awake and OnEnable see the charge system
        // and prefabs already set.
        chibi.SetActive(false);
        anim = chibi.AddComponent<Animator>();
        rb = chibi.AddComponent<Rigidbody2D>();
        chibi.AddComponent<BoxCollider2D>();
        var sprite = new GameObject("sprite");
        sprite.AddComponent<SpriteRenderer>();
        // The afterimage starts off; the dodge test expects the dodge to turn it on.
        sprite.AddComponent<After_Image>().enabled = false;
        sprite.transform.SetParent(chibi.transform, false);
        var charge = new GameObject("charge");
        var mover = chibi.AddComponent<Mover_ChibiCaldavel>();
        mover.chargedShotSystem = charge.AddComponent<ParticleSystem>();
        mover.swordPrefab = Shot("sword");
        mover.bigShotPrefab = Shot("bigShot");
        // These forces show up directly as expected speeds below: sword 2, big shot 4, and recoil
        // 3 along x.
        mover.swordForce = 2f; mover.bigShotForce = 4f; mover.bigShotLifeTime = 1f; mover.recoilForce = 3f; mover.swordScale = 1f;
        chibi.SetActive(true);
    }

    /// <summary>
    /// hold counts the frames the key is down; the extra frame after release lets the mover see the
    /// key-up before the test reads any result.
    /// </summary>
    static void Tap(string key, int hold)
    {
        Input.Press(key);
        PlayerLoop.Frames(hold);
        Input.Release(key);
        PlayerLoop.Frames(1);
    }

    [Fact]
    public void ChibiRunsJumpsAndDoubleJumps()
    {
        Chibi();
        Input.Press("right");
        PlayerLoop.Run(0.2f);
        // Running right reaches 2 units/s with AnimNumber 1, and drops to 0 within 0.3 s of
        // letting go.
        Assert.Equal(2f, rb.velocity.x);
        Assert.Equal(1f, anim.GetFloat("AnimNumber"));
        Input.Release("right");
        PlayerLoop.Run(0.3f);
        Assert.Equal(0f, rb.velocity.x);
        rb.velocity = Vector2.zero;
        Tap("space", 1);
        // A jump from the ground gives 5 / 1.5 ≈ 3.333 upward.
        Assert.Equal(5f / 1.5f, rb.velocity.y, 3);
        Check_If_Grounded_ChibiCaldavel.isGrounded_ChibiCaldavel = false;
        PlayerLoop.Frames(1);
        Tap("space", 1);
        // Ungrounded, the next jump counts as the double jump: ModeNumber 4 and the same 3.333
        // speed.
        Assert.Equal(4f, anim.GetFloat("ModeNumber"));
        Assert.Equal(5f / 1.5f, rb.velocity.y, 3);
        // Still in the air a second later, it has no third jump.
        PlayerLoop.Run(1f);
        rb.velocity = Vector2.zero;
        Tap("space", 1);
        Assert.Equal(0f, rb.velocity.y);
    }

    [Fact]
    public void TapFiresASwordAndAHeldChargeABigShot()
    {
        Chibi();
        Tap("x", 1);
        var sword = GameObject.Find("sword(Clone)");
        Assert.Equal(2f, sword.GetComponent<Rigidbody2D>().velocity.x);
        // A one-frame tap throws the sword at swordForce, 0.5 to 0.6 ahead of the chibi.
        Assert.InRange(sword.transform.position.x, 0.5f, 0.6f);
        // Holding for 80 frames charges instead and releases a big shot at bigShotForce; the
        // charge particles end up on sorting layer Layer_2.
        Tap("x", 80);
        Assert.NotNull(GameObject.Find("bigShot(Clone)"));
        Assert.Equal(4f, GameObject.Find("bigShot(Clone)").GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal("Layer_2", GameObject.Find("charge").GetComponent<Renderer>().sortingLayerName);
    }

    [Fact]
    public void HurtRecoilsByDifficulty()
    {
        Chibi();
        Mover_ChibiCaldavel.facingRight = true;
        ChibiCaldavel_Health.chibiHurtBool = true;
        PlayerLoop.Frames(1);
        // Hurt while facing right, the chibi is pushed back at −recoilForce in x and 8 up, with
        // ModeNumber 7, and the hurt flag is consumed.
        Assert.Equal(new Vector2(-3, 8), rb.velocity);
        Assert.Equal(7f, anim.GetFloat("ModeNumber"));
        Assert.False(ChibiCaldavel_Health.chibiHurtBool);
        // On the very easy difficulty, the same hurt gives no knockback.
        ORK.Game.Variables.Set("ORK_SidescrollerDifficulty_VeryEasy", true);
        rb.velocity = Vector2.zero;
        ChibiCaldavel_Health.chibiHurtBool = true;
        PlayerLoop.Frames(1);
        Assert.Equal(Vector2.zero, rb.velocity);
    }

    [Fact]
    public void GroundDodgeDashesAndIgnoresEnemies()
    {
        Chibi();
        PlayerLoop.Run(1.1f);
        // A two-frame tap of c on the ground dodges: enemies are ignored, ModeNumber is 9, x speed
        // is 4 and the afterimage is on; ignoring enemies ends within half a second.
        Tap("c", 2);
        var mover = chibi.GetComponent<Mover_ChibiCaldavel>();
        Assert.True(mover.ignoringEnemiesBool);
        Assert.Equal(9f, anim.GetFloat("ModeNumber"));
        Assert.Equal(4f, rb.velocity.x);
        Assert.True(chibi.GetComponentInChildren<After_Image>().enabled);
        PlayerLoop.Run(0.5f);
        Assert.False(mover.ignoringEnemiesBool);
    }

    [Fact]
    public void TrampolineButtonAndPropellerLaunchOrCarryTheChibi()
    {
        Chibi();
        var tramp = Make("trampoline", new Vector3(5, 0, 0));
        tramp.AddComponent<Animator>();
        Trigger<BoxCollider2D>(tramp);
        tramp.AddComponent<ChibiTrampolineScript>();
        var prop = Make("propeller", new Vector3(-5, 0, 0));
        prop.AddComponent<BoxCollider2D>();
        prop.AddComponent<ChibiPropellerScript>();
        // The trampoline is a trigger and the propeller a solid collider; a frame passes before
        // the chibi is moved onto either.
        PlayerLoop.Frames(1);
        chibi.transform.position = new Vector3(5, 0, 0);
        PlayerLoop.Run(0.2f);
        Assert.Equal(1f, tramp.GetComponent<Animator>().GetFloat("ModeNumber"));
        // On the trampoline the chibi is launched upward at 4.9 or more, and the trampoline's
        // ModeNumber becomes 1.
        Assert.True(rb.velocity.y >= 4.9f);
        rb.velocity = Vector2.zero;
        // Touching the propeller sets isStandingOnPropeller, and moving 4 units away clears it.
        chibi.transform.position = new Vector3(-5, 0, 0);
        PlayerLoop.Run(0.05f);
        Assert.True(chibi.GetComponent<Mover_ChibiCaldavel>().isStandingOnPropeller);
        chibi.transform.position = new Vector3(-9, 0, 0);
        PlayerLoop.Run(0.05f);
        Assert.False(chibi.GetComponent<Mover_ChibiCaldavel>().isStandingOnPropeller);
    }

    [Fact]
    public void AprilButtonLaunchesOnceAndThenSwitchesItsTargets()
    {
        Chibi();
        var gate = new GameObject("gate").AddComponent<SpriteShadowScript>();
        gate.enabled = false;
        var wall = new GameObject("wall").AddComponent<BoxCollider2D>();
        var button = Make("button", new Vector3(3, 0, 0));
        var buttonAnim = button.AddComponent<Animator>();
        Trigger<BoxCollider2D>(button);
        // The button is given the component to enable, the collider to disable and the animator to
        // play.
        Add<AprilButton_2D_Behavior>(button, b => { b.componentToActivate = gate; b.colliderToDeactive = wall; b.anim = buttonAnim; });
        PlayerLoop.Frames(1);
        chibi.transform.position = new Vector3(3, 0, 0);
        // Stepping on it plays the depressing clip and throws the chibi up at 3.9 or more; within
        // a second it has enabled the gate, disabled the wall and removed its own script, so it
        // cannot fire again.
        PlayerLoop.Run(0.05f);
        Assert.True(buttonAnim.GetCurrentAnimatorStateInfo(0).IsName("AprilButton_2D_Depressing"));
        Assert.True(rb.velocity.y >= 3.9f);
        PlayerLoop.Run(1f);
        Assert.True(gate.enabled);
        Assert.False(wall.enabled);
        Assert.Null(button.GetComponent<AprilButton_2D_Behavior>());
    }

    [Fact]
    public void DoorTeleportsTheChibiWhenPushedUp()
    {
        Chibi();
        var door = Make("door", new Vector3(2, 0, 0));
        var doorAnim = door.AddComponent<Animator>();
        Trigger<BoxCollider2D>(door);
        Add<ChibiDoorTeleportScript>(door, d => { d.destination = new Vector3(40, 2, 0); d.myChibiCaldavel = chibi; });
        // The chibi already overlaps the door when up is pressed.
        chibi.transform.position = new Vector3(2, 0, 0);
        PlayerLoop.Run(0.05f);
        Input.Press("up");
        PlayerLoop.Frames(1);
        // Up starts the door's fade clip at once, and the chibi reaches destination within about a
        // second.
        Assert.True(doorAnim.GetCurrentAnimatorStateInfo(0).IsName("ChibiDoorFadeClip"));
        PlayerLoop.Run(1.05f);
        Assert.Equal(new Vector3(40, 2, 0), chibi.transform.position);
    }

    [Fact]
    public void ChibiHealthShowsPipsAndDiesIntoAReload()
    {
        SceneManager.Register("LD41_Level");
        Chibi();
        // Two pips for a maxHealth of 2, one SpriteRenderer per point.
        var pips = new[] { new GameObject("pip0"), new GameObject("pip1") };
        foreach (var p in pips) p.AddComponent<SpriteRenderer>();
        var fader = new GameObject("fader");
        fader.AddComponent<Animator>();
        fader.SetActive(false);
        chibi.AddComponent<CapsuleCollider2D>();
        chibi.AddComponent<Check_If_Grounded_ChibiCaldavel>();
        var sprite = chibi.GetComponentInChildren<SpriteRenderer>();
        var health = Add<ChibiCaldavel_Health>(chibi, h =>
        {
            h.healthPointObjects = pips; h.myFader = fader; h.maxHealth = 2; h.hurtColor = Color.red;
            h.spRend = sprite; h.chargedShotSystem = chibi.GetComponent<Mover_ChibiCaldavel>().chargedShotSystem;
        });
        Trigger<BoxCollider2D>(chibi);
        var crab = Make("crab", new Vector3(0.5f, 0, 0));
        crab.tag = "Enemy";
        crab.AddComponent<BoxCollider2D>();
        PlayerLoop.Run(0.05f);
        // Touching an Enemy-tagged crab costs one point: health 1, first pip shown, second hidden.
        Assert.Equal(1, health.currentHealth);
        Assert.True(pips[0].GetComponent<SpriteRenderer>().enabled);
        Assert.False(pips[1].GetComponent<SpriteRenderer>().enabled);
        Object.Destroy(crab);
        var lava = Make("lava", Vector3.zero);
        lava.tag = "Lava";
        Trigger<BoxCollider2D>(lava);
        // Lava-tagged contact at 1 health disables the mover and sets ModeNumber 6; 2 s later the
        // fader is active, and 3 s after that the chibi object is gone.
        PlayerLoop.Run(0.05f);
        Assert.False(chibi.GetComponent<Mover_ChibiCaldavel>().enabled);
        Assert.Equal(6f, anim.GetFloat("ModeNumber"));
        PlayerLoop.Run(2f);
        Assert.True(fader.activeSelf);
        PlayerLoop.Run(3f);
        Assert.True(chibi == null);
    }

    // A booth with its particles, the trigger button in front of it, and the chibi walking in.
    GameObject Booth<T>(System.Action<T> setup) where T : MonoBehaviour
    {
        Chibi();
        var sprite = chibi.GetComponentInChildren<SpriteRenderer>();
        // Health here has no pips, only the sprite.
        Add<ChibiCaldavel_Health>(chibi, h => { h.spRend = sprite; h.healthPointObjects = new GameObject[0]; });
        var root = new GameObject("stage");
        var booth = Make("booth", new Vector3(4, 0, 0));
        booth.transform.SetParent(root.transform);
        booth.AddComponent<Animator>().Play("Idle", 0, 2f);
        // A 3×3 trigger centred on x = 4, the spot the tests move the chibi to.
        Trigger<BoxCollider2D>(booth).size = new Vector2(3, 3);
        new GameObject("sparkles").AddComponent<ParticleSystem>().transform.SetParent(booth.transform);
        var script = Add<T>(booth, setup);
        var button = Make("button", new Vector3(4, 0, 0));
        Trigger<BoxCollider2D>(button);
        // Each "as" cast gives null for the booth type T is not, so when T is one of the two booth
        // scripts only that field is set.
        Add<ChibiBooth_TriggerButton_Script>(button, b => { b.CBS = script as Chibi_Booth_Script; b.CBSS = script as Chibi_BoothSage_Script; });
        PlayerLoop.Frames(1);
        return booth;
    }

    [Fact]
    public void BoothWelcomesTheChibiAndZoomsItAway()
    {
        SceneManager.Register("LD41_Level");
        // Set beforehand so the test can see the booth clear it.
        ORK.Game.Variables.Set("ORKVariable_spawnPositionHasBeenSet", true);
        var ship = new GameObject("ship");
        ship.AddComponent<Animator>();
        var booth = Booth<Chibi_Booth_Script>(b => { b.myChibiCaldavel = null; b.mySpaceShip = ship; });
        // The chibi is handed to the booth only after the booth is built.
        booth.GetComponent<Chibi_Booth_Script>().myChibiCaldavel = chibi;
        // Added disabled with a target of 7, so AnimNumber 7 on the ship later shows it was
        // enabled during the sequence.
        Add<SetAnimNumberOnEnable>(ship, l => { l.desiredFloat = 7f; l.enabled = false; });
        var particles = booth.GetComponentInChildren<ParticleSystem>();
        // Particles are stopped first so that their playing shows the booth's reaction.
        particles.Stop();
        chibi.transform.position = new Vector3(4, 0, 0);
        // Within 0.1 s of entering, the particles play. By 1.2 s they have stopped and the button
        // is gone. The chibi's mover and body are switched off, its sprite is hidden, and it is
        // parented to the stage root and playing the zoom clip.
        PlayerLoop.Run(0.1f);
        Assert.True(particles.isPlaying);
        PlayerLoop.Run(1.1f);
        Assert.True(particles.isStopped);
        Assert.Null(GameObject.Find("button"));
        Assert.False(chibi.GetComponent<Mover_ChibiCaldavel>().enabled);
        Assert.False(chibi.GetComponent<Rigidbody2D>().simulated);
        Assert.False(chibi.GetComponentInChildren<SpriteRenderer>().enabled);
        Assert.Same(booth.transform.root, chibi.transform.parent);
        Assert.True(chibi.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("ChibiCaldavel_Clip_BoothZoom"));
        Assert.False(ORK.Game.Variables.GetBool("ORKVariable_spawnPositionHasBeenSet"));
        // Eight seconds on, the ship shows AnimNumber 7.
        PlayerLoop.Run(8f);
        Assert.Equal(7f, ship.GetComponent<Animator>().GetFloat("AnimNumber"));
    }

    [Fact]
    public void SageBoothAnimatesInAndOutWithTheChibi()
    {
        SceneManager.Register("Beach");
        var booth = Booth<Chibi_BoothSage_Script>(b => { });
        booth.GetComponent<Chibi_BoothSage_Script>().myChibiCaldavel = chibi;
        // The sage booth is checked without its trigger button.
        Object.Destroy(GameObject.Find("button"));
        var particles = booth.GetComponentInChildren<ParticleSystem>();
        particles.Stop();
        chibi.transform.position = new Vector3(4, 0, 0);
        // Entering plays the particles and sets the booth's ModeNumber to 2; after the chibi
        // leaves to x = 20, within 1.1 s they stop and ModeNumber is 5.
        PlayerLoop.Run(0.05f);
        Assert.True(particles.isPlaying);
        Assert.Equal(2f, booth.GetComponent<Animator>().GetFloat("ModeNumber"));
        chibi.transform.position = new Vector3(20, 0, 0);
        PlayerLoop.Run(1.1f);
        Assert.True(particles.isStopped);
        Assert.Equal(5f, booth.GetComponent<Animator>().GetFloat("ModeNumber"));
        // Setting boothActivationBool directly moves the booth to ModeNumber 6 and starts the
        // chibi's beach-sage zoom clip within one frame.
        booth.GetComponent<Chibi_BoothSage_Script>().boothActivationBool = true;
        PlayerLoop.Frames(1);
        Assert.Equal(6f, booth.GetComponent<Animator>().GetFloat("ModeNumber"));
        Assert.True(chibi.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("ChibiCaldavel_Clip_BoothZoom_BeachSage"));
    }
}
