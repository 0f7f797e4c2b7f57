/*
 * Drives the dungeon push-wall scripts through a simulated player loop. Each test first seeds the
 * static current-position counters the walls read, then builds one wall and its stops with Wall.
 * It presses a key and checks which stop the wall reached and what counter value it wrote. The
 * counters are static and outlive a test, so every test sets the ones its wall depends on before
 * building it. Push and StandAt advance time, and any slide must finish inside that time before a
 * position is asserted. The lever tests call Keys first and read positions back from ORK game
 * variables.
 */
using UnityEngine;
using Xunit;

// The dungeon's linked push-wall puzzle: three walls whose stops depend on one another.
public class PushWallTests : GameTest
{
    /// <summary>
    /// Reassigned on every call to Wall and read by the test body afterwards, so they always
    /// describe the wall built most recently.
    /// </summary>
    GameObject spot1, spot2, front;
    /// <summary>
    /// Stop n of the wall is stops[n-1]. Stop indexes are therefore one below the counters the
    /// walls write.
    /// </summary>
    Transform[] stops;

    // A wall trigger at the origin, its stops along x, and the two spots the walker pushes from.
    GameObject Wall<T>(int stopCount, System.Action<T, Transform[]> setup) where T : MonoBehaviour
    {
        stops = new Transform[stopCount];
        // Stops are 2 units apart along x, starting at the origin. With five stops, stop1 is at x
        // 0 and stop5 at x 8.
        for (int i = 0; i < stopCount; i++) stops[i] = Make("stop" + (i + 1), new Vector3(i * 2, 0, 0)).transform;
        // The two spots sit 20 units on either side of the wall along z. The walker starts on
        // spot1, so each test's first push comes from that side.
        spot1 = Make("spot1", new Vector3(0, 0, -20));
        Trigger<BoxCollider>(spot1);
        spot1.AddComponent<PushWall_PositionChecker_Script>();
        spot2 = Make("spot2", new Vector3(0, 0, 20));
        Trigger<BoxCollider>(spot2);
        spot2.AddComponent<PushWall_PositionChecker_Script>();
        var wall = Make("wall", Vector3.zero);
        Trigger<BoxCollider>(wall).size = new Vector3(100, 1, 1);
        // The caller's setup gets the new component together with the stops, so it can wire each
        // stop and spot into the script's fields.
        Add<T>(wall, w => setup(w, stops));
        // The walker is found later by the name DungeonWalker. The front ray origin sits on the
        // wall and is kinematic, so physics leaves it where it is placed.
        var walker = Body("DungeonWalker", new Vector3(0, 0, -20), "Player");
        front = Body("FrontRayCastOrigin", Vector3.zero, "Untagged");
        front.GetComponent<Rigidbody>().isKinematic = true;
        return wall;
    }

    // Accept, as Unity's input names it or as the game's Rewired map puts it on the return key.
    static void Push(string key = "Accept")
    {
        // Holding the key for exactly one frame gives a single press. The 30 seconds run
        // afterwards give any slide time to end before the caller asserts.
        Input.Press(key);
        PlayerLoop.Frames(1);
        Input.Release(key);
        PlayerLoop.Run(30f);
    }

    void StandAt(GameObject spot)
    {
        // The walker is looked up by name and moved. A short run then lets the spot triggers react
        // before the next push.
        GameObject.Find("DungeonWalker").transform.position = spot.transform.position;
        PlayerLoop.Run(0.05f);
    }

