/*
 * Runs the Jetman mover and its sprite picker through simulated frames and input. Each test builds
 * its objects with the two helpers and sets the shared static flags the code reads: grounded
 * state, side hits and facing. It then steps the player loop and checks velocities, animator
 * values, sprite names and fuel. Static flags outlive a test, so each test sets the ones it needs
 * before building anything.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jetman: the jetpack platformer's mover and its sixteen-way sprite picker.
public class JetmanTests : GameTest
{
    /// <summary>
    /// Builds 32 sprites whose names match the fields they are put in, so an assertion on the
    /// renderer's sprite name shows which field the picker chose. The first sixteen are sp1..sp16
    /// and the rest take the "b" names. For example, i = 16 gives "sp" + (16 - 15) + "b" = "sp1b".
    /// </summary>
    static Sprite[] Sprites(SpriteFacingJetman f)
    {
        var s = new Sprite[32];
        for (int i = 0; i < 32; i++) s[i] = new Sprite { name = (i < 16 ? "sp" + (i + 1) : "sp" + (i - 15) + "b") };
        f.sp1 = s[0]; f.sp2 = s[1]; f.sp3 = s[2]; f.sp4 = s[3]; f.sp5 = s[4]; f.sp6 = s[5]; f.sp7 = s[6]; f.sp8 = s[7];
        f.sp9 = s[8]; f.sp10 = s[9]; f.sp11 = s[10]; f.sp12 = s[11]; f.sp13 = s[12]; f.sp14 = s[13]; f.sp15 = s[14]; f.sp16 = s[15];
        f.sp1b = s[16]; f.sp2b = s[17]; f.sp3b = s[18]; f.sp4b = s[19]; f.sp5b = s[20]; f.sp6b = s[21]; f.sp7b = s[22]; f.sp8b = s[23];
        f.sp9b = s[24]; f.sp10b = s[25]; f.sp11b = s[26]; f.sp12b = s[27]; f.sp13b = s[28]; f.sp14b = s[29]; f.sp15b = s[30]; f.sp16b = s[31];
        return s;
    }

    [Fact]
    public void SpriteFacingPicksTheSectorSpriteAndClampAngle()
    {
        var rotator = new GameObject("rotator");
        var sprite = new GameObject("sprite");
        var sr = sprite.AddComponent<SpriteRenderer>();
        // The rotator is a separate object; only its z angle and the static facing flag are
        // changed below to steer the picker.
        Add<SpriteFacingJetman>(sprite, f => { Sprites(f); f.myRotator = rotator; });
        Mover_2D_Jetman.facingRight = true;
        // At 60 degrees facing right the picker is expected to show sp3 and to leave the clamp
        // field at 56.25 - 168.75 = -112.5.
        rotator.transform.eulerAngles = new Vector3(0, 0, 60);
        PlayerLoop.Frames(1);
        Assert.Equal("sp3", sr.sprite.name);
        Assert.Equal(56.25f - 168.75f, sprite.GetComponent<SpriteFacingJetman>().Jetman_AngleClamp);
        // Flipping only the static facing flag switches to the "b" twin of the same sector, sp3b.
        Mover_2D_Jetman.facingRight = false;
        PlayerLoop.Frames(1);
        Assert.Equal("sp3b", sr.sprite.name);
        // Back at zero degrees facing right, the expected sprite is sp16, the last of the first
        // set, not sp1.
        rotator.transform.eulerAngles = Vector3.zero;
        Mover_2D_Jetman.facingRight = true;
        PlayerLoop.Frames(1);
        Assert.Equal("sp16", sr.sprite.name);
    }

    /// <summary>
    /// Wires a facing object with clamp 90, an inactive flame and a fuel slider into the mover,
    /// with a fuel cap of 100 and speed multiplier 1. The flame and slider come back through the
    /// out parameters for the assertions.
    /// </summary>
    static GameObject Jetman(out GameObject flame, out Slider fuel)
    {
        var facing = new GameObject("facing").AddComponent<SpriteFacingJetman>();
        facing.Jetman_AngleClamp = 90f;
        var jetman = new GameObject("jetman");
        // Created before any other child, so GetChild(0) later reads this rotator's angle.
        new GameObject("rotator").transform.SetParent(jetman.transform);
        jetman.AddComponent<Animator>();
        jetman.AddComponent<Rigidbody2D>();
        var f = new GameObject("flame");
        f.SetActive(false);
        var slider = new GameObject("fuel").AddComponent<Slider>();
        Add<Mover_2D_Jetman>(jetman, m => { m.SFJ_Object = facing.gameObject; m.JetFlame = f; m.maxJetFuel = 100f; m.jetSpeedMult = 1f; m.fuelSlider = slider; });
        flame = f;
        fuel = slider;
        return jetman;
    }

    [Fact]
    public void JetmanWalksJumpsAndTurnsTheLance()
    {
        // Grounded with no wall hit on either side; these statics outlive the test, so they are
        // set first.
        Check_If_Grounded_Jetman.isGrounded_Jetman = true;
        Check_If_Grounded_Jetman.eastSideHit2D = Check_If_Grounded_Jetman.westSideHit2D = false;
        GameObject flame;
        Slider fuel;
        var jetman = Jetman(out flame, out fuel);
        var rb = jetman.GetComponent<Rigidbody2D>();
        Input.Press("right");
        Input.SetAxis("Horizontal", 1f);
        // Holding right for 0.3 s gives walking speed 2 and AnimNumber 1.
        PlayerLoop.Run(0.3f);
        Assert.Equal(2f, rb.velocity.x);
        Assert.Equal(1f, jetman.GetComponent<Animator>().GetFloat("AnimNumber"));
        // A jump from the ground sets upward speed 5 in one frame without lighting the flame.
        Input.Press("space");
        PlayerLoop.Frames(1);
        Assert.Equal(5f, rb.velocity.y);
        Assert.False(flame.activeSelf);
        Input.Release("space");
        // Holding "a" for two frames turns the lance to 10 degrees, and the rotator's z angle
        // follows to two decimals.
        Input.Press("a");
        PlayerLoop.Frames(2);
        Assert.Equal(10f, jetman.GetComponent<Mover_2D_Jetman>().lanceAngle);
        Assert.Equal(10f, jetman.transform.GetChild(0).eulerAngles.z, 2);
    }

    [Fact]
    public void JetFiresInTheAirWhileFuelLastsAndRefillsAfter()
    {
        // Airborne with no side hits, so space fires the jet instead of jumping.
        Check_If_Grounded_Jetman.isGrounded_Jetman = false;
        Check_If_Grounded_Jetman.eastSideHit2D = Check_If_Grounded_Jetman.westSideHit2D = false;
        GameObject flame;
        Slider fuel;
        var jetman = Jetman(out flame, out fuel);
        var mover = jetman.GetComponent<Mover_2D_Jetman>();
        // Fuel starts at 20 of 100 so it can run out and then refill within the test; one frame
        // runs before space is pressed.
        mover.currentJetFuel = 20f;
        var rb = jetman.GetComponent<Rigidbody2D>();
        PlayerLoop.Frames(1);
        Input.Press("space");
        PlayerLoop.Run(0.1f);
        Assert.True(flame.activeSelf);
        Assert.True(rb.velocity.x > 0.5f);
        Assert.True(mover.currentJetFuel < 20f);
        Assert.Equal(100f, fuel.maxValue);
        // Space is still held, yet after another 0.5 s the flame is expected off.
        PlayerLoop.Run(0.5f);
        Assert.False(flame.activeSelf);
        Input.Release("space");
        // After 2 s with space released, fuel has climbed past 20 and the slider value follows it,
        // capped at 100, to one decimal.
        PlayerLoop.Run(2f);
        Assert.True(mover.currentJetFuel > 20f);
        Assert.Equal(Mathf.Min(mover.currentJetFuel, 100f), fuel.value, 1);
    }
}
