/*
 * Covers what a persistent FieldEnemyHiderScript does across scene loads. On entering the battle
 * scene it moves and switches off the checked parts of a persistent enemy. It also keeps an ORK
 * game variable naming the battle background in step with the field scene. A separate test has a
 * mesh demonstration build outline copies whose normals are smoothed across duplicated vertex
 * positions. The first two tests rely on DontDestroyOnLoad so their objects outlive the scene
 * changes they trigger.
 */
using ORKFramework;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

// Field enemies carried into a battle, the battle background, and the outline demonstration.
public class BattleCarryOverTests : GameTest
{
    [Fact]
    public void FieldEnemiesAreFrozenAndHiddenInBattle()
    {
        SceneManager.Register("Field", "Battle Scene");
        var hider = new GameObject("hider");
        // Both the hider and the enemy are marked to survive scene loads; otherwise the battle
        // scene load would remove them before anything could be checked.
        Object.DontDestroyOnLoad(hider);
        hider.AddComponent<FieldEnemyHiderScript>();
        var enemy = Make("Slime", new Vector3(5, 1, 5));
        enemy.tag = "Enemy";
        Object.DontDestroyOnLoad(enemy);
        // Kept inactive while its components are added, then activated with them all in place.
        enemy.SetActive(false);
        var sprite = enemy.AddComponent<SpriteRenderer>();
        var col = enemy.AddComponent<CapsuleCollider>();
        var rb = enemy.AddComponent<Rigidbody>();
        var agent = enemy.AddComponent<NavMeshAgent>();
        var jumper = enemy.AddComponent<EnemyJumpScript>();
        var patrol = enemy.AddComponent<NodePatrolScript_SelfToggling>();
        patrol.points = new Transform[0];
        enemy.SetActive(true);
        SceneManager.LoadScene("Battle Scene");
        PlayerLoop.Frames(1);
        // Entering the battle scene moves the enemy to the origin, hides its sprite, disables its
        // collider, agent, jumping and patrol, and freezes its body.
        Assert.Equal(Vector3.zero, enemy.transform.position);
        Assert.False(sprite.enabled);
        Assert.False(col.enabled);
        Assert.Equal(RigidbodyConstraints.FreezeAll, rb.constraints);
        Assert.False(agent.enabled);
        Assert.False(jumper.enabled);
        Assert.False(patrol.enabled);
        // Once the hider is gone, a later battle leaves the enemy where it stands.
        Object.Destroy(hider);
        // Put back at its field spot so the next check can tell a move apart from staying put.
        enemy.transform.position = new Vector3(5, 1, 5);
        SceneManager.LoadScene("Battle Scene");
        PlayerLoop.Frames(1);
        Assert.Equal(new Vector3(5, 1, 5), enemy.transform.position);
    }

    [Fact]
    public void TheBattleBackgroundFollowsTheFieldScene()
    {
        SceneManager.Register("Title", "Town_Scene_WithAdditions", "MazeScene1");
        var hider = new GameObject("hider");
        Object.DontDestroyOnLoad(hider);
        var rb = hider.AddComponent<Rigidbody>();
        hider.AddComponent<FieldEnemyHiderScript>();
        SceneManager.LoadScene("Town_Scene_WithAdditions");
        PlayerLoop.Frames(1);
        // Each field scene sets its own background name: the town gives "Cave" and the maze gives
        // "MazeBG".
        Assert.Equal("Cave", ORK.Game.Variables.GetString("BattleBG_Variable"));
        SceneManager.LoadScene("MazeScene1");
        PlayerLoop.Frames(1);
        Assert.Equal("MazeBG", ORK.Game.Variables.GetString("BattleBG_Variable"));
        // The hider also freezes a Rigidbody on its own object.
        Assert.Equal(RigidbodyConstraints.FreezeAll, rb.constraints);
    }

    [Fact]
    public void OutlineCopiesShareTheVerticesWithNormalsAveragedAtSharedPositions()
    {
        var cube = Make("corner", new Vector3(1, 2, 3));
        // Scaled by 2 so this copy's outline width can be compared with the unscaled one's.
        cube.transform.localScale = new Vector3(2, 2, 2);
        var mesh = cube.AddComponent<MeshFilter>().mesh;
        // Vertices 0 and 3 share a position, as do 1 and 5, so a per-position average has
        // something to merge; the two triangles lie in different planes, giving differing normals
        // at the shared origin.
        mesh.vertices = new[] { Vector3.zero, Vector3.right, Vector3.forward, Vector3.zero, Vector3.up, Vector3.right };
        mesh.triangles = new[] { 0, 2, 1, 3, 1, 4 };
        mesh.RecalculateNormals();
        var plain = Make("plain", Vector3.zero);
        plain.AddComponent<MeshFilter>().sharedMesh = mesh;
        var mat = new Material((Shader)null);
        Add<Demonstration_MeshProcessing>(new GameObject("demo"), d => { d.g = new[] { cube, plain }; d.mat = mat; });
        PlayerLoop.Frames(1);
        var outline = GameObject.Find("corner processed outline");
        Assert.Equal(new Vector3(1, 2, 3), outline.transform.position);
        var outMesh = outline.GetComponent<MeshFilter>().mesh;
        // The outline copy keeps the source's vertices and triangles unchanged; only its normals
        // differ.
        Assert.Equal(mesh.vertices, outMesh.vertices);
        Assert.Equal(mesh.triangles, outMesh.triangles);
        Vector3[] n = outMesh.normals;
        // Vertices at the same position share one normal, and at the origin that normal is the
        // normalized sum of the two source normals there.
        Assert.Equal(n[0], n[3]);
        Assert.Equal(n[1], n[5]);
        Assert.Equal((mesh.normals[0] + mesh.normals[3]).normalized, n[0]);
        // The copy of the object scaled by 2 gets a width of 0.025, half the 0.05 of the unscaled
        // one.
        Assert.Equal(0.025f, outline.GetComponent<MeshRenderer>().material.GetFloat("_Width"));
        Assert.Equal(0.05f, GameObject.Find("plain processed outline").GetComponent<MeshRenderer>().material.GetFloat("_Width"));
    }
}
