// Stand-in for the Unity engine: the members the scripts call, and Engine.PlayFrames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    private bool destroyed;

    public virtual string name { get; set; }

    internal virtual bool Exists => !destroyed;

    // False for null and for a destroyed object.
    public static implicit operator bool(Object obj) => obj != null && obj.Exists;

    /// <summary>
    /// Takes effect at once here, while Unity delays the actual destruction until after the current
    /// update loop.
    /// </summary>
    public static void Destroy(Object obj) => obj.destroyed = true;

    // No scene is ever unloaded here.
    public static void DontDestroyOnLoad(Object target)
    {
    }
}

public sealed class GameObject : Object
{
    private readonly List<GameObject> children = new List<GameObject>();
    private readonly List<Component> components = new List<Component>();

    public GameObject(string name, GameObject parent = null)
    {
        this.name = name;
        parent?.children.Add(this);
    }

    public bool activeSelf { get; private set; } = true;

    /// <summary>
    /// Only flips the flag here; Unity also stops the object's coroutines and behaviours, while
    /// this Engine keeps stepping them.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        // Awake runs at once even on an inactive object, where Unity waits until the object is
        // first activated.
        if (component is MonoBehaviour behaviour) Engine.Add(behaviour);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Includes inactive children here, unlike Unity's GetComponentsInChildren&lt;T&gt;(), which by
    /// default skips inactive GameObjects.
    /// </summary>
    public T[] GetComponentsInChildren<T>() =>
        components.OfType<T>().Concat(children.SelectMany(child => child.GetComponentsInChildren<T>())).ToArray();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public override string name => gameObject.name;

    internal override bool Exists => base.Exists && gameObject.Exists;
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
}

public static class Engine
{
    private static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
    private static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();

    // Awake at once, Start before the next frame.
    internal static void Add(MonoBehaviour behaviour)
    {
        Call(behaviour, "Awake");
        unstarted.Add(behaviour);
    }

    // Runs to the first yield at once; a routine with no owner runs until it ends.
    internal static void Run(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext()) coroutines.Add((owner, routine));
    }

    // A frame: Start where due, then a step of each coroutine that is older than the frame and
    // whose owner lives.
    public static void PlayFrames(int count, float deltaTime)
    {
        Time.deltaTime = deltaTime;
        for (int frame = 0; frame < count; frame++)
        {
            var running = coroutines.ToArray();
            var starting = unstarted.ToArray();
            unstarted.Clear();
            foreach (MonoBehaviour behaviour in starting)
            {
                if (behaviour) Call(behaviour, "Start");
            }
            foreach (var coroutine in running)
            {
                if ((coroutine.owner != null && !coroutine.owner) || !coroutine.routine.MoveNext())
                    coroutines.Remove(coroutine);
            }
        }
    }

    private static void Call(MonoBehaviour behaviour, string message) =>
        behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
}

public static class Time
{
    public static float deltaTime { get; internal set; }
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

    public static Color Lerp(Color a, Color b, float t)
    {
        t = Math.Clamp(t, 0f, 1f);
        return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);

    public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
}

public enum RuntimePlatform
{
    LinuxPlayer,
    IPhonePlayer
}

public static class Application
{
    // Set by the host.
    public static RuntimePlatform platform { get; set; }

    public static void OpenURL(string url) => Console.WriteLine("Opened URL: " + url);
}
