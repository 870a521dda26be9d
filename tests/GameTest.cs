// Shared set-up: a fresh engine and fresh saved settings for each test, the example's gameplay scene, and
// the few host actions the tests use. The engine is static, so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    /// <summary>
    /// There is one folder per test process under the system temp folder. Each test's constructor
    /// deletes it, so settings saved by one test never reach the next.
    /// </summary>
    static readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

    protected GameTest()
    {
        // The path is set before the folder is emptied and before UserPrefs.Load runs, so the load
        // happens after the old contents are gone.
        Application.persistentDataPath = dataPath;
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
        Engine.Reset();
        UserPrefs.Load();
        Variables.rateCount = 0;
        GameplayScene.Register();
    }

    public void Dispose()
    {
        // A test fails at the end if Engine.Errors holds anything, even when all its own asserts
        // passed.
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// The default of -1 keeps whatever StartLevel set. Any value of 0 or more overrides it before
    /// the first frame runs, for example Level(3, 0) starts level 3 with
    /// Variables.currentMissionCount at 0.
    /// </summary>
    protected static void Level(int level, int missionCount = -1)
    {
        GameplayScene.StartLevel(level);
        if (missionCount >= 0) Variables.currentMissionCount = missionCount;
        Engine.Frame();
    }

    protected static GameObject Player { get { return GameObject.FindWithTag("Player"); } }
    protected static EventHandler Hud { get { return GameObject.FindWithTag("Hud").GetComponent<EventHandler>(); } }
    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static void Press(string handler) { GameObject.FindWithTag("Hud").SendMessage(handler); }
    protected static void Run(float seconds) { Engine.Run(seconds); }
    /// <summary>
    /// One Engine.Frame runs right after the click, so the caller sees state after that frame.
    /// </summary>
    protected static void Click(string button) { Find(button).GetComponent<Button>().Click(); Engine.Frame(); }
    /// <summary>
    /// The joystick keeps this position on later frames until Stick is called again; Stick(0, 0)
    /// centres it.
    /// </summary>
    protected static void Stick(float x, float y) { GameObject.FindWithTag("Joystick").GetComponent<EasyMobileJoystick>().position = new Vector2(x, y); }
    protected static float Alpha(string name) { return Find(name).GetComponent<CanvasGroup>().alpha; }
    protected static string Label(string name) { return Find(name).GetComponent<Text>().text; }
    protected static bool Anim(GameObject g, string state) { return g.GetComponent<Animator>().GetBool(state); }
    protected static GameManager.GameState State { get { return GameManager.Instance.GetCurrentGameState(); } }

    /// <summary>
    /// The object keeps its rotation and is moved to the player's world position plus the offset.
    /// </summary>
    protected static GameObject Place(string name, Vector3 offsetFromPlayer)
    {
        GameObject g = Find(name);
        g.transform.position = Player.transform.position + offsetFromPlayer;
        return g;
    }

    /// <summary>
    /// The field is read by name from c and cast to PlayerHealth. A field of any other type throws
    /// InvalidCastException.
    /// </summary>
    protected static int Health(Component c, string field = "playerHealth")
    {
        return ((PlayerHealth)Peek(c, field)).getCurrentHealth();
    }

    /// <summary>
    /// Private fields of a base class are not returned by GetField on a derived type, so each level
    /// of the hierarchy is searched with DeclaredOnly. The most derived field with the name wins,
    /// and if none has it an ArgumentException carrying the name is thrown.
    /// </summary>
    protected static object Peek(object target, string field)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (f != null) return f.GetValue(target);
        }
        throw new ArgumentException(field);
    }

    /// <summary>
    /// The method is looked up by name alone on the runtime type. An overloaded name throws
    /// AmbiguousMatchException, and private methods declared on a base class are not found.
    /// </summary>
    protected static void Call(object target, string method, params object[] args)
    {
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
    }

    /// <summary>
    /// The result is the names of root objects whose names end in "(Clone)", with that text
    /// removed; for example "PausePanel(Clone)" gives "PausePanel".
    /// </summary>
    protected static string[] Panels()
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && t.name.EndsWith("(Clone)")).Select(t => t.name.Replace("(Clone)", "")).ToArray();
    }
}
