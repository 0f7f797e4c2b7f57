/*
 * Checks scripts that set, hold, spin or shake a transform, plus a few that act once at start, by
 * building objects through the GameTest helpers, stepping the PlayerLoop by time or by frames, and
 * asserting on the transform afterwards. Each test makes its own objects. Some expected values can
 * only be reached after a frame has run, so the order of setup, stepping and assertion matters.
 */
using UnityEngine;
using Xunit;

// Scripts that place, turn or shake their object each frame.
public class TransformScriptTests : GameTest
{
    [Fact]
    public void AutomaticSpikeRisesOneUnitThenSinksBack()
    {
        // The plain spike has no timing offset. With speed 4 the test expects it to be a full unit
        // up (y 3) at 0.5 s, back at y 2 by 0.9 s and up again by 1.1 s.
        var spike = Make("spike", new Vector3(0, 2, 0));
        spike.AddComponent<AutomaticSpikeTrapScript>().speed = 4f;
        var offset = Make("offset spike", new Vector3(5, 2, 0));
        // The 0.5 timing offset shifts this spike's cycle, so it is still at rest at 0.5 s and at
        // the top (y 3) at 0.9 s, when the plain spike has already sunk.
        Add<AutomaticSpikeTrapScript>(offset, t => { t.speed = 4f; t.timingOffset = 0.5f; });
        PlayerLoop.Run(0.5f);
        Assert.Equal(new Vector3(0, 3, 0), spike.transform.position);
        Assert.Equal(new Vector3(5, 2, 0), offset.transform.position);
        PlayerLoop.Run(0.9f);
        Assert.Equal(new Vector3(0, 2, 0), spike.transform.position);
        Assert.Equal(new Vector3(5, 3, 0), offset.transform.position);
        PlayerLoop.Run(1.1f);
        Assert.Equal(new Vector3(0, 3, 0), spike.transform.position);
    }

    [Fact]
    public void ContinuousRotationOrbitsTheOriginAtAnglePerTime()
    {
        var go = Make("orbiter", new Vector3(5, 0, 0));
        go.AddComponent<ContinuousRotationScript>();
        PlayerLoop.Run(2.5f);
        // Under default settings, (5,0,0) turning to (0,0,-5) is a quarter turn about the world Y
        // axis. Over 2.5 s that is 36 degrees per second.
        Assert.Equal(new Vector3(0, 0, -5), go.transform.position);
    }

    [Fact]
    public void ForceRoundedCoordinatesSnapsXAndYToHundredths()
    {
        var go = Make("sprite", new Vector3(1.23456f, -2.34567f, 7.777f));
        go.AddComponent<ForceRoundedCoordinates_Script>();
        PlayerLoop.Frames(1);
        // Each of x and y is rounded to two decimals: 1.23456 becomes 1.23 and -2.34567 becomes
        // -2.35. The z of 7.777 is left alone.
        Assert.Equal(new Vector3(1.23f, -2.35f, 7.777f), go.transform.position);
    }

    [Fact]
    public void SetPositionScriptsPlaceTheirAxisAtStart()
    {
        // The parent sits at (10,10,10), so x's local position starts at (0,1,2).
        var parent = Make("p", new Vector3(10, 10, 10));
        var x = Make("x", new Vector3(10, 11, 12));
        x.transform.SetParent(parent.transform);
        x.AddComponent<SetXPosition>().xPosition = 3f;
        var y = Make("y", new Vector3(1, 2, 3));
        y.AddComponent<SetYPosition_Script>().yPosition = -4f;
        PlayerLoop.Frames(1);
        // Only the local x changes, to 3, which shows SetXPosition writes local space. y has no
        // parent, so its world and local positions are the same.
        Assert.Equal(new Vector3(3, 1, 2), x.transform.localPosition);
        Assert.Equal(new Vector3(1, -4, 3), y.transform.position);
    }

    [Fact]
    public void FreezeScriptsHoldPositionAndRotation()
    {
        var parent = new GameObject("p");
        var child = Make("c", new Vector3(0, 1, 0));
        child.transform.SetParent(parent.transform);
        child.AddComponent<Freeze_Child_Position>();
        var still = new GameObject("still");
        still.AddComponent<Freeze_Rotation>();
        var emitter = new GameObject("emitter");
        emitter.transform.SetParent(parent.transform);
        emitter.AddComponent<Freeze_Rotation_ParticleEmitter>();
        parent.transform.rotation = Quaternion.Euler(30, 90, 0);
        still.transform.rotation = Quaternion.Euler(10, 20, 30);
        PlayerLoop.Frames(1);
        // The child is moved after the first frame, so the second frame must put back the local
        // position recorded earlier.
        child.transform.localPosition = new Vector3(5, 5, 5);
        PlayerLoop.Frames(1);
        Assert.Equal(new Vector3(0, 1, 0), child.transform.localPosition);
        // still was rotated before any frame ran, yet it ends at identity, the rotation it had
        // when the component was added.
        Assert.True(still.transform.rotation == Quaternion.identity);
        // The parent is at Euler(30,90,0), but the emitter's world rotation keeps only the 90
        // degree yaw and drops the 30 degree pitch.
        Assert.True(emitter.transform.rotation == Quaternion.Euler(0, 90, 0));
    }

