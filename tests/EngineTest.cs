using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine state; what the engine prints is kept in Output.</summary>
public abstract class EngineTest
{
    protected readonly StringWriter Output = new StringWriter();

    protected EngineTest()
    {
        Engine.Reset();
        Engine.Out = Output;
        Random.InitState(1);
    }
}
