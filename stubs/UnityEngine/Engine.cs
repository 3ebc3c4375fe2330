// A plain stand-in for Unity's engine (not Unity): the frame loop, coroutines, time, input and the
// small services that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// The host's side, which Unity runs itself: the objects of the scene, one frame at a time.
/// </summary>
public static class Engine
{
    internal static readonly List<GameObject> scene = new List<GameObject>();
    internal static readonly List<GameObject> destroyed = new List<GameObject>();
    internal static string loading;
    internal static AsyncOperation loadingOperation;
    static readonly List<Routine> routines = new List<Routine>();
    static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
    static int frame;

    class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public int frame;
        public float until;
    }

    /// <summary>The objects of the scene, active or not.</summary>
    public static IEnumerable<GameObject> Objects => scene;

    /// <summary>Keeps the object and its children out of the scene, as a prefab is.</summary>
    public static void Prefab(GameObject prefab)
    {
        scene.Remove(prefab);
        foreach (Transform child in prefab.transform.children)
        {
            Prefab(child.gameObject);
        }
    }

    /// <summary>What physics reports when two objects touch: OnCollisionEnter2D on both.</summary>
    public static void Collide(GameObject first, GameObject second)
    {
        Send(first, "OnCollisionEnter2D", new Collision2D { gameObject = second });
        Send(second, "OnCollisionEnter2D", new Collision2D { gameObject = first });
    }

    /// <summary>
    /// One frame: a pending scene load, Awake and Start, FixedUpdate and the physics step,
    /// Update, coroutines, then the objects destroyed in it leave.
    /// </summary>
    public static void Frame(float deltaTime)
    {
        if (loading != null)
        {
            Load();
        }
        frame++;
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        foreach (GameObject obj in scene.ToArray())
        {
            Awaken(obj);
        }
        foreach (Component component in Live(false))
        {
            component.started = true;
            Call(component, "Start", null);
        }
        foreach (Component component in Live(true))
        {
            Call(component, "FixedUpdate", null);
            (component as Rigidbody2D)?.Step(deltaTime);
        }
        foreach (Component component in Live(true))
        {
            Call(component, "Update", null);
        }
        foreach (Routine routine in routines.ToArray())
        {
            if (routine.frame <= frame && Time.time >= routine.until && scene.Contains(routine.owner.gameObject))
            {
                Resume(routine);
            }
        }
        foreach (GameObject obj in destroyed)
        {
            obj.transform.parent = null;
            Prefab(obj);
        }
        destroyed.Clear();
        routines.RemoveAll(r => !scene.Contains(r.owner.gameObject));
    }

    static void Load()
    {
        scene.Clear();
        routines.Clear();
        string name = loading;
        loading = null;
        SceneManagement.SceneManager.activeScene = name;
        if (loadingOperation != null)
        {
            loadingOperation.isDone = true;
            loadingOperation = null;
        }
        SceneManagement.SceneManager.Loaded(name);
    }

    /// <summary>The started, or not yet started, enabled components of the active objects.</summary>
    static List<Component> Live(bool started)
    {
        var live = new List<Component>();
        foreach (GameObject obj in scene)
        {
            if (obj.activeInHierarchy)
            {
                live.AddRange(obj.components.FindAll(c => c.started == started && (!(c is Behaviour b) || b.enabled)));
            }
        }
        return live;
    }

    /// <summary>Awake, once, for the components of an active object and its children.</summary>
    internal static void Awaken(GameObject obj)
    {
        if (!obj.activeInHierarchy)
        {
            return;
        }
        foreach (Component component in obj.components.ToArray())
        {
            if (!component.awoken)
            {
                component.awoken = true;
                Call(component, "Awake", null);
            }
        }
        foreach (Transform child in obj.transform.children.ToArray())
        {
            Awaken(child.gameObject);
        }
    }

    static void Send(GameObject obj, string message, object argument)
    {
        foreach (Component component in obj.components.ToArray())
        {
            Call(component, message, argument);
        }
    }

    static void Call(Component component, string message, object argument)
    {
        var key = (component.GetType(), message);
        if (!messages.TryGetValue(key, out MethodInfo method))
        {
            method = messages[key] = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }
        method?.Invoke(component, argument == null ? null : new[] { argument });
    }

    internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
    {
        var routine = new Routine { owner = owner, body = body };
        routines.Add(routine);
        Resume(routine);
    }

    /// <summary>Runs to the next yield: null waits a frame, WaitForSeconds game time.</summary>
    static void Resume(Routine routine)
    {
        if (!routine.body.MoveNext())
        {
            routines.Remove(routine);
            return;
        }
        routine.frame = frame + 1;
        routine.until = Time.time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
    }
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public static class Time
{
    public static float deltaTime;
    internal static float time;
}

public enum KeyCode
{
    A, C, D, F, G, I, J, K, L, Q, S, U, V, W, X, LeftArrow, RightArrow, UpArrow, DownArrow, Period
}

public static class Input
{
    static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

    public static bool GetKey(KeyCode key)
    {
        return held.Contains(key);
    }

    /// <summary>The host holds a key down or lets it go.</summary>
    public static void SetKey(KeyCode key, bool down)
    {
        if (down)
        {
            held.Add(key);
        }
        else
        {
            held.Remove(key);
        }
    }
}

public static class Random
{
    static readonly System.Random source = new System.Random();

    /// <summary>Both ends can come out.</summary>
    public static float Range(float min, float max)
    {
        return min + (max - min) * source.Next(0, (1 << 24) + 1) / (1 << 24);
    }

    /// <summary>The top end is left out.</summary>
    public static int Range(int min, int max)
    {
        return source.Next(min, max);
    }
}

public static class Debug
{
    public static void Log(object message)
    {
        Console.WriteLine(message);
    }
}

public static class Application
{
    public static event Action quitting;

    /// <summary>A folder for the user's data, made if missing.</summary>
    public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "Assembly-CSharp")).FullName;

    public static void Quit()
    {
        quitting?.Invoke();
    }
}

/// <summary>Public fields to and from JSON, handed on to Newtonsoft.Json.</summary>
public static class JsonUtility
{
    public static string ToJson(object obj)
    {
        return Newtonsoft.Json.JsonConvert.SerializeObject(obj);
    }

    public static T FromJson<T>(string json)
    {
        return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
    }
}

public class AsyncOperation
{
    public bool isDone { get; internal set; }
}
