// Stands in for the Unity engine's player loop: it holds the world and runs its scripts one
// frame at a time, in the engine's order.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static readonly List<GameObject> objects = new List<GameObject>();
    public static float time { get; private set; }
    // Half the view's width and height, around the origin.
    public static Vector3 view = new Vector3(16f, 9f);
    internal static readonly List<(GameObject obj, float due)> destroys = new List<(GameObject, float)>();
    private static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
    private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

    // Empties the world, for a new level or test.
    public static void Clear() {
        objects.Clear();
        destroys.Clear();
        awoken.Clear();
        started.Clear();
        contacts.Clear();
        Physics2D.ignored.Clear();
        Input.held.Clear();
        Input.last.Clear();
        time = 0f;
    }

    public static void Frame() {
        MonoBehaviour[] live = Behaviours();
        // Objects built with new GameObject and AddComponent are awoken only at the next frame's
        // start, whereas Unity runs Awake as soon as a component is added to an active object.
        foreach (MonoBehaviour b in live) Awake(b);
        foreach (MonoBehaviour b in live.Where(b => started.Add(b))) Call(b, "Start");
        Each("FixedUpdate");
        foreach (GameObject o in Active()) {
            Rigidbody2D rb = o.GetComponent<Rigidbody2D>();
            // Bodies only move by velocity times the step; unlike Unity, solid colliders never
            // block or push each other here.
            if (rb != null) o.transform.position += rb.velocity * Time.fixedDeltaTime;
        }
        Contacts();
        Each("Update");
        foreach (SpriteRenderer r in objects.Select(o => o.GetComponent<SpriteRenderer>()).Where(r => r != null).ToArray()) {
            bool visible = r.isVisible;
            if (r.wasVisible && !visible) r.gameObject.SendMessage("OnBecameInvisible");
            r.wasVisible = visible;
        }
        time += Time.deltaTime;
        foreach (var d in destroys.Where(d => d.due <= time).ToArray()) {
            destroys.Remove(d);
            Remove(d.obj);
        }
        Input.last = new HashSet<KeyCode>(Input.held);
    }

    internal static void Awake(MonoBehaviour b) {
        if (awoken.Add(b)) Call(b, "Awake");
    }

    internal static void Call(MonoBehaviour b, string method, object value = null) {
        MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
    }

    private static GameObject[] Active() => objects.Where(o => o.activeInHierarchy).ToArray();

    private static MonoBehaviour[] Behaviours() => Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

    // Only started behaviours whose object is still active are called.
    private static void Each(string method) {
        foreach (MonoBehaviour b in Behaviours().Where(b => started.Contains(b))) {
            if (b.gameObject.activeInHierarchy) Call(b, method);
        }
    }

    // Circles that overlap touch, unless their layers ignore each other.
    private static void Contacts() {
        Collider2D[] cs = Active().Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToArray();
        var now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < cs.Length; i++) {
            for (int j = i + 1; j < cs.Length; j++) {
                // Any two active colliders can touch here, while Unity reports contacts only when
                // one of them has a Rigidbody2D.
                if (!Physics2D.ignored.Contains((cs[i].gameObject.layer, cs[j].gameObject.layer))
                    && Vector3.Distance(cs[i].transform.position, cs[j].transform.position) < cs[i].radius + cs[j].radius) now.Add((cs[i], cs[j]));
            }
        }
        foreach (var (a, b) in now) Touch(a, b, contacts.Contains((a, b)) ? "Stay" : "Enter");
        foreach (var (a, b) in contacts.Where(p => !now.Contains(p))) Touch(a, b, "Exit");
        contacts = now;
    }

    private static void Touch(Collider2D a, Collider2D b, string phase) {
        bool trigger = a.isTrigger || b.isTrigger;
        string method = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
        a.gameObject.SendMessage(method, trigger ? b : new Collision2D { gameObject = b.gameObject });
        b.gameObject.SendMessage(method, trigger ? a : new Collision2D { gameObject = a.gameObject });
    }

    private static void Remove(GameObject o) {
        objects.Remove(o);
        foreach (Transform child in o.transform.children) Remove(child.gameObject);
    }
}
