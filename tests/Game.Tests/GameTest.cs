using System;
using UnityEngine;
using Xunit;

// The engine stand-in is one world per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new run of the host: no objects, no scenes, no saved prefs.
public abstract class GameTest
{
    protected GameTest()
    {
        UnityHost.Reset();
    }

    // A scene object with its components; the scene builder sets the fields the Inspector would.
    protected static GameObject Make(string name, Vector3 position, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        foreach (Type type in components)
            go.AddComponent(type);
        return go;
    }
}
