// A stand-in for the Unity engine, not the engine: the host's own side, which runs frames and holds
// what a build registers (assets, scenes, pads) and what a person would hear.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

/// <summary>What Unity itself does around the scripts: frames, messages and the build's data.</summary>
public static class Host
{
    public const float STEP = 0.02f;
    internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
    internal static Dictionary<string, Object> s_Assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

    /// <summary>Every sound played, in order: the clip's name and its volume.</summary>
    public static readonly List<(string clip, float volume)> Heard = new List<(string clip, float volume)>();

    /// <summary>The build index of the loaded scene.</summary>
    public static int Scene => SceneManager.s_Active;

    /// <summary>An asset leaves the world: it never wakes, and Instantiate copies it.</summary>
    public static void AddAsset(string path, Object asset)
    {
        s_Assets[path] = asset;
        foreach (GameObject g in (asset as GameObject)?.Tree() ?? new GameObject[0])
        {
            g.m_Asset = true;
            GameObject.s_World.Remove(g);
        }
    }

    /// <summary>The scene at the next build index; build creates its objects and sets their fields.</summary>
    public static void AddScene(Action build) => SceneManager.s_Scenes.Add(build);

    public static void SetPads(params string[] names) => Input.s_Pads = names;

    /// <summary>Holds a key or a pad button by Unity's name for it, such as "e" or "joystick 1 button 5".</summary>
    public static void Press(string key)
    {
        if (Input.s_Held.Add(key))
        {
            Input.s_Pressed.Add(key);
        }
    }

    public static void Release(string key) => Input.s_Held.Remove(key);

    public static void SetAxis(string axis, float value) => Input.s_Axes[axis] = value;

    /// <summary>Starts afresh: no objects, assets, scenes, input, sounds or time.</summary>
    public static void Reset()
    {
        GameObject.s_World.ForEach(g => g.m_Keep = false);
        SceneManager.DropScene();
        s_Coroutines.Clear();
        s_Assets.Clear();
        Heard.Clear();
        SceneManager.s_Scenes.Clear();
        SceneManager.s_Pending = SceneManager.s_Active = -1;
        Input.s_Pads = new string[0];
        Input.s_Held.Clear();
        Input.s_Pressed.Clear();
        Input.s_Axes.Clear();
        Time.time = Time.realtimeSinceStartup = 0f;
    }

    /// <summary>A pending scene load, then Start, FixedUpdate, the bodies' motion, Update and the coroutines.</summary>
    public static void Frame()
    {
        SceneManager.LoadPending();
        Time.deltaTime = STEP;
        Time.time += STEP;
        Time.realtimeSinceStartup += STEP;
        Input.NextFrame();
        Array.ForEach(GameObject.s_World.ToArray(), SyncOne);
        foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.m_On && !b.m_Started))
        {
            b.m_Started = true;
            Send(b, "Start");
        }
        Each("FixedUpdate");
        foreach (Rigidbody body in Live<Rigidbody>())
        {
            body.transform.position += body.velocity * STEP;
        }
        Each("Update");
        foreach (Coroutine c in s_Coroutines.ToArray())
        {
            if (s_Coroutines.Contains(c) && (c.m_Routine.Current is not YieldInstruction wait || wait.Ready()) && !c.m_Routine.MoveNext())
            {
                s_Coroutines.Remove(c);
            }
        }
    }

    private static T[] Live<T>() => GameObject.s_World.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();

    private static void Each(string message)
    {
        foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.m_On))
        {
            Send(b, message);
        }
    }

    /// <summary>Brings each behaviour under root in line with its object: Awake once active, then OnEnable and OnDisable.</summary>
    internal static void Sync(GameObject root)
    {
        foreach (GameObject g in root.Tree())
        {
            SyncOne(g);
        }
    }

    private static void SyncOne(GameObject g)
    {
        // A scene under construction wakes only once all its fields are set.
        if (SceneManager.s_Building)
        {
            return;
        }
        foreach (Behaviour b in g.GetComponents<Behaviour>())
        {
            bool active = g.activeInHierarchy && !g.m_Dead && !g.m_Asset;
            if (active && !b.m_Awake)
            {
                b.m_Awake = true;
                Send(b, "Awake");
            }
            bool on = active && b.enabled && !b.m_Dead;
            if (b.m_Awake && on != b.m_On)
            {
                b.m_On = on;
                Send(b, on ? "OnEnable" : "OnDisable");
            }
        }
        if (!g.activeInHierarchy)
        {
            s_Coroutines.RemoveAll(c => c.m_Owner.gameObject == g);
        }
    }

    /// <summary>Calls a script's method by name, private ones included, with or without its one parameter.</summary>
    internal static void Send(Component c, string name, object arg = null)
    {
        MethodInfo m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
    }
}
