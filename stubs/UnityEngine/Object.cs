// A stand-in for the Unity engine, not the engine: objects, components, scripts and coroutines, as far
// as the game's scripts and its example use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>Base of everything the engine owns; a destroyed object equals null.</summary>
public class Object
{
    internal bool m_Dead;
    public string name;

    private static Object Live(Object o) => o is null || o.m_Dead ? null : o;

    public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));

    public static bool operator !=(Object a, Object b) => !(a == b);

    public static implicit operator bool(Object o) => Live(o) is not null;

    public static void Destroy(Object o)
    {
        GameObject go = (GameObject)o;
        go.SetActive(false);
        go.transform.SetParent(null);
        foreach (GameObject g in go.Tree())
        {
            g.m_Dead = true;
            g.m_Components.ForEach(c => c.m_Dead = true);
            GameObject.s_World.Remove(g);
        }
    }

    public static void DontDestroyOnLoad(Object o) => ((GameObject)o).m_Keep = true;

    /// <summary>A copy of a GameObject with its children and components, woken if active.</summary>
    public static T Instantiate<T>(T original) where T : Object
    {
        GameObject copy = Copy((GameObject)(Object)original, null);
        Host.Sync(copy);
        return (T)(Object)copy;
    }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        T copy = Instantiate(original);
        ((GameObject)(Object)copy).transform.position = position;
        return copy;
    }

    private static GameObject Copy(GameObject source, Transform parent)
    {
        GameObject copy = new GameObject(source.name) { tag = source.tag, m_Active = source.m_Active };
        copy.transform.SetParent(parent);
        copy.transform.localPosition = source.transform.localPosition;
        copy.transform.forward = source.transform.forward;
        foreach (Component c in source.m_Components.Where(c => c is not Transform))
        {
            Component k = (Component)c.MemberwiseClone();
            if (k is Behaviour b)
            {
                b.m_Awake = b.m_On = b.m_Started = false;
            }
            copy.Attach(k);
        }
        foreach (Transform child in source.transform.m_Children)
        {
            Copy(child.gameObject, copy.transform);
        }
        return copy;
    }
}

/// <summary>An object in the world: a transform, components and children.</summary>
public class GameObject : Object
{
    /// <summary>Every live object outside the assets, in creation order.</summary>
    internal static List<GameObject> s_World = new List<GameObject>();
    internal List<Component> m_Components = new List<Component>();
    internal bool m_Active = true;
    internal bool m_Keep;
    internal bool m_Asset;
    public string tag = "Untagged";

    public GameObject(string name = "GameObject")
    {
        this.name = name;
        transform = Attach(new Transform());
        s_World.Add(this);
    }

    public Transform transform { get; }

    public bool activeSelf => m_Active;

    public bool activeInHierarchy => m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        m_Active = value;
        Host.Sync(this);
    }

    public T AddComponent<T>() where T : Component, new() => Attach(new T());

    internal T Attach<T>(T c) where T : Component
    {
        c.m_GameObject = this;
        m_Components.Add(c);
        return c;
    }

    public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

    public T[] GetComponents<T>() => m_Components.Where(c => !c.m_Dead).OfType<T>().ToArray();

    public T GetComponentInChildren<T>() => Tree().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    public T GetComponentInParent<T>()
    {
        T c = GetComponent<T>();
        return c != null || transform.parent == null ? c : transform.parent.gameObject.GetComponentInParent<T>();
    }

    /// <summary>Calls the named method, with or without its one parameter, on each script here.</summary>
    public void SendMessage(string methodName, object value)
    {
        foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
        {
            Host.Send(b, methodName, value);
        }
    }

    public static GameObject Find(string name) => s_World.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    public static GameObject[] FindGameObjectsWithTag(string tag) => s_World.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

    /// <summary>This object and everything under it, parents first.</summary>
    internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.m_Children.ToArray().SelectMany(c => c.gameObject.Tree()));
}

/// <summary>A part of a GameObject.</summary>
public class Component : Object
{
    internal GameObject m_GameObject;

    public GameObject gameObject => m_GameObject;

    public Transform transform => m_GameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

    public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
}

/// <summary>A component that can be switched off; scripts get their messages while it is on.</summary>
public class Behaviour : Component
{
    private bool m_Enabled = true;
    internal bool m_Awake;
    internal bool m_On;
    internal bool m_Started;

    public bool enabled
    {
        get { return m_Enabled; }
        set
        {
            m_Enabled = value;
            Host.Sync(gameObject);
        }
    }
}

/// <summary>Base of the game's scripts.</summary>
public class MonoBehaviour : Behaviour
{
    /// <summary>Runs the routine to its first yield; the host's frames run the rest.</summary>
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        Coroutine c = new Coroutine { m_Owner = this, m_Routine = routine };
        if (routine.MoveNext())
        {
            Host.s_Coroutines.Add(c);
        }
        return c;
    }

    public void StopCoroutine(IEnumerator routine) => Host.s_Coroutines.RemoveAll(c => c.m_Routine == routine);
}

/// <summary>A running coroutine, waiting on what it last yielded.</summary>
public class Coroutine
{
    internal MonoBehaviour m_Owner;
    internal IEnumerator m_Routine;
}

/// <summary>Something a coroutine waits on until Ready.</summary>
public abstract class YieldInstruction
{
    internal abstract bool Ready();
}

/// <summary>Waits in scaled game time.</summary>
public class WaitForSeconds : YieldInstruction
{
    private readonly float m_Until;

    public WaitForSeconds(float seconds) => m_Until = Time.time + seconds;

    internal override bool Ready() => Time.time >= m_Until;
}

/// <summary>Waits in real time, whatever the time scale.</summary>
public class WaitForSecondsRealtime : YieldInstruction
{
    private readonly float m_Until;

    public WaitForSecondsRealtime(float seconds) => m_Until = Time.realtimeSinceStartup + seconds;

    internal override bool Ready() => Time.realtimeSinceStartup >= m_Until;
}

/// <summary>Position and heading; a child follows its parent's position.</summary>
public class Transform : Component
{
    internal Transform m_Parent;
    internal List<Transform> m_Children = new List<Transform>();
    private Vector3 m_Forward = new Vector3(0f, 0f, 1f);
    public Vector3 localPosition;

    public Vector3 position
    {
        get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
        set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
    }

    public Quaternion rotation { get; set; }

    public Vector3 forward
    {
        get { return m_Forward; }
        set { m_Forward = value.normalized; }
    }

    public Transform parent => m_Parent;

    public Transform GetChild(int index) => m_Children[index];

    /// <summary>Keeps the world position.</summary>
    public void SetParent(Transform parent)
    {
        Vector3 world = position;
        m_Parent?.m_Children.Remove(this);
        m_Parent = parent;
        parent?.m_Children.Add(this);
        position = world;
    }
}

public class SerializeField : Attribute
{
}

public class HideInInspector : Attribute
{
}

public class RequireComponent : Attribute
{
    public RequireComponent(Type type)
    {
    }
}
