// Stand-in for the Unity engine: objects, components, transforms and the attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// Destroy here removes the whole GameObject at once; Unity waits until the frame ends and, given a
/// component, removes only that component.
/// </summary>
public class Object
{
    public string name { get; set; }

    /// <summary>Takes the GameObject out of the scene: its components stop and its colliders are not hit.</summary>
    public static void Destroy(Object obj) => Engine.objects.Remove(obj as GameObject ?? (obj as Component)?.gameObject);
}

public class ScriptableObject : Object { }

public class GameObject : Object
{
    public int layer;
    public readonly Transform transform;
    internal readonly List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    /// <summary>
    /// Unity runs Awake on AddComponent; this stub runs nothing until the next frame's Start.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : class => components.Find(c => c is T) as T;

    /// <summary>Calls the method by name, private ones too, on each component that has it.</summary>
    public void SendMessage(string methodName)
    {
        foreach (var component in components.ToArray())
            component.Call(methodName);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

    internal void Call(string method) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
}

public class Behaviour : Component { }

public class MonoBehaviour : Behaviour { }

public class MeshRenderer : Component
{
    public bool enabled = true;
}

public class Transform : Component
{
    /// <summary>
    /// Setting this keeps localPosition, unlike Unity, which keeps the world position.
    /// </summary>
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 eulerAngles => rotation.eulerAngles;
    public Vector3 forward => rotation * Vector3.forward;
    public Vector3 right => rotation * Vector3.right;
    public Vector3 up => rotation * Vector3.up;
}

[AttributeUsage(AttributeTargets.Field)]
public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header) { }
}

[AttributeUsage(AttributeTargets.Field)]
public class SerializeField : Attribute { }

[AttributeUsage(AttributeTargets.Class)]
public class CreateAssetMenuAttribute : Attribute
{
    public string fileName { get; set; }
    public string menuName { get; set; }
}
