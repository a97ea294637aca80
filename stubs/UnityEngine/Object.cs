// Stand-in for the Unity engine, not the engine: objects, components, the hierarchy and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    string _name;
    public virtual string name { get => _name; set => _name = value; }
    internal bool destroyed;
    internal virtual bool dead => destroyed;

    public static bool operator ==(Object a, Object b)
    {
        bool aNull = a is null || a.dead, bNull = b is null || b.dead;
        return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static T Instantiate<T>(T original) where T : Object =>
        Instantiate(original, (original as GameObject).transform.position, (original as GameObject).transform.rotation);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
        (T)(Object)Engine.Clone(original as GameObject, position, rotation);

    public static void Destroy(Object obj)
    {
        // Only GameObjects are destroyed; a component passed here is ignored, where Unity removes
        // it.
        if (obj is GameObject g) Engine.doomed.Add(g);
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    public Transform transform { get; }
    public bool activeSelf { get; internal set; } = true;
    public bool activeInHierarchy => activeSelf && !destroyed && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy);

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        components.Add(transform);
        Engine.objects.Add(this);
    }

    public void SetActive(bool value)
    {
        activeSelf = value;
        if (value) Engine.Wake(Engine.Walk(this));
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T GetComponentInChildren<T>() => Engine.Walk(this).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component
    {
        var c = (T)Add(typeof(T));
        Engine.Wake(new[] { this });
        return c;
    }
    internal Component Add(Type type)
    {
        var c = (Component)Activator.CreateInstance(type);
        c.gameObject = this;
        components.Add(c);
        return c;
    }

    public static GameObject Find(string path) => Engine.Find<Transform>(path)?.gameObject;
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    internal override bool dead => gameObject.destroyed;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    internal Vector3 local;
    internal Transform parentT;
    internal readonly List<Transform> children = new();
    internal Transform() { }

    public Vector3 position
    {
        // Parent rotation and scale are ignored: the world position is the parent's position plus
        // the local offset, unlike Unity.
        get => parentT is null ? local : parentT.position + local;
        set => local = parentT is null ? value : value - parentT.position;
    }
    public Quaternion rotation { get; set; } = Quaternion.identity;
    public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
    /// <summary>
    /// Only a setter here; Unity's up can also be read.
    /// </summary>
    public Vector3 up { set => rotation = Quaternion.Euler(0, 0, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg - 90); }
    public Transform parent { get => parentT; set => SetParent(value); }
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];

    public void SetParent(Transform parent)
    {
        var world = position;
        parentT?.children.Remove(this);
        parentT = parent;
        parent?.children.Add(this);
        position = world;
    }
}

public class MonoBehaviour : Component
{
    internal bool awoken, started;
    static readonly Dictionary<(Type, string), MethodInfo> methods = new();

    // Calls a message such as Start or OnMouseDown if the script has it; an exception is logged, as Unity's console does.
    internal void Send(string message, params object[] args)
    {
        var key = (GetType(), message);
        if (!methods.TryGetValue(key, out var method))
            methods[key] = method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        try { method?.Invoke(this, args); }
        catch (TargetInvocationException e) { Console.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message}"); }
    }

    public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
    public void Invoke(string methodName, float time) => StartCoroutine(After(methodName, time));
    IEnumerator After(string methodName, float time)
    {
        yield return new WaitForSeconds(time);
        Send(methodName);
    }
}
