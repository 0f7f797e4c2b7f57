using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in's scene and clock are global: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene and a clock at zero.
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerLoop.Reset();
        ORKFramework.ORK.NewGame();
        Rewired.ReInput.players.Clear();
        Debug.history.Clear();
    }

    protected static GameObject Make(string name, Vector3 position)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        return go;
    }

    // Static level geometry whose top, at the given height, is the ground (navigation walks on it too).
    protected static GameObject Ground(float top)
    {
        var ground = Make("ground", new Vector3(0, top - 0.5f, 0));
        ground.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
        return ground;
    }

    // An object with a box collider and a rigidbody, as the player or an enemy would have.
    protected static GameObject Body(string name, Vector3 position, string tag)
    {
        var go = Make(name, position);
        go.tag = tag;
        go.AddComponent<BoxCollider>();
        go.AddComponent<Rigidbody>();
        return go;
    }

    protected static GameObject Body2D(string name, Vector3 position, string tag)
    {
        var go = Make(name, position);
        go.tag = tag;
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<Rigidbody2D>();
        return go;
    }

    protected static T Trigger<T>(GameObject go) where T : Component
    {
        T c = go.AddComponent<T>();
        if (c is Collider) (c as Collider).isTrigger = true;
        if (c is Collider2D) (c as Collider2D).isTrigger = true;
        return c;
    }

    // A prefab with a rigidbody, as the game's projectiles are.
    protected static GameObject Shot(string name)
    {
        var prefab = PlayerLoop.Prefab(name);
        prefab.AddComponent<Rigidbody>();
        prefab.AddComponent<Rigidbody2D>();
        return prefab;
    }

    // Player 0's actions on the keyboard, as the game's Rewired input data maps them.
    protected static Rewired.Player FieldKeys()
    {
        Rewired.Player input = Rewired.ReInput.players.GetPlayer(0);
        input.MapAxis("HorizontalAxis", "left", "right");
        input.MapAxis("VerticalAxis", "down", "up");
        input.MapButton("Run", "z");
        input.MapButton("Jump", "space");
        input.MapButton("Dodge", "c");
        input.MapButton("Slap", "x");
        input.MapButton("Accept", "return");
        input.MapButton("Menu", "q");
        input.MapButton("Cancel", "escape");
        input.MapButton("ZoomOut", "[");
        input.MapButton("ZoomIn", "]");
        return input;
    }

    // The keyboard map above with the game's input manager, LanvaNex, in the scene.
    protected static void Keys()
    {
        FieldKeys();
        new GameObject("LanvaNex").AddComponent<LanvaNex>();
    }

    // A key pressed for one frame and released for the next.
    protected static void Tap(string key)
    {
        Input.Press(key);
        PlayerLoop.Frames(1);
        Input.Release(key);
        PlayerLoop.Frames(1);
    }

    // The lowest and highest value read over the given number of frames, from the value now.
    protected static void Sweep(int frames, Func<float> read, out float min, out float max)
    {
        min = max = read();
        for (int i = 0; i < frames; i++)
        {
            PlayerLoop.Frames(1);
            min = Mathf.Min(min, read());
            max = Mathf.Max(max, read());
        }
    }

    // Adds a script with its fields set before its Awake and OnEnable, as a scene or prefab would.
    protected static T Add<T>(GameObject go, Action<T> setup) where T : Component
    {
        bool active = go.activeSelf;
        go.SetActive(false);
        T c = go.AddComponent<T>();
        setup(c);
        go.SetActive(active);
        return c;
    }

    // The scene objects of that name, such as the copies a script spawned.
    protected static Transform[] Named(string name)
    {
        return Array.FindAll(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == name);
    }

    // Reads a private field of a script, where the job's result is kept only there.
    protected static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }
}
