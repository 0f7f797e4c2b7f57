/*
 * Checks three player movement components by building objects, stepping the player loop and
 * reading back rigidbody velocities, animator floats and static flags. Each test first sets the
 * static it later checks or depends on (Mover.runningJump, Check_If_Grounded.isGrounded), because
 * a static keeps its value from whatever ran before.
 */
using UnityEngine;
using Xunit;

// The field trampoline, the maze's 2D mover and the knight's animator.
public class MoverVariantTests : GameTest
{
    [Fact]
    public void TrampolineBouncesAFallingPlayerAndWeaves()
    {
        // Cleared first, so the later assertion shows the trampoline set the flag.
        Mover.runningJump = false;
        var down = new GameObject("down"); var medium = new GameObject("medium"); var mid = new GameObject("mid");
        var tramp = Make("trampoline", Vector3.zero);
        Trigger<BoxCollider>(tramp);
        Add<TrampolineScript>(tramp, t => { t.TrampolineDown = down; t.TrampolineMediumDown = medium; t.TrampolineMid = mid; t.launchForce = 2f; t.trampolineSound = new AudioClip(); });
        var player = Body("player", new Vector3(0, 0.5f, 0), "Player");
        player.AddComponent<AudioSource>();
        var mover = player.AddComponent<Mover>();
        // Disabled so that in this test only the trampoline acts on the falling body.
        mover.enabled = false;
        // With no drag the -5 fall reaches the trampoline unchanged, and the bounce is expected to
        // mirror it to +5 to three decimals.
        player.GetComponent<Rigidbody>().drag = 0f;
        player.GetComponent<Rigidbody>().velocity = new Vector3(0, -5, 0);
        PlayerLoop.Run(0.05f);
        Assert.Equal(5f, player.GetComponent<Rigidbody>().velocity.y, 3);
        Assert.True(Mover.runningJump);
        Assert.Single(player.GetComponent<AudioSource>().played);
        // Right after the bounce the mid sprite is still hidden; a quarter second later it shows
        // and the down sprite is hidden.
        Assert.False(mid.activeSelf);
        PlayerLoop.Run(0.25f);
        Assert.True(mid.activeSelf);
        Assert.False(down.activeSelf);
    }

    [Fact]
    public void Mover2DWalksEightWaysAndRuns()
    {
        Keys();
        var avatar = new GameObject("avatar");
        var anim = avatar.AddComponent<Animator>();
        var rb = avatar.AddComponent<Rigidbody2D>();
        avatar.AddComponent<Mover2D>();
        Input.Press("left");
        Input.Press("up");
        PlayerLoop.Frames(2);
        // Left plus up gives the diagonal (-1, 1) with full unit components, not a normalised
        // vector, and AnimNumber 7 with ArrowDown 1.
        Assert.Equal(new Vector2(-1, 1), rb.velocity);
        Assert.Equal(7f, anim.GetFloat("AnimNumber"));
        Assert.Equal(1f, anim.GetFloat("ArrowDown"));
        // Holding z doubles each component to (-2, 2) and moves ArrowDown from 1 to 7.
        Input.Press("z");
        PlayerLoop.Frames(2);
        Assert.Equal(new Vector2(-2, 2), rb.velocity);
        Assert.Equal(7f, anim.GetFloat("ArrowDown"));
    }

    [Fact]
    public void KnightPicksItsFacingAndAttacks()
    {
        // Set before the frame so the knight reads itself as grounded when it picks its facing
        // from the axes.
        Check_If_Grounded.isGrounded = true;
        var knight = new GameObject("knight");
        var anim = knight.AddComponent<Animator>();
        knight.AddComponent<KnightAnimatorScript>();
        Input.SetAxis("Horizontal", 1f);
        Input.SetAxis("Vertical", -1f);
        Input.Press(KeyCode.RightArrow);
        PlayerLoop.Frames(1);
        Assert.Equal(3f, anim.GetFloat("AnimNumber"));
        Assert.Equal(1f, anim.GetFloat("ArrowDown"));
        Input.Press("x");
        PlayerLoop.Frames(1);
        Assert.Equal(4f, anim.GetFloat("ArrowDown"));
        // Off the ground, after just over a second ArrowDown is expected to read 2.
        Check_If_Grounded.isGrounded = false;
        PlayerLoop.Run(1.1f);
        Assert.Equal(2f, anim.GetFloat("ArrowDown"));
    }
}
