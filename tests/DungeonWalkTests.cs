/*
 * Moves the dungeon walker one grid step at a time and checks where it ends up and what it saves.
 * Steps are five units and turns are ninety degrees. Each test places a node half-way to the next
 * cell, where the walker's ray meets it.
 */
using ORKFramework;
using UnityEngine;
using Xunit;

// The first-person dungeon walker: grid steps and turns read from the dungeon's nodes.
public class DungeonWalkTests : GameTest
{
    GameObject walker;

    /// <summary>
    /// Each node carries a renderer, a box collider and DungeonNode_Data with the mode under test.
    /// </summary>
    static GameObject Node(Vector3 at, int mode)
    {
        var node = Make("node", at);
        node.AddComponent<MeshRenderer>();
        node.AddComponent<BoxCollider>();
        node.AddComponent<DungeonNode_Data>().nodeMode = mode;
        return node;
    }

    void Dungeon()
    {
        Keys();
        var lever = new GameObject("lever");
        lever.AddComponent<Animator>();
        var stop = new GameObject("stop").transform;
        Add<Dungeon_Switch_AirshipRise>(new GameObject("AirshipSwitch"), s => s.lever1 = lever);
        // All push-wall stop positions share one transform.
        Add<Dungeon_FourthWallPush_Script>(new GameObject("PushWall_Root"), w => { w.lever1 = lever; w.position1 = w.position2 = w.position3 = stop; });
        Add<Dungeon_FifthWallPush_Script>(new GameObject("PushWall_5_Root"), w => { w.lever1 = lever; w.position1 = w.position2 = stop; });
        walker = new GameObject("DungeonWalker");
        var front = new GameObject("FrontRayCastOrigin").transform;
        front.SetParent(walker.transform, false);
        Add<DungeonWalk_Controller>(walker, d =>
        {
            d.initialPosition = new Vector3(0, 1, 0); d.myLayerMask = 1;
            // All four ray origins are one child at the walker's local origin, so every direction
            // casts from the same point.
            d.frontRayCastOrigin = d.backRayCastOrigin = d.rightRayCastOrigin = d.leftRayCastOrigin = front;
        });
        PlayerLoop.Frames(1);
    }

    /// <summary>
    /// Presses for one frame, then allows 0.5 s for the move or turn to finish.
    /// </summary>
    static void Step(string key)
    {
        Input.Press(key);
        PlayerLoop.Frames(1);
        Input.Release(key);
        PlayerLoop.Run(0.5f);
    }

    [Fact]
    public void WalkerStepsOntoFloorNodesAndTurns()
    {
        Dungeon();
        Assert.Equal(new Vector3(0, 1, 0), walker.transform.position);
        // A mode 0 node at z 2.5 lets a step go from z 0 to z 5, and that position is stored in a
        // game variable.
        Node(new Vector3(0, 1, 2.5f), 0);
        Step("up");
        Assert.Equal(new Vector3(0, 1, 5), walker.transform.position);
        Assert.Equal(new Vector3(0, 1, 5), ORK.Game.Variables.GetVector3("Dungeon_PlayerPosition_GameVariable"));
        // A right turn gives yaw 90, so the next step runs along x from 0 to 5.
        Step("right");
        Assert.Equal(90f, walker.transform.eulerAngles.y, 1);
        Node(new Vector3(2.5f, 1, 5), 0);
        Step("up");
        Assert.Equal(new Vector3(5, 1, 5), walker.transform.position);
        // A ramp whose middle lies below the walker takes it down a level.
        Node(new Vector3(7.5f, 1, 5), 4).GetComponent<DungeonNode_Data>().rampNodeMiddleHeight = -2f;
        Step("up");
        // Mode 4 with middle height -2 takes the walker from y 1 to y -5, a drop of 6.
        Assert.Equal(new Vector3(5, -5, 5), walker.transform.position);
    }

    [Fact]
    public void WalkerBumpsOffWallsAndStrafesWithRun()
    {
        Dungeon();
        // A mode 1 node blocks the step, leaving the walker at its start.
        Node(new Vector3(0, 1, 2.5f), 1);
        Step("up");
        Assert.Equal(new Vector3(0, 1, 0), walker.transform.position);
        Node(new Vector3(2.5f, 1, 0), 0);
        // Holding z while pressing right moves sideways to x 5 without turning.
        Input.Press("z");
        Step("right");
        Assert.Equal(new Vector3(5, 1, 0), walker.transform.position);
        Assert.Equal(0f, walker.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void WalkerFallsThroughAFallNode()
    {
        Dungeon();
        // Mode 7 with distanceToFall 6 ends the walker one cell ahead at y 1 - 6 = -5.
        Node(new Vector3(0, 1, 2.5f), 7).GetComponent<DungeonNode_Data>().distanceToFall = 6f;
        // The fall starts from the edge: no frame drops the walker by more than a 0.6 s fall's share.
        float y = 1f, drop = 0f;
        Input.Press("up");
        // Up is released after the first frame, and the largest one-frame drop is tracked.
        for (int i = 0; i < 90; i++)
        {
            PlayerLoop.Frames(1);
            Input.Release("up");
            drop = Mathf.Max(drop, y - walker.transform.position.y);
            y = walker.transform.position.y;
        }
        Assert.InRange(drop, 0f, 0.5f);
        Assert.Equal(new Vector3(0, -5, 5), walker.transform.position);
    }

    [Fact]
    public void WalkerWaitsWhileAMenuIsOpen()
    {
        Dungeon();
        Node(new Vector3(0, 1, 2.5f), 0);
        // With any ORK menu open, the step is ignored.
        ORK.Menu.AnyMenu = true;
        Step("up");
        Assert.Equal(new Vector3(0, 1, 0), walker.transform.position);
    }
}
