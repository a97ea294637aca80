// Stand-in for the Unity engine, not the engine: maths, time, settings, sound, physics markers and the async operation.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
    {
        float d = Distance(current, target);
        return d <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / d);
    }
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
}

public struct Quaternion
{
    internal System.Numerics.Quaternion q;
    const float Deg2Rad = MathF.PI / 180;
    public static Quaternion identity => new() { q = System.Numerics.Quaternion.Identity };
    public static Quaternion Euler(float x, float y, float z) =>
        new() { q = System.Numerics.Quaternion.CreateFromYawPitchRoll(y * Deg2Rad, x * Deg2Rad, z * Deg2Rad) };
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) =>
        new() { q = System.Numerics.Quaternion.Lerp(a.q, b.q, Mathf.Clamp01(t)) };
}

public static class Mathf
{
    public const float Rad2Deg = 180 / MathF.PI;
    public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float timeScale { get; set; } = 1;
}

public static class Random
{
    static readonly System.Random random = new();
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

// Kept in memory for the run of the program.
public static class PlayerPrefs
{
    static readonly Dictionary<string, object> prefs = new();
    static T Get<T>(string key, T otherwise) => prefs.TryGetValue(key, out var v) && v is T t ? t : otherwise;
    public static int GetInt(string key) => Get(key, 0);
    public static float GetFloat(string key, float otherwise = 0f) => Get(key, otherwise);
    public static void DeleteAll() => prefs.Clear();
    public static string GetString(string key) => Get(key, "");
    public static void SetInt(string key, int value) => prefs[key] = value;
    public static void SetFloat(string key, float value) => prefs[key] = value;
    public static void SetString(string key, string value) => prefs[key] = value;
}

public class TextAsset : Object
{
    public string text { get; internal set; }
}

// Reads Resources/<path>.txt beside the program.
public static class Resources
{
    public static Object Load(string path)
    {
        var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
        return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } : null;
    }
}

public class AudioClip : Object { }

public static class AudioListener
{
    public static float volume { get; set; } = 1;
}

// Prints a line for each sound instead of playing it.
public class AudioSource : Component
{
    public float volume = 1, pitch = 1;
    public void PlayOneShot(AudioClip clip) =>
        Console.WriteLine(FormattableString.Invariant($"sound {clip?.name} (volume {volume * AudioListener.volume:0.00}, pitch {pitch:0.00})"));
}

public static class QualitySettings
{
    public static int vSyncCount { get; set; } = 1;
}

public static class Application
{
    public static int targetFrameRate { get; set; } = -1;
    // Read by the host, which stops; the process does not exit here.
    public static bool quitting { get; private set; }
    public static void Quit() => quitting = true;
}

public static class Screen
{
    public static int sleepTimeout { get; set; } = -2;
}

public static class SleepTimeout
{
    public const int NeverSleep = -1;
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class AsyncOperation
{
    internal int scene;
    public float progress { get; internal set; }
    public bool isDone { get; internal set; }
}

[AttributeUsage(AttributeTargets.Field)]
public class SerializeField : Attribute { }

[AttributeUsage(AttributeTargets.Field)]
public class HeaderAttribute : Attribute
{
    /// <summary>
    /// The header text is dropped here, while Unity's HeaderAttribute keeps it in its header field
    /// for the Inspector.
    /// </summary>
    public HeaderAttribute(string header) { }
}

public class Collider2D : Component
{
    public bool isTrigger;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new(1, 1);
}

// A marker: contacts are reported only where one of the pair has one.
public class Rigidbody2D : Component { }

public class Collision2D
{
    public GameObject gameObject { get; internal set; }
}

// Nothing is drawn.
public class ParticleSystem : Component
{
    public void Play() { }
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public class SpriteRenderer : Component
{
    public Color color = new(1, 1, 1, 1);
}

public class Sprite : Object { }

public struct Rect
{
    public Vector2 position, size;
    public Rect(Vector2 position, Vector2 size) { this.position = position; this.size = size; }
}
