// Stand-in for the Unity engine: Vector3, Quaternion and Mathf, with the engine's conventions.
using System;
using N = System.Numerics;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 down => new Vector3(0, -1, 0);
    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);

    public float magnitude => MathF.Sqrt(Dot(this, this));
    public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

    public static Vector3 ProjectOnPlane(Vector3 vector, Vector3 planeNormal)
    {
        float sqrMag = Dot(planeNormal, planeNormal);
        return sqrMag < 1e-12f ? vector : vector - planeNormal * (Dot(vector, planeNormal) / sqrMag);
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

    public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    N.Quaternion Numerics => new N.Quaternion(x, y, z, w);
    static Quaternion Of(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    /// <summary>Turns about z, then x, then y, in degrees.</summary>
    public static Quaternion Euler(float x, float y, float z) =>
        Of(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));

    public static Quaternion AngleAxis(float angle, Vector3 axis) =>
        Of(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle * Mathf.Deg2Rad));

    public static Quaternion Inverse(Quaternion q) => Of(N.Quaternion.Inverse(q.Numerics));
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => Of(N.Quaternion.Lerp(a.Numerics, b.Numerics, Mathf.Clamp(t, 0, 1)));
    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => Of(N.Quaternion.Slerp(a.Numerics, b.Numerics, Mathf.Clamp(t, 0, 1)));

    public static Quaternion operator *(Quaternion a, Quaternion b) => Of(a.Numerics * b.Numerics);
    public static Vector3 operator *(Quaternion q, Vector3 v) => N.Vector3.Transform(v, q.Numerics);

    /// <summary>The angles that Euler takes, each in [0, 360).</summary>
    public Vector3 eulerAngles
    {
        get
        {
            float sinX = Math.Clamp(2 * (w * x - y * z), -1f, 1f), ey, ez = 0;
            if (MathF.Abs(sinX) < 0.99999f)
            {
                ey = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                ez = MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
            }
            else
            {
                ey = MathF.Atan2(2 * (w * y - x * z), 1 - 2 * (y * y + z * z));
            }
            return new Vector3(Degrees(MathF.Asin(sinX)), Degrees(ey), Degrees(ez));
        }
    }

    static float Degrees(float radians)
    {
        float d = radians * Mathf.Rad2Deg % 360;
        return d < 0 ? d + 360 : d;
    }
}

public static class Mathf
{
    public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;

    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
}
