/*
 * Tests the LD40 side-scroller mover and the dungeon's camera-relative facing. Keys are held or
 * objects moved frame by frame, and the tests read rigid-body speeds, the static facing flag,
 * spawned clones and Animator floats. The mover reads static grounded, wall-hit and ability flags,
 * so each test sets them before adding it.
 */
using UnityEngine;
using Xunit;

// The LD40 side-scroller's mover and the dungeon's camera-relative sprite facing.
public class Mover2DTests : GameTest
{
    static GameObject Chibi()
    {
        var chibi = Make("chibi", Vector3.zero);
        chibi.AddComponent<Animator>();
        chibi.AddComponent<Rigidbody2D>();
        return chibi;
    }

    [Fact]
    public void SidescrollerRunsJumpsAndSwings()
    {
        var sword = PlayerLoop.Prefab("sword");
        sword.AddComponent<Rigidbody2D>();
        // Sword on, rolling jump off, grounded, and no wall hits.
        Mover_2D_Sidescroller.swordAcquired = true;
        Mover_2D_Sidescroller.rollingJumpAcquired = false;
        Check_If_Grounded_Sidescroller.isGrounded_Sidescroller = true;
        Check_If_Grounded_Sidescroller.eastSideHit2D = Check_If_Grounded_Sidescroller.westSideHit2D = false;
        var chibi = Chibi();
        Add<Mover_2D_Sidescroller>(chibi, m => m.swordPrefab = sword);
        var rb = chibi.GetComponent<Rigidbody2D>();
        Input.Press("left");
        Input.SetAxis("Horizontal", -1f);
        // Holding left for 0.5 s gives speed -2, clears the static facingRight and sets AnimNumber
        // 2.
        PlayerLoop.Run(0.5f);
        Assert.Equal(-2f, rb.velocity.x);
        Assert.False(Mover_2D_Sidescroller.facingRight);
        Assert.Equal(2f, chibi.GetComponent<Animator>().GetFloat("AnimNumber"));
        // Fly and Fire in the same frame give upward speed 5 / 1.5 ≈ 3.333 and a sword clone
        // mirrored to x scale -1 moving at -2, with ModeNumber 3.
        Input.Press("Fly");
        Input.Press("Fire");
        PlayerLoop.Frames(1);
        Assert.Equal(5f / 1.5f, rb.velocity.y, 3);
        var copy = GameObject.Find("sword(Clone)");
        Assert.Equal(new Vector3(-1, 1, 1), copy.transform.localScale);
        Assert.Equal(-2f, copy.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(3f, chibi.GetComponent<Animator>().GetFloat("ModeNumber"));
    }

    [Fact]
    public void SidescrollerCannotPushIntoAWallInTheAir()
    {
        // Airborne with the east side blocked, so holding right leaves horizontal speed at 0.
        Check_If_Grounded_Sidescroller.isGrounded_Sidescroller = false;
        Check_If_Grounded_Sidescroller.eastSideHit2D = true;
        Check_If_Grounded_Sidescroller.westSideHit2D = false;
        var chibi = Chibi();
        chibi.AddComponent<Mover_2D_Sidescroller>();
        Input.Press("right");
        Input.SetAxis("Horizontal", 1f);
        PlayerLoop.Run(0.3f);
        Assert.Equal(0f, chibi.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void DungeonFacingPicksTheFrameFromMoveAndCamera()
    {
        // The camera is only rotated later, to show that the frame depends on it.
        var cam = new GameObject("dungeonMainCamera");
        var walker = new GameObject("walker");
        var anim = walker.AddComponent<Animator>();
        Add<Dungeon_SpriteFacingMecanim>(walker, d => { d.spritePosition = walker.transform; d.velocityThreshold = 0.1f; });
        // 2.1 s pass first. Moving 0.05 per frame along +x for ten frames then gives spriteFacing
        // 1 and AnimNumber 6.
        PlayerLoop.Run(2.1f);
        for (int i = 0; i < 10; i++)
        {
            walker.transform.position += new Vector3(0.05f, 0, 0);
            PlayerLoop.Frames(1);
        }
        Assert.Equal(1, walker.GetComponent<Dungeon_SpriteFacingMecanim>().spriteFacing);
        Assert.Equal(6f, anim.GetFloat("AnimNumber"));
        // The same motion with the camera at yaw 90 gives AnimNumber 8 instead of 6.
        cam.transform.rotation = Quaternion.Euler(0, 90, 0);
        for (int i = 0; i < 5; i++)
        {
            walker.transform.position += new Vector3(0.05f, 0, 0);
            PlayerLoop.Frames(1);
        }
        Assert.Equal(8f, anim.GetFloat("AnimNumber"));
    }
}