    [Fact]
    public void FirstWallSlidesToTheFarStopAndBackDependingOnTheOthers()
    {
        // Wall 1 starts at 0 and the other two at 1. A push from spot1 then has to carry wall 1 to
        // stop5 and record 5.
        PushWall_1_CurrentPosition.PushWall1_CurrentPosition_Int = 0;
        PushWall_2_CurrentPosition.PushWall2_CurrentPosition_Int = 1;
        PushWall_3_CurrentPosition.PushWall3_CurrentPosition_Int = 1;
        var wall = Wall<Dungeon_WallPush_Script>(5, (w, s) =>
        {
            w.position1 = s[0]; w.position2 = s[1]; w.position3 = s[2]; w.position4 = s[3]; w.position5 = s[4];
            w.playerPosition_1 = spot1; w.playerPosition_2 = spot2; w.timeTakenDuringLerp = 0.1f;
        });
        PlayerLoop.Run(0.05f);
        Push();
        Assert.Equal(stops[4].position, wall.transform.position);
        Assert.Equal(5, PushWall_1_CurrentPosition.PushWall1_CurrentPosition_Int);
        // From spot2 the wall leaves stop5 and must land on the stop that matches its new counter.
        // For example, a counter of 4 means stops[3] at x 6.
        StandAt(spot2);
        Push();
        Assert.NotEqual(stops[4].position, wall.transform.position);
        Assert.Equal(wall.transform.position, stops[PushWall_1_CurrentPosition.PushWall1_CurrentPosition_Int - 1].position);
    }

    [Fact]
    public void SecondWallGoesToStopTwoOrThreeByWallThree()
    {
        PushWall_1_CurrentPosition.PushWall1_CurrentPosition_Int = 1;
        PushWall_2_CurrentPosition.PushWall2_CurrentPosition_Int = 0;
        // Wall 3 starts at 3. From spot1, wall 2 goes to stop2 with counter 2, and from spot2 it
        // goes back to stop1 with counter 1.
        PushWall_3_CurrentPosition.PushWall3_CurrentPosition_Int = 3;
        var wall = Wall<Dungeon_SecondWallPush_Script>(3, (w, s) =>
        {
            w.position1 = s[0]; w.position2 = s[1]; w.position3 = s[2];
            w.playerPosition_1 = spot1; w.playerPosition_2 = spot2; w.timeTakenDuringLerp = 0.1f;
        });
        PlayerLoop.Run(0.05f);
        Push();
        Assert.Equal(stops[1].position, wall.transform.position);
        Assert.Equal(2, PushWall_2_CurrentPosition.PushWall2_CurrentPosition_Int);
        StandAt(spot2);
        Push();
        Assert.Equal(stops[0].position, wall.transform.position);
        Assert.Equal(1, PushWall_2_CurrentPosition.PushWall2_CurrentPosition_Int);
        // Setting wall 3 to 2 is the only change before the next push from spot1. That push now
        // has to send wall 2 to stop3 instead of stop2.
        PushWall_3_CurrentPosition.PushWall3_CurrentPosition_Int = 2;
        StandAt(spot1);
        Push();
        Assert.Equal(stops[2].position, wall.transform.position);
    }

    [Fact]
    public void ThirdWallGoesToStopTwoOrThreeByWallTwo()
    {
        // Wall 2 is at 2, so a push from spot1 takes wall 3 from its start to stop3 with counter
        // 3. A push from spot2 returns it to stop1.
        PushWall_2_CurrentPosition.PushWall2_CurrentPosition_Int = 2;
        PushWall_3_CurrentPosition.PushWall3_CurrentPosition_Int = 0;
        var wall = Wall<Dungeon_ThirdWallPush_Script1>(3, (w, s) =>
        {
            w.position1 = s[0]; w.position2 = s[1]; w.position3 = s[2];
            w.playerPosition_1 = spot1; w.playerPosition_2 = spot2; w.timeTakenDuringLerp = 0.1f;
        });
        PlayerLoop.Run(0.05f);
        Push();
        Assert.Equal(stops[2].position, wall.transform.position);
        Assert.Equal(3, PushWall_3_CurrentPosition.PushWall3_CurrentPosition_Int);
        StandAt(spot2);
        Push();
        Assert.Equal(stops[0].position, wall.transform.position);
    }

