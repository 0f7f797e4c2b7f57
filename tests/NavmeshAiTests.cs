/*
 * Checks the NavMesh field AI by building agents on inactive objects, setting their fields, then
 * activating them and stepping the loop. Patrol, wander and idle components on one object hand
 * control to each other by enabling and disabling one another, and sight cones switch a patrol
 * into a chase and back. The tests read which component is enabled after each hand-over, along
 * with agent speed, destination, destPoint and animator values. Helpers make patrol point
 * transforms, a kinematic player on the Player layer, wandering NPCs and an enemy carrying a
 * trigger cone child.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// The field NPCs' and enemies' NavMesh behaviours: patrol, wander, idle, sight cones and chases.
public class NavmeshAiTests : GameTest
{
    /// <summary>
    /// Each position becomes its own object's transform, in the order given, so index 0 is the
    /// first point passed.
    /// </summary>
    static Transform[] Points(params Vector3[] at)
    {
        return System.Array.ConvertAll(at, p => Make("point", p).transform);
    }

    static GameObject Player(Vector3 at)
    {
        // Kinematic so the body stays where the test places it; its layer is the one the detection
        // masks built from NameToLayer("Player") select.
        var player = Body("player", at, "Player");
        player.layer = LayerMask.NameToLayer("Player");
        player.GetComponent<Rigidbody>().isKinematic = true;
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<Check_If_Grounded>();
        return player;
    }

    [Fact]
    public void PatrolWalksItsPointsInTurn()
    {
        var npc = new GameObject("npc");
        // Kept inactive while fields are set, so when it is activated the components already see
        // the points and starting node.
        npc.SetActive(false);
        npc.AddComponent<NavMeshAgent>().speed = 10f;
        var patrol = npc.AddComponent<NodePatrolScript_SelfToggling>();
        patrol.points = Points(new Vector3(3, 0, 0), new Vector3(3, 0, 3), new Vector3(0, 0, 3));
        patrol.startingNode = 1;
        npc.SetActive(true);
        // startingNode is applied on activation: destPoint is already 1 before any frame runs.
        Assert.Equal(1, patrol.destPoint);
        PlayerLoop.Frames(1);
        Assert.Equal(new Vector3(3, 0, 3), npc.GetComponent<NavMeshAgent>().destination);
        // At speed 10 the agent reaches (3,0,3) within 0.6 s and heads for the third point,
        // (0,0,3); destPoint is then 0, the index after the last of three, wrapped.
        PlayerLoop.Run(0.6f);
        Assert.Equal(new Vector3(0, 0, 3), npc.GetComponent<NavMeshAgent>().destination);
        Assert.Equal(0, patrol.destPoint);
    }

    [Fact]
    public void PatrolWaitsAtNodesInTheIdlePose()
    {
        var npc = new GameObject("npc");
        npc.SetActive(false);
        npc.AddComponent<Animator>();
        var facing = npc.AddComponent<SpriteFacingMecanim>();
        var agent = npc.AddComponent<NavMeshAgent>();
        agent.speed = 10f;
        var patrol = npc.AddComponent<NodePatrolScript_SelfToggling>();
        patrol.points = Points(new Vector3(3, 0, 0));
        // With waitAtNodes the agent is expected to stand after one frame at speed 0 with facing
        // mode 0, then after waitTime 1 s be back at speed 10 and mode 1.
        patrol.waitAtNodes = true;
        patrol.changeModeOnIdle = true;
        patrol.waitTime = 1f;
        npc.SetActive(true);
        PlayerLoop.Frames(1);
        Assert.Equal(0f, agent.speed);
        Assert.Equal(0, facing.mode);
        PlayerLoop.Run(1.05f);
        Assert.Equal(10f, agent.speed);
        Assert.Equal(1, facing.mode);
    }

    static GameObject Wanderer(Vector3 at)
    {
        // Wander radius 5 and a 0.5 s timer; left inactive so callers can add hand-over components
        // before it starts.
        var npc = Make("npc", at);
        npc.SetActive(false);
        npc.AddComponent<NavMeshAgent>();
        var wander = npc.AddComponent<Navmesh_Wander_Script>();
        wander.wanderRadius = 5f;
        wander.wanderTimer = 0.5f;
        return npc;
    }

    [Fact]
    public void WanderingNpcKeepsToItsGroundAndHandsOverToPatrolOrIdle()
    {
        // Static ground away from the world origin: a point drawn under its top finds it too.
        Make("ground", new Vector3(100, -0.5f, 100)).AddComponent<BoxCollider>().size = new Vector3(20, 1, 20);
        // A wanderer with nothing to hand over to; only the destination it picks is checked.
        var loner = Wanderer(new Vector3(100, 0, 100));
        // Off the ground no point is reachable: it idles at once.
        var idler = Wanderer(Vector3.zero);
        var idle = idler.AddComponent<SelfToggling_Idling_Script>();
        idle.enabled = false;
        // On the ground every point is reachable: it wanders until its timed hand-over.
        var patroller = Wanderer(new Vector3(104, 0, 100));
        var patrol = patroller.AddComponent<NodePatrolScript_SelfToggling>();
        patrol.points = Points(new Vector3(3, 0, 0));
        patrol.enabled = false;
        patroller.AddComponent<SelfToggling_Idling_Script>().enabled = false;
        loner.SetActive(true);
        idler.SetActive(true);
        patroller.SetActive(true);
        // Steps at most 370 frames, stopping as soon as the wanderer disables itself; the
        // hand-over target is not fixed, so either patrol or idle being enabled passes.
        for (int i = 0; i < 370 && patroller.GetComponent<Navmesh_Wander_Script>().enabled; i++) PlayerLoop.Frames(1);
        Assert.True(patrol.enabled || patroller.GetComponent<SelfToggling_Idling_Script>().enabled);
        // The ground's box is 1 high centred at y -0.5, so its top is y 0, and its 20 by 20 face
        // around (100, 100) gives the 90 to 110 range for x and z.
        Vector3 to = loner.GetComponent<NavMeshAgent>().destination;
        Assert.Equal(0f, to.y);
        Assert.InRange(to.x, 90f, 110f);
        Assert.InRange(to.z, 90f, 110f);
        // With no ground under it, the idler has enabled its idle script and disabled its own
        // wander.
        Assert.True(idle.enabled);
        Assert.False(idler.GetComponent<Navmesh_Wander_Script>().enabled);
    }

    [Fact]
    public void WanderStandsStillWhileStunned()
    {
        var npc = Wanderer(new Vector3(1, 0, 1));
        npc.AddComponent<SpriteRenderer>();
        // While stunBool is set, no new destination is taken: after 2 s, four periods of the 0.5 s
        // timer, the destination is still the start (1,0,1).
        npc.AddComponent<EnemyStunScript>().stunBool = true;
        npc.SetActive(true);
        PlayerLoop.Run(2f);
        Assert.Equal(new Vector3(1, 0, 1), npc.GetComponent<NavMeshAgent>().destination);
    }

    [Fact]
    public void IdlingStopsTheAgentThenResumesThePatrol()
    {
        var npc = new GameObject("npc");
        npc.SetActive(false);
        npc.AddComponent<Animator>();
        var facing = npc.AddComponent<SpriteFacingMecanim>();
        var agent = npc.AddComponent<NavMeshAgent>();
        var patrol = npc.AddComponent<NodePatrolScript_SelfToggling>();
        patrol.points = Points(new Vector3(3, 0, 0));
        patrol.enabled = false;
        // Idle is the one enabled mover: on activation it stops the agent and sets facing mode 0,
        // and within 9.1 s it enables the patrol, restarts the agent and disables itself.
        var idle = npc.AddComponent<SelfToggling_Idling_Script>();
        idle.changeModeOnIdle = true;
        npc.SetActive(true);
        Assert.True(agent.isStopped);
        Assert.Equal(0, facing.mode);
        PlayerLoop.Run(9.1f);
        Assert.True(patrol.enabled);
        Assert.False(agent.isStopped);
        Assert.False(idle.enabled);
    }

    /// <summary>
    /// Builds an inactive enemy with two patrol points starting at index 1, a disabled chase on the
    /// Player layer, an animated sprite as child 0 and a 5-unit trigger sphere child carrying the
    /// cone, then activates it. The cone type is generic so both sight cone scripts can be tried;
    /// their raycastLayerMask field is set by reflection by name.
    /// </summary>
    static GameObject Enemy<TCone>(out TCone cone, out NodePatrolScript_SelfToggling patrol, out Navmesh_Chase chase) where TCone : MonoBehaviour
    {
        var enemy = new GameObject("enemy");
        enemy.SetActive(false);
        var agent = enemy.AddComponent<NavMeshAgent>();
        patrol = enemy.AddComponent<NodePatrolScript_SelfToggling>();
        patrol.points = Points(new Vector3(0, 0, -10), new Vector3(0, 0, -20));
        patrol.startingNode = 1;
        chase = enemy.AddComponent<Navmesh_Chase>();
        // One bit set at the Player layer's index.
        chase.detectionLayer = 1 << LayerMask.NameToLayer("Player");
        chase.enabled = false;
        var sprite = new GameObject("sprite");
        sprite.AddComponent<Animator>();
        // Parented first, so the sprite is child 0, which the lurking jumper test fetches with
        // GetChild(0).
        sprite.transform.SetParent(enemy.transform);
        var eye = new GameObject("cone");
        Trigger<SphereCollider>(eye).radius = 5f;
        eye.transform.SetParent(enemy.transform);
        cone = eye.AddComponent<TCone>();
        // The layers the sight ray meets: the level and the player.
        typeof(TCone).GetField("raycastLayerMask").SetValue(cone, (LayerMask)(1 | 1 << LayerMask.NameToLayer("Player")));
        enemy.SetActive(true);
        return enemy;
    }

    [Fact]
    public void SightConeTurnsAPatrolIntoAChaseThatEndsWhenThePlayerIsOutOfReach()
    {
        SightCone_RayCast cone;
        NodePatrolScript_SelfToggling patrol;
        Navmesh_Chase chase;
        var enemy = Enemy(out cone, out patrol, out chase);
        cone.patrolSpeed = 2f;
        cone.chaseSpeed = 4f;
        chase.detectionRadius = 20f;
        Ground(0f);
        // The player is created only after 0.1 s, so the cone runs first with nothing to see.
        PlayerLoop.Run(0.1f);
        var player = Player(new Vector3(3, 0, 0));
        PlayerLoop.Frames(2);
        // At 3 units the player is inside the 5-unit sphere with a clear ray: the patrol stops,
        // the chase runs at chaseSpeed 4 and the sprite's animator plays at 1.5.
        Assert.False(patrol.enabled);
        Assert.True(chase.enabled);
        Assert.Equal(4f, enemy.GetComponent<NavMeshAgent>().speed);
        Assert.Equal(1.5f, enemy.GetComponentInChildren<Animator>().speed);
        // At 8 units the player is outside the sphere but inside detectionRadius 20, so the chase
        // goes on and takes the player's position as its destination.
        player.transform.position = new Vector3(8, 0, 0);
        PlayerLoop.Frames(2);
        Assert.True(chase.enabled);
        Assert.Equal(new Vector3(8, 0, 0), enemy.GetComponent<NavMeshAgent>().destination);
        // Lifted 10 units, the player is expected to be out of reach: chase and cone switch off,
        // and the patrol resumes at destPoint 1 with patrolSpeed 2 and animator speed 1.
        player.transform.position = new Vector3(8, 10, 0);
        PlayerLoop.Frames(2);
        Assert.False(chase.enabled);
        Assert.False(cone.enabled);
        Assert.True(patrol.enabled);
        Assert.Equal(1, patrol.destPoint);
        Assert.Equal(2f, enemy.GetComponent<NavMeshAgent>().speed);
        Assert.Equal(1f, enemy.GetComponentInChildren<Animator>().speed);
    }

    [Fact]
    public void SightConeNeedsAClearLineToThePlayer()
    {
        SightCone_RayCast cone;
        NodePatrolScript_SelfToggling patrol;
        Navmesh_Chase chase;
        Enemy(out cone, out patrol, out chase);
        PlayerLoop.Run(0.1f);
        // The wall at x 1.5 stands across the ray from the enemy at the origin to the player at x
        // 3, so the patrol keeps going.
        Make("wall", new Vector3(1.5f, 1, 0)).AddComponent<BoxCollider>().size = new Vector3(0.5f, 3, 3);
        Player(new Vector3(3, 0, 0));
        PlayerLoop.Run(0.2f);
        Assert.True(patrol.enabled);
        Assert.False(chase.enabled);
    }

    [Fact]
    public void TurnedBoxSightConeLetsItsEnemySeeAhead()
    {
        SightCone_RayCast cone;
        NodePatrolScript_SelfToggling patrol;
        Navmesh_Chase chase;
        var enemy = Enemy(out cone, out patrol, out chase);
        // It stands turned, not facing its patrol's node, and a box in front of it takes the sphere's place.
        patrol.enabled = false;
        cone.GetComponent<SphereCollider>().enabled = false;
        var box = Trigger<BoxCollider>(cone.gameObject);
        // Centre z 3 and depth 8 make the box span z -1 to 7 ahead in the cone's local space, so a
        // player 4 units along the turned forward lies inside it.
        box.center = new Vector3(0, 1, 3);
        box.size = new Vector3(4, 3, 8);
        enemy.transform.rotation = Quaternion.Euler(0, 100, 0);
        // The ray starts inside the enemy's own turned cone, so the cone does not block it.
        Player(enemy.transform.forward * 4);
        PlayerLoop.Frames(2);
        Assert.True(chase.enabled);
    }

    [Fact]
    public void LurkingJumperSightConeStartsTheChaseToo()
    {
        LurkingJumper_SightCone_RayCast cone;
        NodePatrolScript_SelfToggling patrol;
        Navmesh_Chase chase;
        var enemy = Enemy(out cone, out patrol, out chase);
        cone.patrolSpeed = 2f;
        cone.chaseSpeed = 5f;
        // This cone is handed the sprite child through mySprite.
        cone.mySprite = enemy.transform.GetChild(0).gameObject;
        PlayerLoop.Run(0.1f);
        // The player stands 3 units ahead on z, inside the sphere; the chase runs at this cone's
        // chaseSpeed 5.
        Player(new Vector3(0, 0, 3));
        PlayerLoop.Frames(2);
        Assert.False(patrol.enabled);
        Assert.True(chase.enabled);
        Assert.Equal(5f, enemy.GetComponent<NavMeshAgent>().speed);
    }

    [Fact]
    public void NoSightConeChaserWaitsThenChasesAndIdlesAgain()
    {
        var enemy = new GameObject("enemy");
        enemy.SetActive(false);
        var anim = enemy.AddComponent<Animator>();
        var agent = enemy.AddComponent<NavMeshAgent>();
        agent.speed = 3f;
        enemy.AddComponent<Navmesh_Chase_NoSightCone>().detectionLayer = 1 << LayerMask.NameToLayer("Player");
        enemy.SetActive(true);
        PlayerLoop.Run(0.1f);
        // With no player near, the agent is held at speed 0.
        Assert.Equal(0f, agent.speed);
        var player = Player(new Vector3(4, 0, 0));
        PlayerLoop.Run(0.5f);
        // With the player 4 units off, the agent gets back the speed 3 set before activation,
        // ModeNumber becomes 1 and it has moved past x 1 within 0.5 s.
        Assert.Equal(3f, agent.speed);
        Assert.Equal(1f, anim.GetFloat("ModeNumber"));
        Assert.True(enemy.transform.position.x > 1f);
        // Moved 50 units away, the player is lost: speed 0 and ModeNumber 0 again.
        player.transform.position = new Vector3(50, 0, 0);
        PlayerLoop.Run(0.1f);
        Assert.Equal(0f, agent.speed);
        Assert.Equal(0f, anim.GetFloat("ModeNumber"));
    }
}
