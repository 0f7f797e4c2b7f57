/*
 * Drives three character scripts through simulated time: the parametric facing picker writing Mode
 * and Direction to an Animator, an NPC that jumps from the ground on a timer, and the LD40
 * player's health. The health tests share one builder and set the four static potion flags first.
 * Those flags persist between tests, and the starting health in the first test depends on them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Parametric facing, the jumping NPC and the LD40 player's health.
public class JumpAndFacingScriptTests : GameTest
{
    [Fact]
    public void ParametricFacingSetsModeAndDirectionFromTheYaw()
    {
        var npc = new GameObject("npc");
        var anim = npc.AddComponent<Animator>();
        // Mode 3 is requested, but after one frame at yaw 90 the Animator's Mode reads 2. Only
        // after about 6 s does it reach 3, with Direction 6.
        var facing = Add<SpriteFacingParametricScript>(npc, f => f.mode = 3f);
        npc.transform.rotation = Quaternion.Euler(0, 90, 0);
        PlayerLoop.Frames(1);
        Assert.Equal(2f, anim.GetFloat("Mode"));
        PlayerLoop.Run(6.05f);
        Assert.Equal(3f, anim.GetFloat("Mode"));
        Assert.Equal(6f, anim.GetFloat("Direction"));
        // Mode 5 with resetBool set plays MeltUpClip within 0.1 s and clears resetBool.
        facing.mode = 5f;
        facing.resetBool = true;
        PlayerLoop.Run(0.1f);
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("MeltUpClip"));
        Assert.False(facing.resetBool);
    }

    [Fact]
    public void NpcJumpsFromTheGroundAtItsRate()
    {
        var npc = Make("npc", new Vector3(0, 0.5f, 0));
        npc.layer = LayerMask.NameToLayer("NPC");
        npc.AddComponent<CapsuleCollider>();
        npc.AddComponent<Rigidbody>();
        var anim = npc.AddComponent<Animator>();
        // Mask 1 selects only layer 0, and the NPC jumps with force 5 at rate 2.
        var jumper = Add<NPC_JumpScript>(npc, j => { j.myLayerMask = 1; j.jumpForce = 5f; j.jumpRate = 2f; });
        Make("ground", new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>();
        // After 2.2 s on the ground the upward speed is 5, and on the next frame ModeNumber is 9.
        PlayerLoop.Run(2.2f);
        Assert.Equal(5f, npc.GetComponent<Rigidbody>().velocity.y);
        PlayerLoop.Frames(1);
        Assert.Equal(9f, anim.GetFloat("ModeNumber"));
        // In the air only the horizontal speed is held to its limit.
        npc.GetComponent<Rigidbody>().velocity = new Vector3(1f, 5f, 0f);
        PlayerLoop.Frames(2);
        Assert.Equal(new Vector3(1f, 5f, 0f), npc.GetComponent<Rigidbody>().velocity);
    }

    /// <summary>
    /// The root holds the mover and ground check, while the child body holds the rigid body,
    /// trigger, green sprite and health script. The fader starts inactive.
    /// </summary>
    static GameObject Chibi(out LD40_Player_Health health, int maxHealth)
    {
        var chibi = new GameObject("chibi");
        chibi.AddComponent<Animator>();
        chibi.AddComponent<CapsuleCollider2D>();
        chibi.AddComponent<Mover_2D_Sidescroller>();
        chibi.AddComponent<Check_If_Grounded_Sidescroller>();
        var body = Make("body", Vector3.zero);
        body.transform.SetParent(chibi.transform);
        body.AddComponent<Rigidbody2D>();
        Trigger<BoxCollider2D>(body);
        var sr = body.AddComponent<SpriteRenderer>();
        sr.color = Color.green;
        var fader = new GameObject("fader");
        fader.AddComponent<Animator>();
        fader.SetActive(false);
        health = Add<LD40_Player_Health>(body, h => { h.maxHealth = maxHealth; h.spRend = sr; h.myFader = fader; });
        return chibi;
    }

    [Fact]
    public void LD40PlayerFlashesOnAWoundAndIsSparedForAWhile()
    {
        // With only potion1 acquired, starting health is maxHealth 2 + 1 = 3.
        LD40_ItemCollectionScript.potion1Acquired = true;
        LD40_ItemCollectionScript.potion2Acquired = LD40_ItemCollectionScript.potion3Acquired = LD40_ItemCollectionScript.potion4Acquired = false;
        LD40_Player_Health health;
        var chibi = Chibi(out health, 2);
        PlayerLoop.Frames(1);
        Assert.Equal(3, health.currentHealth);
        var crab = Make("crab", Vector3.zero);
        crab.tag = "Enemy";
        crab.AddComponent<BoxCollider2D>();
        // The crab stays overlapping. The first touch costs one health and turns the sprite white,
        // the next loss does not come within 1 s, and it has come by 1.7 s.
        PlayerLoop.Run(0.05f);
        Assert.Equal(2, health.currentHealth);
        Assert.Equal(Color.white, health.spRend.color);
        PlayerLoop.Run(1f);
        Assert.Equal(2, health.currentHealth);
        PlayerLoop.Run(0.7f);
        Assert.Equal(1, health.currentHealth);
    }

    [Fact]
    public void LD40PlayerDiesInLavaAndTheSceneReloads()
    {
        // LD40_Level is registered so the reload after death has a scene to load.
        SceneManager.Register("LD40_Level");
        LD40_ItemCollectionScript.potion1Acquired = LD40_ItemCollectionScript.potion2Acquired = false;
        LD40_ItemCollectionScript.potion3Acquired = LD40_ItemCollectionScript.potion4Acquired = false;
        LD40_Player_Health health;
        var chibi = Chibi(out health, 3);
        PlayerLoop.Frames(1);
        var lava = Make("lava", Vector3.zero);
        lava.tag = "Lava";
        lava.AddComponent<BoxCollider2D>();
        // Lava disables the mover and ground check, sets ModeNumber 4, shows the fader and raises
        // the static death-sound flag. Three seconds later the chibi is gone.
        PlayerLoop.Run(0.05f);
        Assert.False(chibi.GetComponent<Mover_2D_Sidescroller>().enabled);
        Assert.False(chibi.GetComponent<Check_If_Grounded_Sidescroller>().enabled);
        Assert.Equal(4f, chibi.GetComponent<Animator>().GetFloat("ModeNumber"));
        Assert.True(health.myFader.activeSelf);
        Assert.True(LD40_AudioManagerScript.playerDeath_SEBool);
        PlayerLoop.Run(3f);
        Assert.True(chibi == null);
    }
}
