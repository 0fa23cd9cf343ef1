// Stand-in for the Unity engine: box colliders, rigidbodies and the queries the scripts make.
using System;
using System.Linq;

namespace UnityEngine;

public struct LayerMask
{
    public int value;

    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public struct RaycastHit
{
    public Transform transform;
    public Rigidbody rigidbody;
    public Vector3 normal, point;
    public float distance;
}

public class Collider : Component { }

/// <summary>A box centred on its transform, turned with the transform's rotation.</summary>
public class BoxCollider : Collider
{
    public Vector3 size = new Vector3(1, 1, 1);

    /// <summary>Where the ray enters the box, and the face's normal; none when it starts inside or misses.</summary>
    internal bool Enter(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
    {
        Quaternion toLocal = Quaternion.Inverse(transform.rotation);
        Vector3 o = toLocal * (origin - transform.position), d = toLocal * direction;
        float[] from = { o.x, o.y, o.z }, along = { d.x, d.y, d.z }, half = { size.x / 2, size.y / 2, size.z / 2 };
        float exit = float.PositiveInfinity;
        int face = -1;
        distance = 0;
        for (int i = 0; i < 3; i++)
        {
            float t1 = (-half[i] - from[i]) / along[i], t2 = (half[i] - from[i]) / along[i];
            if (Math.Min(t1, t2) > distance) { distance = Math.Min(t1, t2); face = i; }
            exit = Math.Min(exit, Math.Max(t1, t2));
        }
        float[] n = new float[3];
        if (face >= 0) n[face] = along[face] > 0 ? -1 : 1;
        normal = transform.rotation * new Vector3(n[0], n[1], n[2]);
        return face >= 0 && distance <= exit;
    }

    internal float Distance(Vector3 point)
    {
        Vector3 p = Quaternion.Inverse(transform.rotation) * (point - transform.position);
        return (p - new Vector3(Math.Clamp(p.x, -size.x / 2, size.x / 2), Math.Clamp(p.y, -size.y / 2, size.y / 2), Math.Clamp(p.z, -size.z / 2, size.z / 2))).magnitude;
    }
}

public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

public class Rigidbody : Component
{
    public static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

    public Vector3 velocity;
    public float drag;
    public float mass = 1;
    Vector3 acceleration;

    public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
    {
        if (mode == ForceMode.Force) acceleration += force / mass;
        else if (mode == ForceMode.Acceleration) acceleration += force;
        else if (mode == ForceMode.Impulse) velocity += force / mass;
        else velocity += force;
    }

    /// <summary>One physics step: forces, gravity and drag, then the move, then resting on what lies beneath.</summary>
    internal void Step(float dt)
    {
        velocity = (velocity + (acceleration + gravity) * dt) * Math.Max(0, 1 - drag * dt);
        acceleration = Vector3.zero;
        transform.position += velocity * dt;

        var box = GetComponent<BoxCollider>();
        if (box != null && Physics.Raycast(transform.position, Vector3.down, out RaycastHit ground, box.size.y / 2))
        {
            transform.position = ground.point + Vector3.up * (box.size.y / 2);
            velocity.y = Math.Max(0, velocity.y);
        }
    }
}

public static class Physics
{
    /// <summary>The nearest collider along the ray within maxDistance, not one that the ray starts inside.</summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = default;
        direction = direction.normalized;
        bool hit = false;
        foreach (var box in Engine.Live().OfType<BoxCollider>())
        {
            if (box.Enter(origin, direction, out float distance, out Vector3 normal) && distance <= maxDistance && (!hit || distance < hitInfo.distance))
            {
                hit = true;
                hitInfo = new RaycastHit
                {
                    transform = box.transform, rigidbody = box.GetComponent<Rigidbody>(),
                    normal = normal, point = origin + direction * distance, distance = distance,
                };
            }
        }
        return hit;
    }

    /// <summary>Whether a collider on a layer in the mask lies within the radius.</summary>
    public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
        Engine.Live().OfType<BoxCollider>().Any(box => (layerMask & 1 << box.gameObject.layer) != 0 && box.Distance(position) <= radius);
}
