// Stand-in for Unity's engine core: objects, GameObjects, components, scripts, coroutines and attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    static int _count;
    internal readonly int id = _count++;
    internal bool destroyed;
    public virtual string name { get; set; }

    // A destroyed object compares equal to null, as in Unity.
    public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// Destroys at once and sends no OnDestroy, unlike Unity, which delays destruction until after
    /// the current Update loop.
    /// </summary>
    public static void Destroy(Object o)
    {
        if (o is GameObject g)
        {
            Engine.Print("[destroy] " + g.name);
            foreach (var c in g.components.ToArray()) Destroy(c);
            foreach (var t in g.transform.children.ToArray()) Destroy(t.gameObject);
            g.transform.parent = null;
            Engine.objects.Remove(g);
        }
        else if (o is Component c)
        {
            if (c is MonoBehaviour m && m.awake && m.enabled && m.gameObject.activeInHierarchy) Engine.Send(m, "OnDisable");
            c.gameObject.components.Remove(c);
        }
        o.destroyed = true;
    }

    public static T FindAnyObjectByType<T>() where T : Object => Engine.Active<T>().FirstOrDefault();
}

public class ScriptableObject : Object { }

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    public readonly Transform transform;
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        Engine.objects.Add(this);
    }

    /// <summary>
    /// Awake waits for the next Engine.Step here, unlike Unity, which calls it during AddComponent
    /// on an active object.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public bool CompareTag(string tag) => this.tag == tag;

    /// <summary>
    /// Sends no OnEnable or OnDisable to scripts, unlike Unity.
    /// </summary>
    public void SetActive(bool value)
    {
        if (activeSelf == value) return;
        activeSelf = value;
        Engine.Print((value ? "[show] " : "[hide] ") + name);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
}

// World positions only: a child does not follow its parent.
public class Transform : Component
{
    internal readonly List<Transform> children = new();
    Transform _parent;
    public Vector3 position;

    public Transform parent
    {
        get => _parent;
        set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
    }

    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
}

public class Behaviour : Component
{
    /// <summary>
    /// A plain field here, so changing it sends no OnEnable or OnDisable, unlike Unity.
    /// </summary>
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool awake, started;

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var c = new Coroutine { owner = this, routine = routine };
        Engine.routines.Add(c);
        c.Next();
        return c;
    }

    public void StopCoroutine(Coroutine routine) => Engine.routines.Remove(routine);
    public void StopAllCoroutines() => Engine.routines.RemoveAll(c => c.owner == this);
}

public class Coroutine
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal float until;

    internal void Next()
    {
        if (!routine.MoveNext()) Engine.routines.Remove(this);
        else until = Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0);
    }
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class SerializeField : Attribute { }
public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; }

public class DefaultExecutionOrder : Attribute
{
    public readonly int order;
    public DefaultExecutionOrder(int order) => this.order = order;
}
