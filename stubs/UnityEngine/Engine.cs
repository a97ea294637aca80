// Stand-in for the Unity engine, not the engine: the frame loop, contacts, scene loading and the host's commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine;

public static class Engine
{
    const float Step = 1f / 60;
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<GameObject> doomed = new();
    static readonly List<Routine> routines = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();
    static bool building;
    static int frame;
    static GameObject clicked;
    internal static int nextScene = -1;
    internal static AsyncOperation loading;

    class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator it;
        public float wait;
        public int frame;
    }

    // Runs frames of 1/60 s until the seconds are spent.
    public static void Run(float seconds)
    {
        for (int n = (int)Math.Round(seconds / Step); n > 0; n--) Frame();
    }

    // Loads a scene now: every object goes, the scene's builder runs, then Awake.
    public static void Load(int index)
    {
        foreach (var o in objects) o.destroyed = true;
        objects.Clear();
        doomed.Clear();
        routines.Clear();
        touching.Clear();
        loading = null;
        nextScene = -1;
        clicked = null;
        EventSystem.current = new EventSystem();
        building = true;
        SceneManager.scenes[index]();
        building = false;
        Wake(Scene());
    }

    // The host's input: each finds the active object on the path that has a T, acts on it, then runs one frame.
    public static bool Click(string path) => Act<Collider2D>(path, c =>
    {
        // Only OnMouseDown is sent, and OnMouseExit only when another object is clicked; Unity
        // also sends OnMouseUp, OnMouseEnter and OnMouseOver, and sends OnMouseExit when the
        // pointer leaves.
        Tell(c.gameObject, "OnMouseDown");
        if (clicked != null && clicked != c.gameObject) Tell(clicked, "OnMouseExit");
        clicked = c.gameObject;
    });

    public static bool Press(string path) => Act<Button>(path, b =>
    {
        EventSystem.current.currentSelectedGameObject = b.gameObject;
        b.onClick.Invoke();
    });

    public static bool Slide(string path, float value) => Act<Slider>(path, s => s.value = value);

    static bool Act<T>(string path, Action<T> act) where T : class
    {
        var found = Find<T>(path);
        if (found is null) return false;
        act(found);
        Frame();
        return true;
    }

    public static void Show()
    {
        Console.WriteLine($"timeScale {F(Time.timeScale)}, volume {F(AudioListener.volume)}, targetFrameRate {Application.targetFrameRate}, vSyncCount {QualitySettings.vSyncCount}, sleepTimeout {Screen.sleepTimeout}");
        foreach (var o in Scene().Where(o => o.activeInHierarchy))
        {
            int depth = 0;
            for (var p = o.transform.parentT; p is not null; p = p.parentT) depth++;
            var at = o.transform.position;
            var line = $"{new string(' ', 2 * depth)}{o.name} ({F(at.x)}, {F(at.y)})";
            if (o.GetComponent<TextMeshProUGUI>() is { } text) line += $" text \"{text.text}\"";
            if (o.GetComponent<Slider>() is { } slider) line += $" value {F(slider.value)}";
            if (o.GetComponent<Image>()?.sprite is { } sprite) line += $" sprite {sprite.name}";
            if (o.GetComponent<SpriteRenderer>() is { } renderer) line += $" alpha {F(renderer.color.a)}";
            if (o.GetComponent<RawImage>() is { } raw) line += $" uv ({F(raw.uvRect.position.x)}, {F(raw.uvRect.position.y)})";
            var q = o.transform.rotation.q;
            var angle = F(((2 * MathF.Atan2(q.Z, q.W) * Mathf.Rad2Deg) % 360 + 360) % 360);
            if (angle is not ("0" or "360")) line += $" angle {angle}";
            Console.WriteLine(line);
        }
    }

    static string F(float x) => (Math.Round(x, 2) + 0.0).ToString("0.##", CultureInfo.InvariantCulture);

    // The first active object in scene order whose name and parents' names end with the path, and that has a T.
    internal static T Find<T>(string path) where T : class
    {
        var names = path.Split('/').Reverse().ToArray();
        return Scene().Where(o => o.activeInHierarchy && Matches(o.transform, names))
            .Select(o => o.GetComponent<T>()).FirstOrDefault(c => c is not null);
    }

    static bool Matches(Transform t, string[] names)
    {
        foreach (var name in names)
        {
            if (t is null || t.gameObject.name != name) return false;
            t = t.parentT;
        }
        return true;
    }

    internal static IEnumerable<GameObject> Walk(GameObject g) =>
        new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Walk(c.gameObject)));

    static List<GameObject> Scene() => objects.Where(o => o.transform.parentT is null).ToList().SelectMany(Walk).ToList();

    static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> gs) => gs.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

    internal static void Wake(IEnumerable<GameObject> gs)
    {
        // Wake sends only Awake, not OnEnable, which Unity calls after Awake on an active object.
        if (building) return;
        foreach (var b in Behaviours(gs))
            if (!b.awoken && b.gameObject.activeInHierarchy)
            {
                b.awoken = true;
                b.Send("Awake");
            }
    }

    static void Tell(GameObject g, string message, params object[] args)
    {
        foreach (var b in Behaviours(new[] { g })) b.Send(message, args);
    }

    internal static void StartRoutine(MonoBehaviour owner, IEnumerator it)
    {
        var r = new Routine { owner = owner, it = it };
        if (Advance(r)) routines.Add(r);
    }

    static bool Advance(Routine r)
    {
        if (!r.it.MoveNext()) return false;
        r.wait = r.it.Current is WaitForSeconds w ? w.seconds : 0;
        r.frame = frame;
        return true;
    }

    // Cloning for Instantiate: serialized fields are copied, and those that point inside the clone point at the clone.
    internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
    {
        var map = new Dictionary<Object, Object>();
        var root = Copy(original, null, map);
        root.name += "(Clone)";
        root.transform.position = position;
        root.transform.rotation = rotation;
        foreach (var (o, c) in map)
            if (o is Component && o is not Transform)
                for (var t = o.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                            f.SetValue(c, Remap(f.GetValue(o), map));
        Wake(Walk(root));
        return root;
    }

    static GameObject Copy(GameObject o, Transform parent, Dictionary<Object, Object> map)
    {
        var c = new GameObject(o.name) { activeSelf = o.activeSelf };
        c.transform.parentT = parent;
        parent?.children.Add(c.transform);
        c.transform.local = o.transform.local;
        c.transform.rotation = o.transform.rotation;
        c.transform.localScale = o.transform.localScale;
        map[o] = c;
        foreach (var k in o.components) map[k] = k is Transform ? c.transform : c.Add(k.GetType());
        foreach (var k in o.transform.children) Copy(k.gameObject, c.transform, map);
        return c;
    }

    static object Remap(object value, Dictionary<Object, Object> map)
    {
        if (value is Object o) return map.TryGetValue(o, out var c) ? c : o;
        if (value is not Array a) return value;
        a = (Array)a.Clone();
        for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
        return a;
    }

    // One frame: Awake pending, Start, Update, coroutines, contacts, destroys, scene load.
    static void Frame()
    {
        frame++;
        // deltaTime is a fixed 1/60 s times timeScale, where Unity uses the measured frame time.
        Time.deltaTime = Step * Time.timeScale;
        var scene = Scene();
        Wake(scene);
        var all = Behaviours(scene);
        foreach (var b in all)
            if (!b.started && b.gameObject.activeInHierarchy)
            {
                b.started = true;
                b.Send("Start");
            }
        foreach (var b in all)
            if (b.started && b.gameObject.activeInHierarchy) b.Send("Update");

        foreach (var r in routines.ToList())
        {
            if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
            else if (r.frame != frame && (r.wait -= Time.deltaTime) <= 1e-4f && !Advance(r)) routines.Remove(r);
        }

        Contacts();

        foreach (var g in doomed.ToList())
            foreach (var o in Walk(g).ToList())
            {
                o.destroyed = true;
                objects.Remove(o);
                o.transform.parentT?.children.Remove(o.transform);
            }
        doomed.Clear();

        if (loading != null)
        {
            // Progress climbs by 0.1 a frame to 0.9, then the scene loads in the next frame;
            // Unity's progress follows the real loading.
            if (loading.progress < 0.9f) loading.progress = Math.Min(0.9f, loading.progress + 0.1f);
            else
            {
                var op = loading;
                Load(op.scene);
                op.isDone = true;
            }
        }
        if (nextScene >= 0) Load(nextScene);
    }

    // Boxes that begin to overlap, where one of the two has a Rigidbody2D: a trigger or a collision message to both.
    static void Contacts()
    {
        var boxes = Scene().Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<BoxCollider2D>().ToList();
        var bodies = boxes.Select(b => b.GetComponent<Rigidbody2D>() is not null).ToList();
        var now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < boxes.Count; i++)
            for (int j = i + 1; j < boxes.Count; j++)
            {
                BoxCollider2D a = boxes[i], b = boxes[j];
                Vector2 pa = a.transform.position, pb = b.transform.position;
                if (!bodies[i] && !bodies[j] || Math.Abs(pa.x - pb.x) >= (a.size.x + b.size.x) / 2 || Math.Abs(pa.y - pb.y) >= (a.size.y + b.size.y) / 2) continue;
                now.Add((a, b));
                if (touching.Contains((a, b))) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Tell(a.gameObject, "OnTriggerEnter2D", b);
                    Tell(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Tell(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Tell(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
        touching = now;
    }
}
