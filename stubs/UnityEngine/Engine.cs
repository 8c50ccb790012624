// A stand-in for the Unity engine, not the engine: maths, time, input, resources, bodies, audio and
// animation, as far as the game's scripts and its example use them. No renderer, no physics solver.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>A point or direction in the world.</summary>
public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => default;

    public float magnitude => MathF.Sqrt(Dot(this, this));

    public Vector3 normalized => magnitude > 0f ? this / magnitude : zero;

    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1f;

    public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);

    public static Vector3 operator *(float f, Vector3 a) => a * f;

    public static Vector3 operator /(Vector3 a, float f) => a * (1f / f);

    public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
}

/// <summary>A stick's tilt or a point on a plane.</summary>
public struct Vector2
{
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 operator *(Vector2 a, float f) => new Vector2(a.x * f, a.y * f);
}

/// <summary>A rotation; the scripts only ever set the identity, and forward holds the heading.</summary>
public struct Quaternion
{
    public static Quaternion identity => default;
}

/// <summary>Unity's random numbers.</summary>
public static class Random
{
    private static readonly System.Random s_Rng = new System.Random();

    /// <summary>The upper bound is exclusive.</summary>
    public static int Range(int min, int max) => s_Rng.Next(min, max);

    public static Vector2 insideUnitCircle
    {
        get
        {
            double angle = s_Rng.NextDouble() * 2.0 * Math.PI;
            float radius = (float)Math.Sqrt(s_Rng.NextDouble());
            return new Vector2(radius * (float)Math.Cos(angle), radius * (float)Math.Sin(angle));
        }
    }
}

/// <summary>Game time, advanced by the host's frames; the time scale is always 1.</summary>
public static class Time
{
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; }
    public static float realtimeSinceStartup { get; internal set; }
    public static float unscaledTime => realtimeSinceStartup;
}

public enum KeyCode
{
    E,
}

/// <summary>Keys, pad buttons and axes as the host holds them; "joystick button N" is button N of any pad.</summary>
public static class Input
{
    internal static string[] s_Pads = new string[0];
    internal static HashSet<string> s_Held = new HashSet<string>();
    internal static HashSet<string> s_Pressed = new HashSet<string>();
    internal static HashSet<string> s_Down = new HashSet<string>();
    internal static Dictionary<string, float> s_Axes = new Dictionary<string, float>();

    public static string[] GetJoystickNames() => s_Pads;

    public static bool GetKey(string name)
    {
        return s_Held.Contains(name) || name.StartsWith("joystick button ")
            && s_Held.Any(k => k.StartsWith("joystick ") && k.EndsWith(name.Substring("joystick".Length)));
    }

    public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key.ToString().ToLowerInvariant());

    public static float GetAxis(string axisName) => s_Axes.GetValueOrDefault(axisName);

    /// <summary>Keys pressed since the last frame go down in this one.</summary>
    internal static void NextFrame()
    {
        s_Down = s_Pressed;
        s_Pressed = new HashSet<string>();
    }
}

/// <summary>Assets the build registered by path, found whatever the case.</summary>
public static class Resources
{
    public static Object Load(string path) => Host.s_Assets.GetValueOrDefault(path);
}

public enum ForceMode
{
    Force,
    Impulse,
}

/// <summary>A body that each frame moves by its velocity; nothing pulls or stops it.</summary>
public class Rigidbody : Component
{
    public Vector3 velocity;
    public float mass = 1f;

    public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
    {
        velocity += force / mass * (mode == ForceMode.Impulse ? 1f : Time.deltaTime);
    }
}

/// <summary>A shape that the host reports contacts for.</summary>
public class Collider : Component
{
}

/// <summary>A contact that the host reports: the other object.</summary>
public class Collision
{
    public Collision(GameObject other) => gameObject = other;

    public GameObject gameObject { get; }
}

/// <summary>A sound; the stand-in keeps only its name and length.</summary>
public class AudioClip : Object
{
    public float length { get; private set; }

    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
    {
        return new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }
}

/// <summary>Plays clips; it is playing until the longest clip started has run its length.</summary>
public class AudioSource : Behaviour
{
    private float m_Until;
    public AudioClip clip;

    public bool isPlaying => Time.time < m_Until;

    public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
    {
        Host.Heard.Add((clip.name, volumeScale));
        m_Until = Math.Max(m_Until, Time.time + clip.length);
    }

    public void Stop() => m_Until = 0f;
}

/// <summary>Animation state as named flags.</summary>
public class Animator : Behaviour
{
    private readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

    public void SetBool(string name, bool value) => m_Bools[name] = value;

    public bool GetBool(string name) => m_Bools.GetValueOrDefault(name);
}

/// <summary>A UI root, shown while enabled.</summary>
public class Canvas : Behaviour
{
}
