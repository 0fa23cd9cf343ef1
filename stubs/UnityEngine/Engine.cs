// Stand-in for the Unity engine: the frame loop, time, input, the cursor and the console.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>The engine's part: the scene's objects and the frame that runs them.</summary>
public static class Engine
{
    public static readonly List<GameObject> objects = new List<GameObject>();
    static readonly HashSet<Component> started = new HashSet<Component>();

    /// <summary>Empties the scene and starts time, input and the cursor afresh.</summary>
    public static void Clear()
    {
        objects.Clear();
        started.Clear();
        Time.time = 0;
        Input.held.Clear();
        Input.previous.Clear();
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    /// <summary>One frame of Time.deltaTime with these keys held and this mouse delta.</summary>
    public static void Frame(IEnumerable<KeyCode> held, float mouseX, float mouseY)
    {
        Input.held = new HashSet<KeyCode>(held);
        Input.mouseX = mouseX;
        Input.mouseY = mouseY;

        foreach (var component in Live().ToList())
            if (started.Add(component))
                Call(component, "Start");
        Each("FixedUpdate");
        foreach (var body in Live().OfType<Rigidbody>().ToList())
            body.Step(Time.deltaTime);
        Each("Update");

        Input.previous = Input.held;
        Time.time += Time.deltaTime;
    }

    internal static IEnumerable<Component> Live() => objects.SelectMany(o => o.components);

    static void Each(string method)
    {
        foreach (var component in Live().ToList())
            Call(component, method);
    }

    static void Call(Component component, string method)
    {
        if (objects.Contains(component.gameObject))
            component.Call(method);
    }
}

public static class Time
{
    public static float time { get; internal set; }
    public static float deltaTime => 0.02f;
}

public enum KeyCode { Mouse0, Mouse1, E, R, Z, W, A, S, D, Space, LeftShift, C }

public static class Input
{
    internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>();
    internal static float mouseX, mouseY;

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !previous.Contains(key);
    public static bool GetKeyUp(KeyCode key) => previous.Contains(key) && !held.Contains(key);

    public static float GetAxisRaw(string axisName) => axisName switch
    {
        "Horizontal" => Axis(KeyCode.D, KeyCode.A),
        "Vertical" => Axis(KeyCode.W, KeyCode.S),
        "Mouse X" => mouseX,
        _ => mouseY,
    };

    static float Axis(KeyCode positive, KeyCode negative) => (GetKey(positive) ? 1 : 0) - (GetKey(negative) ? 1 : 0);
}

public enum CursorLockMode { None, Locked, Confined }

public static class Cursor
{
    public static CursorLockMode lockState;
    public static bool visible = true;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);

    /// <summary>Draws only in the editor's scene view, so nothing here.</summary>
    public static void DrawRay(Vector3 start, Vector3 dir) { }
}
