// Stands in for the Unity engine: the physics, animation, sprite and sound components that the
// game's scripts use, as plain data for the frame loop.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Rigidbody2D : Component
{
    public Vector3 velocity;
}

// Nothing is drawn here, so the animation's parameters go nowhere.
public class Animator : Behaviour
{
    public void SetBool(string name, bool value) { }
}

public class Sprite : Object { }

public class SpriteRenderer : Component
{
    public Color color = new Color(1f, 1f, 1f, 1f);
    internal bool wasVisible;

    public bool isVisible => gameObject.activeInHierarchy && Math.Abs(transform.position.x) <= Engine.view.x && Math.Abs(transform.position.y) <= Engine.view.y;
}

public class AudioSource : Behaviour
{
    // The speaker's stand-in: a played sound is written out by its object's name.
    public void Play() {
        Console.WriteLine("sound: " + gameObject.name);
    }

    public void Stop() { }
}

// Every collider is a circle.
public class Collider2D : Behaviour
{
    public float radius = .5f;
    public bool isTrigger;
}

public class Collision2D
{
    public GameObject gameObject;
}

public static class Physics2D
{
    internal static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

    public static void IgnoreLayerCollision(int layer1, int layer2) {
        ignored.Add((layer1, layer2));
        ignored.Add((layer2, layer1));
    }
}
