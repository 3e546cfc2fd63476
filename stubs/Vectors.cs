// Stand-in for Unity's Vector2, Vector3, Quaternion and Color (UnityEngine): not Unity, only the
// members that the game's scripts, the example and the tests call.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z = 0f)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 left => new Vector3(-1, 0, 0);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

    public static float Distance(Vector3 a, Vector3 b)
    {
        var d = a - b;
        return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }

    // Eases toward target as a critically damped spring that settles in about smoothTime.
    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
    {
        float omega = 2f / smoothTime, decay = (float)Math.Exp(-omega * Time.deltaTime);
        Vector3 offset = current - target, slope = currentVelocity + offset * omega;
        Vector3 next = offset + slope * Time.deltaTime;
        currentVelocity = (slope - next * omega) * decay;
        return target + next * decay;
    }

    public override string ToString() => $"({x:0.00}, {y:0.00})";
}

// Only the turn about the y axis is kept: the scripts turn about no other.
public struct Quaternion
{
    float y;

    public static Quaternion identity => default;

    public static Quaternion Euler(float x, float y, float z) => new Quaternion { y = y };

    public static Vector3 operator *(Quaternion rotation, Vector3 v)
    {
        double r = rotation.y * Math.PI / 180, cos = Math.Round(Math.Cos(r), 6), sin = Math.Round(Math.Sin(r), 6);
        return new Vector3((float)(v.x * cos + v.z * sin), v.y, (float)(v.z * cos - v.x * sin));
    }
}

public struct Color
{
    string name;

    public static Color red => new Color { name = "red" };

    public override string ToString() => name;
}