    [Fact]
    public void WallsIgnoreAcceptWhenTheWalkerIsNotInFront()
    {
        PushWall_1_CurrentPosition.PushWall1_CurrentPosition_Int = 0;
        var wall = Wall<Dungeon_WallPush_Script>(5, (w, s) =>
        {
            w.position1 = s[0]; w.position2 = s[1]; w.position3 = s[2]; w.position4 = s[3]; w.position5 = s[4];
            w.playerPosition_1 = spot1; w.playerPosition_2 = spot2;
        });
        // Lifting the front ray origin 50 units takes it away from the wall. The push must then
        // leave the wall resting on stop1.
        front.transform.position = new Vector3(0, 50, 0);
        PlayerLoop.Run(0.05f);
        Push();
        Assert.Equal(stops[0].position, wall.transform.position);
    }

    [Fact]
    public void LeverWallsSlideAfterTheLeverAndRememberTheirPlaceInOrk()
    {
        Keys();
        var lever = new GameObject("lever");
        var leverAnim = lever.AddComponent<Animator>();
        var wall = Wall<Dungeon_FourthWallPush_Script>(3, (w, s) =>
        {
            w.position1 = s[0]; w.position2 = s[1]; w.position3 = s[2]; w.lever1 = lever;
            w.playerPosition_1 = spot1; w.playerPosition_2 = spot2; w.timeTakenDuringLerp = 0.1f;
        });
        PlayerLoop.Run(0.05f);
        // The press and release happen within one frame and no further time is run. The lever
        // state and the ORK variable are therefore checked before any slide.
        Input.Press("return");
        PlayerLoop.Frames(1);
        Input.Release("return");
        Assert.Equal(1f, leverAnim.GetFloat("AnimNumber"));
        Assert.Equal(3f, ORKFramework.ORK.Game.Variables.GetFloat("PushWall4_CurrentPosition_ORKVariable"));
        // At 0.4 s the wall still rests on stop1. By 1.4 s it is on stop3 and AnimNumber is back
        // to 0, so the slide begins only after the lever's delay.
        PlayerLoop.Run(0.4f);
        Assert.Equal(stops[0].position, wall.transform.position);
        PlayerLoop.Run(1f);
        Assert.Equal(stops[2].position, wall.transform.position);
        Assert.Equal(0f, leverAnim.GetFloat("AnimNumber"));
        StandAt(spot2);
        // From spot2 the wall moves back a single stop, to stop2, and the ORK variable drops from
        // 3 to 2.
        Push("return");
        Assert.Equal(stops[1].position, wall.transform.position);
        Assert.Equal(2f, ORKFramework.ORK.Game.Variables.GetFloat("PushWall4_CurrentPosition_ORKVariable"));
        // Pushed on from the first spot, it slides from where it stands to the far stop.
        StandAt(spot1);
        Tap("return");
        float min, max;
        // Sweep reports the lowest and highest x the wall takes. A minimum equal to stop2's x
        // shows the slide starts where the wall stands rather than snapping to stop1 first.
        Sweep(90, () => wall.transform.position.x, out min, out max);
        Assert.Equal(stops[1].position.x, min);
        Assert.Equal(stops[2].position, wall.transform.position);
    }

    [Fact]
    public void FifthWallSlidesOnceAndThenOnlyRocksItsLever()
    {
        Keys();
        var lever = new GameObject("lever");
        var leverAnim = lever.AddComponent<Animator>();
        var wall = Wall<Dungeon_FifthWallPush_Script>(2, (w, s) =>
        {
            w.position1 = s[0]; w.position2 = s[1]; w.lever1 = lever; w.playerPosition_1 = spot1; w.timeTakenDuringLerp = 0.1f;
        });
        PlayerLoop.Run(0.05f);
        // The first push from spot1 slides the wall to stop2 and stores 2. The second push leaves
        // it there and only sets the lever's AnimNumber to 2.
        Push("return");
        Assert.Equal(stops[1].position, wall.transform.position);
        Assert.Equal(2f, ORKFramework.ORK.Game.Variables.GetFloat("PushWall5_CurrentPosition_ORKVariable"));
        Push("return");
        Assert.Equal(stops[1].position, wall.transform.position);
        Assert.Equal(2f, leverAnim.GetFloat("AnimNumber"));
    }
}
