/*
 * Builds a field player the way the game's scene would and drives it through the keyboard map from
 * Keys, checking walking, running, jumping, dodging, steering beside a wall in the air and the
 * slap shot. Field clears the static flags on Check_If_Grounded and Mover before each build,
 * because static state is shared by every instance and would otherwise carry over from an earlier
 * test. The player stays inactive while its components are added and set, then is activated once,
 * so their Awake and OnEnable see the fields already filled. Walk stands in for gravity by pinning
 * height and vertical speed each frame.
 */
using ORKFramework;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The field player: Mover, its ground check and the slap shot, built as the game builds them.
public class FieldPlayerTests : GameTest
{
    /// <summary>
    /// Set by Field, which every test here calls first except the battle-scene one.
    /// </summary>
    GameObject player;
    Rigidbody body;

    void Field()
    {
        // Registering Field keeps TwinStickProjectile enabled; SlapShotIsOffInTheBattleScene shows
        // the other scene turning it off.
        SceneManager.Register("Field");
        Check_If_Grounded.isGrounded = Check_If_Grounded.eastSideHit = Check_If_Grounded.westSideHit = false;
        Mover.isDodging = Mover.isAirDashing = Mover.isAirDashingProne = false;
        Keys();
        var ground = Make("Ground", new Vector3(0, -0.5f, 0));
        ground.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
        player = Make("Player_Field", new Vector3(0, 1, 0));
        player.SetActive(false);
        player.tag = "Player";
        player.layer = LayerMask.NameToLayer("Player");
        body = player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<AudioSource>();
        player.AddComponent<TwinStickProjectile>();
        player.AddComponent<Mover>().maxSpeed = 3f;
        // Mask 1 is the Default layer only, which the ground is on, while the player itself sits
        // on the Player layer.
        player.AddComponent<Check_If_Grounded>().myLayerMask = 1;
        var sprite = new GameObject("Sprite");
        sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<After_Image>().enabled = false;
        sprite.transform.SetParent(player.transform, false);
        player.SetActive(true);
    }

    // Runs frames with the player held on the ground, as gravity and the ground would hold it.
    void Walk(float seconds)
    {
        // The small slack keeps float drift in the summed frame times from adding one extra frame
        // at the end.
        for (float t = 0; t < seconds - 1e-4f; t += PlayerLoop.frameTime)
        {
            PlayerLoop.Frames(1);
            player.transform.position = new Vector3(player.transform.position.x, 1f, player.transform.position.z);
            body.velocity = new Vector3(body.velocity.x, 0f, body.velocity.z);
        }
    }

    [Fact]
    public void FieldPlayerWalksRunsAndStops()
    {
        Field();
        Input.Press("right");
        Walk(1f);
        Assert.InRange(body.velocity.x, 2.5f, 3.01f);
        Assert.True(Check_If_Grounded.isGrounded);
        Input.Press("z");
        Walk(0.5f);
        // Holding Run on top of the walk should lift the speed to 5–6, against the walk cap of 3.
        Assert.InRange(body.velocity.x, 5f, 6.01f);
        Input.Release("right");
        Input.Release("z");
        Walk(0.1f);
        Assert.Equal(0f, body.velocity.x);
        // One second near 3 plus half a second near 5.5 gives about 5.75 at most, so 4–6 allows
        // for the speed-up time.
        Assert.InRange(player.transform.position.x, 4f, 6f);
    }

    [Fact]
    public void FieldPlayerJumpsFromTheGround()
    {
        Field();
        var jump = new AudioClip();
        player.GetComponent<Mover>().jumpSound = jump;
        player.GetComponent<Mover>().jumpSpeed = 6f;
        // A short walk first gives the ground check frames on the ground before Jump is pressed.
        Walk(0.1f);
        Input.Press("space");
        PlayerLoop.Frames(1);
        Assert.True(body.velocity.y >= 6f);
        Assert.Contains(jump, player.GetComponent<AudioSource>().played);
    }

    [Fact]
    public void GroundDodgeDashesWithoutBattles()
    {
        Field();
        Walk(1f);
        Input.Press("right");
        Input.Press("c");
        Walk(0.05f);
        Assert.True(Mover.isDodging);
        Assert.True(ORK.Game.Variables.GetBool("IgnoreBattle"));
        // The dodge speed must exceed the walk cap of 3 and also sets IgnoreBattle in ORK.
        Assert.InRange(body.velocity.x, 3.5f, 6.01f);
    }

    [Fact]
    public void WallSideInputIsDroppedInTheAir()
    {
        Field();
        // Raised 4 units with no Walk pinning, so gravity runs and the player is airborne beside a
        // wall one unit east.
        player.transform.position = new Vector3(0, 4, 0);
        var wall = Make("wall", new Vector3(1f, 4, 0));
        wall.AddComponent<BoxCollider>();
        PlayerLoop.Run(0.05f);
        Input.Press("right");
        PlayerLoop.Run(0.3f);
        Assert.False(Check_If_Grounded.isGrounded);
        Assert.True(Check_If_Grounded.eastSideHit);
        Assert.False(Check_If_Grounded.westSideHit);
        // Pressing into the wall on the east side gives no sideways speed at all.
        Assert.Equal(0f, body.velocity.x);
        Input.Release("right");
        Input.Press("left");
        PlayerLoop.Run(0.3f);
        Assert.True(body.velocity.x < -1f);
        // Falling fast, it still steers at its full walking speed.
        body.velocity = new Vector3(body.velocity.x, -10f, 0f);
        PlayerLoop.Frames(2);
        Assert.InRange(body.velocity.x, -3.01f, -2.5f);
    }

    [Fact]
    public void SlapShotFiresTowardTheStickAfterItsWindUp()
    {
        Field();
        var shot = Shot("slap");
        var twin = player.GetComponent<TwinStickProjectile>();
        twin.Projectile1 = shot;
        twin.propulsionForce = 5f;
        Walk(0.1f);
        Input.Press("up");
        Walk(0.05f);
        Input.Press("x");
        Walk(0.3f);
        // After 0.3 s nothing is spawned yet and firing is locked: the wind-up is still running.
        Assert.Empty(Named("slap(Clone)"));
        Assert.True(twin.firingLocked);
        Walk(0.1f);
        var copy = GameObject.Find("slap(Clone)");
        Assert.Equal(0f, copy.GetComponent<Rigidbody>().velocity.x);
        // Up was pressed before Slap, so the copy flies straight along +z with no x speed.
        Assert.True(copy.GetComponent<Rigidbody>().velocity.z > 6f);
    }

    [Fact]
    public void SlapShotIsOffInTheBattleScene()
    {
        SceneManager.Register("Battle Scene");
        var twin = new GameObject("hero").AddComponent<TwinStickProjectile>();
        PlayerLoop.Frames(1);
        Assert.False(twin.enabled);
    }
}
