// Stands in for the Unity engine: its objects, components and transforms, as far as the game's
// scripts use them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    // Copies the original's whole object, components and children; references to parts of
    // the original point at their copies. The copy is active and awake at once.
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
        var map = new Dictionary<Object, Object>();
        GameObject copy = Copy(original as GameObject ?? (original as Component).gameObject, null, map);
        foreach (Component c in map.Values.OfType<Component>()) {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
                if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object part)) f.SetValue(c, part);
            }
        }
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.SetActive(true);
        foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy)) {
            Engine.Awake(b);
        }
        return (T)map[original];
    }

    private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map) {
        var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
        copy.SetActive(source.activeSelf);
        copy.transform.SetParent(parent);
        copy.transform.localPosition = source.transform.localPosition;
        copy.transform.rotation = source.transform.rotation;
        map[source] = copy;
        map[source.transform] = copy.transform;
        foreach (Component c in source.components.Where(c => c != source.transform)) {
            Component n = (Component)c.MemberwiseClone();
            n.gameObject = copy;
            copy.components.Add(n);
            map[c] = n;
        }
        foreach (Transform child in source.transform.children) Copy(child.gameObject, copy.transform, map);
        return copy;
    }

    // Takes the object and its children out of the world at the end of the frame, or t
    // seconds later.
    public static void Destroy(Object obj, float t = 0f) {
        Engine.destroys.Add(((GameObject)obj, Engine.time + t));
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public readonly Transform transform;
    internal readonly List<Component> components = new List<Component>();
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    // A new object joins the world.
    public GameObject(string name) {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new() {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    // Calls the method, private ones too, on each of the object's MonoBehaviours that has it.
    public void SendMessage(string method, object value = null) {
        foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(b, method, value);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component { }

public class MonoBehaviour : Behaviour { }

public class Transform : Component
{
    public Transform parent { get; private set; }
    internal readonly List<Transform> children = new List<Transform>();
    public Vector3 localPosition;
    // Not passed down to children.
    public Quaternion rotation;

    public Vector3 position {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public Vector3 right => new Vector3(MathF.Cos(rotation.z * MathF.PI / 180f), MathF.Sin(rotation.z * MathF.PI / 180f));

    // Keeps the local position.
    public void SetParent(Transform newParent) {
        parent?.children.Remove(this);
        parent = newParent;
        parent?.children.Add(this);
    }
}
