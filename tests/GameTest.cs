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
        Debug.history.Clear();
    }

    protected static GameObject Make(string name, Vector3 position)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        return go;
    }

    // Reads a private field of a script, where the job's result is kept only there.
    protected static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }
}
