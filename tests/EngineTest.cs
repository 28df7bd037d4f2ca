using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine's state is static, as the engine's is, so each test starts it afresh and runs alone.
public abstract class EngineTest
{
    protected EngineTest() => Engine.Reset();

    protected static void Run(int frames, float deltaTime = 1 / 60f)
    {
        for (int i = 0; i < frames; i++) Engine.Frame(deltaTime);
    }

    protected static T Make<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    protected static void AssertRotation(Quaternion expected, Quaternion actual)
    {
        // q and -q are the same rotation.
        float dot = expected.x * actual.x + expected.y * actual.y + expected.z * actual.z + expected.w * actual.w;
        Assert.True(Math.Abs(dot) > 0.9999f, $"rotation is {actual.eulerAngles.x}, {actual.eulerAngles.y}, {actual.eulerAngles.z}");
    }
}
