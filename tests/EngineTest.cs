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

/// <summary>Drives the example host with the commands a user types.</summary>
public abstract class HostTest : EngineTest
{
    protected void Start(string scene = "MainMun") => Host.Start(null, scene);

    protected void Run(string commands)
    {
        foreach (string line in commands.Split('\n')) Host.Command(line.Trim());
    }

    protected static GameObject Find(string path) => Host.Find(path);
    protected static string Text(string path) => Find(path).GetComponent<TMPro.TMP_Text>().text;
    protected static bool Active(string path) => Find(path).activeInHierarchy;
    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
}
