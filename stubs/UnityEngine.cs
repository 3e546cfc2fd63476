// Stand-in for the Unity engine (UnityEngine): not Unity. It holds only the members that the game's
// scripts, the example and the tests call, and runs the game one frame at a time when the host calls
// Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public string name { get; set; }

    /// <summary>
    /// Only the object's own components are copied, each shallowly, while Unity's Instantiate
    /// clones the whole hierarchy, children included.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.transform.localScale = original.transform.localScale;
        foreach (var component in original.components.Skip(1))
        {
            copy.Add((Component)component.MemberwiseClone());
        }
        return copy;
    }

    public static void Destroy(GameObject obj, float t = 0f)
    {
        if (t > 0f)
        {
            Engine.Later(null, t, () => Destroy(obj));
        }
        else
        {
            Engine.doomed.Add(obj);
        }
    }

    public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

    public static T FindObjectOfType<T>() => Engine.Live<T>().FirstOrDefault();

    public static Object[] FindObjectsOfType(Type type) => Engine.Live<Object>().Where(type.IsInstanceOfType).ToArray();
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool inScene = true, destroyed, kept;
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        Add(new Transform());
        Engine.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];
    internal bool Live => inScene && Line().All(o => o.activeSelf && !o.destroyed);

    // The object and its parents, up to the root.
    internal IEnumerable<GameObject> Line()
    {
        for (var t = transform; t != null; t = t.parent)
        {
            yield return t.gameObject;
        }
    }

    internal void Add(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        Engine.fresh.Add(component);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T();
        Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value) => activeSelf = value;

    /// <summary>
    /// A name that no script has is silently ignored here, while Unity by default logs an error
    /// when no receiver is found.
    /// </summary>
    public void SendMessage(string methodName, params object[] args)
    {
        foreach (var script in components.OfType<MonoBehaviour>().ToList())
        {
            script.Message(methodName, args);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public enum Space
{
    World,
    Self
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 localScale = new Vector3(1, 1, 1);

    // A child follows its parent and is mirrored and stretched by the parent's scale.
    public Vector3 position
    {
        // The parent's rotation is not applied here, unlike Unity.
        get => parent == null ? localPosition : parent.position + Vector3.Scale(localPosition, parent.localScale);
        set => localPosition = parent == null ? value : Vector3.Scale(value - parent.position, new Vector3(1 / parent.localScale.x, 1 / parent.localScale.y, 1 / parent.localScale.z));
    }

    public void Translate(Vector3 translation, Space relativeTo = Space.Self) => position += relativeTo == Space.World ? translation : rotation * translation;
}

public class MonoBehaviour : Component
{
    internal void Message(string methodName, object[] args)
    {
        GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    /// <summary>
    /// Only WaitForSeconds yields are handled here; yielding null, which in Unity waits a frame,
    /// would throw.
    /// </summary>
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            Engine.Later(this, ((WaitForSeconds)routine.Current).seconds, () => StartCoroutine(routine));
        }
    }

    public void Invoke(string methodName, float time) => Engine.Later(this, time, () => Message(methodName, null));
}

public class WaitForSeconds
{
    public readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

// Not part of Unity: the loop that the host drives, one frame of Time.deltaTime a call.
public static class Engine
{
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<Component> fresh = new();
    internal static readonly HashSet<GameObject> doomed = new();
    static readonly List<(float at, Component owner, Action act)> later = new();
    internal static int frame;

    // A prefab: an object kept out of the scene, that gets no messages and is not found.
    public static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name) { inScene = false };
        objects.Remove(prefab);
        return prefab;
    }

    internal static IEnumerable<T> Live<T>() => objects.Where(o => o.Live).SelectMany(o => o.components.Prepend<Object>(o)).OfType<T>().ToList();

    internal static void Later(Component owner, float delay, Action act) => later.Add((Time.time + delay, owner, act));

    static void Send(string methodName, IEnumerable<MonoBehaviour> scripts)
    {
        foreach (var script in scripts.ToList())
        {
            if (script.gameObject.Live)
            {
                script.Message(methodName, null);
            }
        }
    }

    // The live scripts that have had their Start.
    static IEnumerable<MonoBehaviour> Started() => Live<MonoBehaviour>().Where(s => !fresh.Contains(s));

    public static void Frame()
    {
        var born = fresh.OfType<MonoBehaviour>().ToList();
        fresh.Clear();
        // Awake runs on the frame after a component is added, while Unity calls it at once when
        // the component or object is created.
        Send("Awake", born);
        Send("Start", born);
        Send("FixedUpdate", Started());
        Physics2D.Step();
        Send("Update", Started());
        for (int i = 0; i < later.Count; i++)
        {
            var (at, owner, act) = later[i];
            if (at <= Time.time + 0.001f)
            {
                later.RemoveAt(i--);
                if (owner == null || owner.gameObject.Live)
                {
                    act();
                }
            }
        }
        foreach (var o in objects.Where(o => o.Line().Any(doomed.Contains) || SceneManager.Loading && !o.Line().Any(k => k.kept)).ToList())
        {
            o.destroyed = true;
            objects.Remove(o);
        }
        doomed.Clear();
        SceneManager.Load();
        Input.pressed.Clear();
        frame++;
    }
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.02 s a frame, while in Unity it varies with each frame.
    /// </summary>
    public static float deltaTime => 0.02f;
    public static float time => Engine.frame * deltaTime;
}

public enum KeyCode
{
    Space
}

public static class Input
{
    // Set by the host: the axes held and the keys pressed this frame.
    public static readonly Dictionary<string, float> axes = new();
    public static readonly HashSet<KeyCode> pressed = new();

    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);

    public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
}

public static class Random
{
    static System.Random source = new System.Random();

    /// <summary>
    /// Always below 1 here, since NextDouble never returns 1, while Unity's Random.value can return
    /// 1.0.
    /// </summary>
    public static float value => (float)source.NextDouble();

    public static void InitState(int seed) => source = new System.Random(seed);

    public static int Range(int minInclusive, int maxExclusive) => source.Next(minInclusive, maxExclusive);
}

public static class Application
{
    public static bool quit { get; private set; }

    public static void Quit()
    {
        quit = true;
        Console.WriteLine("Application quit");
    }
}

public static class Gizmos
{
    public static Color color;

    public static void DrawWireSphere(Vector3 center, float radius) => Console.WriteLine($"Gizmo: {color} wire sphere at {center} radius {radius}");
}

public class Animator : Component
{
    // Set by the host: the method that a state's clip calls as its event, a second after it plays.
    public readonly Dictionary<int, string> events = new();
    public readonly Dictionary<string, bool> bools = new();
    public readonly HashSet<string> triggers = new();
    public int state;

    /// <summary>
    /// Uses string.GetHashCode, which on .NET Core differs between runs; Unity's hash stays the
    /// same.
    /// </summary>
    public static int StringToHash(string name) => name.GetHashCode();

    public void SetBool(string name, bool value) => bools[name] = value;

    public void SetTrigger(string name)
    {
        triggers.Add(name);
        Console.WriteLine($"{gameObject.name}: trigger {name}");
    }

    public void Play(int stateNameHash, int layer, float normalizedTime)
    {
        state = stateNameHash;
        if (events.TryGetValue(stateNameHash, out var methodName))
        {
            Engine.Later(this, 1f, () => gameObject.SendMessage(methodName));
        }
    }
}

// A sprite is only its name.
public class Sprite : Object
{
}

public class SerializeField : Attribute
{
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

public class RangeAttribute : Attribute
{
    public RangeAttribute(float min, float max)
    {
    }
}
