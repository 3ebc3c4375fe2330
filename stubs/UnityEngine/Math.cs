// A plain stand-in for Unity's engine (not Unity): vectors, rotations, colours and gradients.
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

    public float magnitude => MathF.Sqrt(this.x * this.x + this.y * this.y);
    /// <summary>
    /// Unlike Unity, which gives zero for any length under 1e-5, this stub scales every nonzero
    /// vector to length 1.
    /// </summary>
    public Vector2 normalized => this.magnitude > 0 ? this * (1 / this.magnitude) : this;

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
}

public struct Quaternion
{
    public float x, y, z, w;

    internal Quaternion(float x, float y, float z, float w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    /// <summary>Degrees about z, then x, then y.</summary>
    public static Quaternion Euler(Vector3 euler)
    {
        Quaternion Turn(float degrees, float ax, float ay, float az)
        {
            float half = degrees * MathF.PI / 360;
            return new Quaternion(ax * MathF.Sin(half), ay * MathF.Sin(half), az * MathF.Sin(half), MathF.Cos(half));
        }
        return Turn(euler.y, 0, 1, 0) * Turn(euler.x, 1, 0, 0) * Turn(euler.z, 0, 0, 1);
    }

    internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var turned = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
        return new Vector3(turned.x, turned.y, turned.z);
    }

    /// <summary>The same rotation, up to rounding.</summary>
    public static bool operator ==(Quaternion a, Quaternion b) => MathF.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.999999f;
    public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
}

public struct Color
{
    public float r, g, b, a;

    /// <summary>
    /// This stub has only the four-value constructor; Unity also has a three-value one with alpha
    /// 1.
    /// </summary>
    public Color(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }
}

public struct GradientColorKey
{
    public Color color;
    public float time;
}

public struct GradientAlphaKey
{
    public float alpha;
    public float time;
}

public class Gradient
{
    /// <summary>
    /// Unlike Unity, whose new Gradient starts with white keys, these keys stay null until SetKeys,
    /// so Evaluate throws before then.
    /// </summary>
    GradientColorKey[] colorKeys;
    GradientAlphaKey[] alphaKeys;

    public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
    {
        this.colorKeys = colorKeys;
        this.alphaKeys = alphaKeys;
    }

    /// <summary>Blends between the keys on each side of time; past the ends, the end key.</summary>
    public Color Evaluate(float time)
    {
        float[] colorTimes = Array.ConvertAll(this.colorKeys, k => k.time);
        return new Color(
            Blend(time, colorTimes, i => this.colorKeys[i].color.r),
            Blend(time, colorTimes, i => this.colorKeys[i].color.g),
            Blend(time, colorTimes, i => this.colorKeys[i].color.b),
            Blend(time, Array.ConvertAll(this.alphaKeys, k => k.time), i => this.alphaKeys[i].alpha));
    }

    static float Blend(float time, float[] times, Func<int, float> value)
    {
        int i = 0;
        while (i < times.Length - 1 && times[i + 1] < time)
        {
            i++;
        }
        if (i == times.Length - 1 || time <= times[i])
        {
            return value(i);
        }
        return value(i) + (value(i + 1) - value(i)) * (time - times[i]) / (times[i + 1] - times[i]);
    }
}