    [Fact]
    public void FreezeYRotationKeepsTheStartYaw()
    {
        var go = new GameObject("signpost");
        go.transform.rotation = Quaternion.Euler(0, 90, 0);
        go.AddComponent<FreezeYRotation>();
        PlayerLoop.Frames(1);
        go.transform.rotation = Quaternion.Euler(0, 10, 0);
        PlayerLoop.Frames(1);
        // The yaw recorded at add time is 90, so the later change to 10 is undone. The angle is
        // compared to two decimals.
        Assert.Equal(90f, go.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void FreezeThenMoveBobsTheChildAroundItsStart()
    {
        var go = Make("bob", new Vector3(0, 1, 0));
        Add<Freeze_Then_Move_Child_Position_>(go, f => { f.amplitude = 0.5f; f.speed = 0.25f; });
        float min, max;
        // Sweep records the lowest and highest y it sees. With amplitude 0.5 about a start y of 1,
        // these should be 0.5 and 1.5.
        Sweep(30, () => go.transform.position.y, out min, out max);
        Assert.Equal(0.5f, min, 3);
        Assert.Equal(1.5f, max, 3);
    }

    [Fact]
    public void NonRbOscillateBobsOnTheChosenAxis()
    {
        var go = Make("platform", new Vector3(0, 0, 2));
        // offsetX is off and oscillateOnZAxis is on, so the motion is along z about the start z of
        // 2. min and max are seeded with that start.
        Add<Non_RB_PositionOscillate>(go, o => { o.offsetX = false; o.oscillateOnZAxis = true; o.amplitude = 1f; o.speed = 0.25f; });
        float min = 2f, max = 2f;
        for (int i = 0; i < 20; i++)
        {
            PlayerLoop.Frames(1);
            min = Mathf.Min(min, go.transform.position.z);
            max = Mathf.Max(max, go.transform.position.z);
            // y is checked on every frame, not only at the end, to show no motion leaks onto y.
            Assert.Equal(0f, go.transform.position.y);
        }
        Assert.Equal(1f, min, 3);
        // An amplitude of 1 about z 2 gives the range 1 to 3.
        Assert.Equal(3f, max, 3);
    }

    [Fact]
    public void VibratorsTwitchAlongTheirAxisAndReturnOnDisable()
    {
        var x = Make("x", new Vector3(1, 1, 1));
        var vx = x.AddComponent<VibratorX>();
        var y = Make("y", new Vector3(1, 1, 1));
        var vy = y.AddComponent<VibratorY>();
        PlayerLoop.Frames(4);
        // After four frames VibratorX has the object offset by exactly 0.2 on x.
        Assert.Equal(new Vector3(1.2f, 1, 1), x.transform.position);
        Assert.NotEqual(new Vector3(1, 1, 1), y.transform.position);
        // VibratorY has moved the object away from its start but never along x.
        Assert.Equal(1f, y.transform.position.x);
        vx.enabled = false;
        vy.enabled = false;
        // No frame runs between disabling and these checks, so the start position is restored by
        // the act of disabling itself.
        Assert.Equal(new Vector3(1, 1, 1), x.transform.position);
        Assert.Equal(new Vector3(1, 1, 1), y.transform.position);
    }

    [Fact]
    public void SpriteWobbleRocksAboutX()
    {
        var go = new GameObject("weed");
        go.AddComponent<SpriteWobbleScript>();
        PlayerLoop.Frames(10);
        Vector3 e = go.transform.eulerAngles;
        // After ten frames there is a nonzero tilt about x, while the yaw stays at 0 to three
        // decimals.
        Assert.NotEqual(0f, e.x);
        Assert.Equal(0f, e.y, 3);
    }

    [Fact]
    public void ZAxisRotationSpinsAboutLocalZEachStep()
    {
        var go = new GameObject("wheel");
        go.AddComponent<Z_Axis_RotationScript>().spinRate = 2f;
        PlayerLoop.Run(0.2f);
        // With spinRate 2, 0.2 s of running is expected to add up to 20 degrees about z.
        Assert.Equal(20f, go.transform.eulerAngles.z, 2);
    }

    [Fact]
    public void StartOrientationScripts()
    {
        var enemy = new GameObject("procession");
        enemy.AddComponent<LD41_ProcessionEnemy_Script>();
        var sprite = new GameObject("sprite");
        sprite.AddComponent<Ortho_Sprite_Scaler>();
        PlayerLoop.Frames(1);
        Assert.True(enemy.transform.localRotation == Quaternion.Euler(0, 90, 90));
        // Only the y scale changes, to about the square root of two. x and z stay at 1.
        Assert.Equal(new Vector3(1, 1.414213f, 1), sprite.transform.localScale);
    }

    [Fact]
    public void DungeonBillboardTakesTheCameraYawOnceFound()
    {
        var go = new GameObject("sprite");
        go.AddComponent<Dungeon_Sprite_Billboard>();
        // One frame runs before any camera exists, so the script has to keep looking on later
        // frames rather than give up.
        PlayerLoop.Frames(1);
        var cam = new GameObject("dungeonMainCamera");
        cam.transform.rotation = Quaternion.Euler(20, 135, 0);
        PlayerLoop.Frames(2);
        // The camera's 20 degree pitch is dropped and only its 135 degree yaw is copied.
        Assert.True(go.transform.rotation == Quaternion.Euler(0, 135, 0));
    }

    [Fact]
    public void Parallax2DFollowsTheTargetDividedPerAxis()
    {
        var target = Make("player", new Vector3(10, 6, 0));
        var layer = Make("layer", new Vector3(0, 0, 5));
        Add<Parallax2D_Script>(layer, p => { p.targetPosition = target.transform; p.xOffset = 1; p.yOffset = 2; });
        PlayerLoop.Frames(1);
        // The z of 5 is kept, while x and y come from the target's (10,6) through the per-axis
        // offsets 1 and 2.
        Assert.Equal(new Vector3(6, 2.5f, 5), layer.transform.position);
    }

    [Fact]
    public void UnparentOnEnableDetachesEachTime()
    {
        var parent = new GameObject("p");
        var child = new GameObject("c");
        child.transform.SetParent(parent.transform);
        child.SetActive(false);
        // The component is added while the child is inactive, and the parent is checked to still
        // be there before activation.
        child.AddComponent<UnparentOnEnable>();
        Assert.NotNull(child.transform.parent);
        child.SetActive(true);
        Assert.Null(child.transform.parent);
    }

    [Fact]
    public void ChangeNotificationLayerPutsNotificationsLast()
    {
        var canvas = new GameObject("Canvas");
        var notes = new GameObject("Notifications");
        notes.transform.SetParent(canvas.transform);
        new GameObject("Menu").transform.SetParent(canvas.transform);
        new GameObject("s").AddComponent<ChangeNotificationLayer>();
        PlayerLoop.Frames(1);
        // Notifications starts as child 0 and Menu as child 1, so finding it at index 1 after a
        // frame means it was moved to the last sibling slot.
        Assert.Equal(notes.transform, canvas.transform.GetChild(1));
    }

    [Fact]
    public void FullerMinionShowsOneOfThreeSprites()
    {
        var a = new GameObject("a"); a.SetActive(false);
        var b = new GameObject("b"); b.SetActive(false);
        var c = new GameObject("c"); c.SetActive(false);
        Add<FullerMinion_SpriteChooserScript>(new GameObject("minion"), m =>
        {
            m.spriteObjectA = a; m.spriteObjectB = b; m.spriteObjectC = c;
        });
        // All three start inactive and no frame is run, so exactly one must be switched on during
        // the component's setup.
        Assert.Equal(1, (a.activeSelf ? 1 : 0) + (b.activeSelf ? 1 : 0) + (c.activeSelf ? 1 : 0));
    }

    [Fact]
    public void ControlMapperSpawnerSpawnsThePrefab()
    {
        var mapper = PlayerLoop.Prefab("ControlMapper");
        var s = new GameObject("button").AddComponent<ControlMapperSpawnerScript>();
        s.myControlMapper = mapper;
        s.SpawnControlMapper();
        // Unity names an instantiated copy with a "(Clone)" suffix, so finding it by that name
        // proves the prefab was spawned.
        Assert.NotNull(GameObject.Find("ControlMapper(Clone)"));
    }

    [Fact]
    public void StaticArrayDeclarerSurvivesAsTheInventoryHolder()
    {
        // Both scenes are registered first so that the LoadScene call below can resolve "Town".
        UnityEngine.SceneManagement.SceneManager.Register("Maze", "Town");
        var holder = new GameObject("holder");
        holder.AddComponent<StaticArrayDeclarer>();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Town");
        PlayerLoop.Frames(1);
        // A destroyed Unity object compares equal to null, so this checks that the holder lived
        // through the scene change.
        Assert.True(holder != null);
        Assert.Equal(100, StaticArrayDeclarer.inventoryVector4Array.Length);
    }
}

/// <summary>
/// Checks gizmo drawing, which runs only for the object passed to DrawGizmos and which the test
/// reads back from Debug.rays.
/// </summary>
public class EditorAidTests : GameTest
{
    [Fact]
    public void DrawRayBetweenObjectsDrawsToTheOtherWhenSelected()
    {
        var a = Make("a", new Vector3(1, 0, 0));
        var b = Make("b", new Vector3(4, 4, 0));
        Add<DrawRayBetweenObjects>(a, d => d.otherObject = b.transform);
        PlayerLoop.DrawGizmos(null);
        // With nothing selected, no ray is recorded.
        Assert.Empty(Debug.rays);
        PlayerLoop.DrawGizmos(a);
        Assert.Equal(new Vector3(1, 0, 0), Debug.rays[0].Key);
        // Each recorded ray is an origin and direction pair: it starts at a's (1,0,0), and the
        // direction is b minus a, (4,4,0) minus (1,0,0), which is (3,4,0).
        Assert.Equal(new Vector3(3, 4, 0), Debug.rays[0].Value);
    }
}
