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

/// <summary>Levels through the host: the prefs a level reads are set before its scene loads.</summary>
public abstract class LevelTest : HostTest
{
    protected void Level(string scene, params (string key, object value)[] prefs)
    {
        Start();
        foreach (var (key, value) in prefs)
        {
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else PlayerPrefs.SetString(key, (string)value);
        }
        Run("scene " + scene);
    }

    /// <summary>Level1 with its help closed (Cancel, then Submit), so spawning is on.</summary>
    protected void PlayLevel1(params (string key, object value)[] prefs)
    {
        Level("Level1", prefs);
        Run("frames 1\npress Cancel\nframes 1\npress Submit\nframes 1");
    }

    protected static MainChara Player => Object.FindObjectOfType<MainChara>();
    protected static LevelContorl LevelCtl => Object.FindObjectOfType<LevelContorl>();
    protected static int Count(string name) => System.Linq.Enumerable.Count(Object.FindObjectsOfType<Transform>(), t => t.name == name);
    protected static T[] All<T>() where T : Object => Object.FindObjectsOfType<T>();
    protected static GameObject Spawn(GameObject prefab, float x, float y) => Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
    protected static GameObject Res(string name) => (GameObject)Resources.Load(name);
    /// <summary>The player's bullet, standing still where it is put.</summary>
    protected static GameObject Shot(string bullet, float x, float y, int damage = 0)
    {
        var b = Spawn(Res(bullet), x, y);
        b.GetComponent<classBult>().GunnerRef = Player.gameObject;
        if (damage > 0) b.GetComponent<classBult>().DamageDoing = damage;
        b.GetComponent<BultMove>().travalSpeed = 0;
        return b;
    }

    protected static string Clip(AudioSource source) => source.clip == null ? null : source.clip.name;
}
