// Stands in for the Unity engine: its values, input, clock and attributes, as far as the game's
// scripts use them. A 2D stand-in: rotations keep only the turn about z.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z = 0f) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 zero => new Vector3();
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

    public void Normalize() {
        float m = magnitude;
        this = m > 1e-5f ? this * (1f / m) : zero;
    }

    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:0.0}, {y:0.0})";
}

public struct Quaternion
{
    // The turn about z, in degrees.
    internal float z;

    public static Quaternion identity => new Quaternion();
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { z = z };
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
}

public static class Mathf
{
    public static float MoveTowards(float current, float target, float maxDelta) => Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
}

public static class Random
{
    private static System.Random random = new System.Random();

    // Both ends can come up.
    public static float Range(float min, float max) => min + (max - min) * (random.Next(0x1000001) / (float)0x1000000);

    // max is left out.
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time
{
    public static float fixedDeltaTime => .02f;
    // Every frame is one fixed step long.
    public static float deltaTime => fixedDeltaTime;
}

public enum KeyCode { None, A, D, E, S, W, Space, Mouse0, Mouse1, Mouse2 }

public static class Input
{
    // The host says which keys are held; the frame loop keeps last frame's.
    public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
    internal static HashSet<KeyCode> last = new HashSet<KeyCode>();

    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);
    public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
    public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

    public static float GetAxisRaw(string axis) => axis == "Horizontal" ? Axis(KeyCode.D, KeyCode.A) : Axis(KeyCode.W, KeyCode.S);

    private static float Axis(KeyCode plus, KeyCode minus) => (held.Contains(plus) ? 1f : 0f) - (held.Contains(minus) ? 1f : 0f);
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header) { }
}

public class SerializeField : Attribute { }
