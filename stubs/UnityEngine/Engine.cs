// Stand-in for Unity's player loop: the frame loop with execution order, messages, game time, and a line
// printed where Unity would show or play something. Engine is the stand-in's own entry.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.InputSystem;

namespace UnityEngine;

public static class Time
{
    public static float time, timeScale = 1;
}

public static class Engine
{
    public const float FrameTime = 0.02f;
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<Coroutine> routines = new();
    public static readonly List<string> Printed = new();
    static bool _running;

    // Starts afresh: nothing of the old level is left.
    public static void Reset()
    {
        _running = false;
        foreach (var g in objects.ToArray()) Object.Destroy(g);
        routines.Clear();
        InputAction.enabled.Clear();
        Physics2D.contacts.Clear();
        Printed.Clear();
        Time.time = 0;
        Time.timeScale = 1;
    }

    internal static void Print(string line)
    {
        if (!_running) return;
        Printed.Add(line);
        Console.WriteLine(line);
    }

    internal static void Send(Component c, string message, params object[] args) =>
        c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);

    static bool Alive(MonoBehaviour m) => m != null && m.enabled && m.gameObject.activeInHierarchy;

    // The components of type T on active objects, in creation order.
    internal static T[] Active<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

    static MonoBehaviour[] Scripts() => Active<MonoBehaviour>()
        .OrderBy(m => m.GetType().GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0).ThenBy(m => m.id).ToArray();

    static void Each(string message)
    {
        foreach (var m in Scripts()) if (Alive(m)) Send(m, message);
    }

    // One frame: Awake and OnEnable, Start, then (when time runs) FixedUpdate and physics, Update, coroutines.
    public static void Step()
    {
        _running = true;
        foreach (var m in Scripts())
            if (!m.awake && Alive(m))
            {
                m.awake = true;
                Send(m, "Awake");
                if (Alive(m)) Send(m, "OnEnable");
            }
        foreach (var m in Scripts()) if (!m.started && Alive(m)) { m.started = true; Send(m, "Start"); }
        float dt = FrameTime * Time.timeScale;
        Time.time += dt;
        if (dt > 0)
        {
            Each("FixedUpdate");
            Physics2D.Step(dt);
        }
        Each("Update");
        foreach (var c in routines.ToArray())
            if (c.owner == null) routines.Remove(c);
            else if (routines.Contains(c) && Time.time >= c.until - 0.001f) c.Next();
    }
}
