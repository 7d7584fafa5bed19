// Stand-in for the Unity engine: only the members the scripts call, with the behaviour they rely on,
// and a small host side (Host) that builds scenes, runs frames and reports input and contacts.
// There is no rendering and no physics; what a player would see or hear is printed as a tagged line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !(a is object && !a.destroyed) && !(b is object && !b.destroyed);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object obj) => obj != null;

    internal virtual void Kill() => destroyed = true;

    public static void Destroy(Object obj)
    {
        if (obj && !Host.destroying.Contains(obj))
        {
            Host.destroying.Add(obj);
        }
    }

    /// <summary>
    /// The object dies at once, with no wait for the end of the frame as Destroy has.
    /// </summary>
    public static void DestroyImmediate(Object obj) => obj.Kill();
    /// <summary>
    /// Only a GameObject is accepted here, because a component throws on the cast; Unity also
    /// accepts a component and keeps its GameObject.
    /// </summary>
    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

    /// <summary>
    /// The rotation argument is ignored, unlike Unity, which applies it to the copy.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = original.Copy();
        copy.transform.position = position;
        return copy;
    }
}

public sealed class GameObject : Object
{
    public string tag = "Untagged";
    internal readonly List<Component> components = new List<Component>();
    internal bool kept;

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Host.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    /// <summary>
    /// Only the flag changes here. Unity also sends OnEnable or OnDisable to the object's scripts.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string value) => tag == value;
    public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
    public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

    /// <summary>
    /// Awake is not called here, as Unity calls it for an active object; it waits for the next Wake
    /// of the host, at the start of the next frame or after a scene load.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    internal GameObject Copy()
    {
        GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
        copy.components.AddRange(components.Skip(1).Select(c => c.Copy(copy)));
        foreach (Transform child in transform.children)
        {
            Transform childCopy = child.gameObject.Copy().transform;
            childCopy.parent = copy.transform;
            childCopy.localPosition = child.localPosition;
        }
        return copy;
    }

    internal override void Kill()
    {
        transform.children.ToList().ForEach(child => child.gameObject.Kill());
        components.ForEach(component => component.Kill());
        base.Kill();
        transform.parent = null;
        Host.objects.Remove(this);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    public Component GetComponent(Type type) => gameObject.GetComponent(type);

    internal Component Copy(GameObject owner)
    {
        Component copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        return copy;
    }
}

// A child's position is its parent's plus its own; there is no rotation or scale.
public class Transform : Component
{
    internal readonly List<Transform> children = new List<Transform>();
    Transform parentTransform;
    public Vector3 localPosition;

    public Vector3 position
    {
        get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
        set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
    }

    public Transform parent
    {
        get { return parentTransform; }
        set
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            position = world;
        }
    }

    public Quaternion rotation => Quaternion.identity;
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    public void Translate(Vector3 translation) => localPosition = localPosition + translation;
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Host.Resume(this, routine);

    // Calls the message by name, private or public, unless the object is destroyed or inactive.
    internal void Send(string message, params object[] args)
    {
        MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method != null && this && gameObject.activeInHierarchy)
        {
            method.Invoke(this, args);
        }
    }
}

public sealed class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public sealed class WaitForEndOfFrame
{
}

public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public override string ToString() => "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")";
}

public struct Quaternion
{
    public static Quaternion identity => new Quaternion();
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
}

public static class Random
{
    static readonly System.Random random = new System.Random();

    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time
{
    public static float deltaTime { get; internal set; }
}

public enum KeyCode
{
    Escape = 27
}

public static class Input
{
    internal static bool fingerDown;
    internal static float fingerX;
    internal static KeyCode? keyUp;

    /// <summary>
    /// Only x follows the finger, and y stays 0, unlike Unity, which reports the pointer's real
    /// screen height.
    /// </summary>
    public static Vector3 mousePosition => new Vector3(fingerX, 0, 0);
    public static bool GetMouseButton(int button) => button == 0 && fingerDown;
    public static bool GetKeyUp(KeyCode key) => keyUp == key;
}

public class Camera : Component
{
    public static Camera main => Host.Objects().Where(o => o.CompareTag("MainCamera")).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);

    // A perspective camera with a field of view of 60 looking along +z: projects a point of a
    // 1080×1920 screen at the depth given as z.
    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        float height = position.z * (float)Math.Tan(Math.PI / 6);
        float width = height * 1080 / 1920;
        return transform.position + new Vector3((position.x / 540 - 1) * width, (position.y / 960 - 1) * height, position.z);
    }
}

public class Rigidbody : Component
{
    public Vector3 velocity;
}

public class Collision
{
    public GameObject gameObject { get; internal set; }
}

public class ParticleSystem : Component
{
    public void Play() => Console.WriteLine("[particles] " + gameObject.name);
}

// Blank placeholders with a name.
public class AudioClip : Object
{
}

public class Material : Object
{
}

public class AudioSource : Component
{
    public void PlayOneShot(AudioClip clip) => Console.WriteLine("[sound] " + clip.name);
}

public class MeshRenderer : Component
{
    public Material material;
}

public class TextMesh : Component
{
    public string text;
}

public static class PlayerPrefs
{
    /// <summary>
    /// Values live only in memory and are lost when the process ends, whereas Unity saves them
    /// between runs.
    /// </summary>
    static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

    public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;
    public static void SetInt(string key, int value) => ints[key] = value;
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
}

public static class Application
{
    public static string identifier { get; set; }

    /// <summary>
    /// Nothing is opened; the address is only printed.
    /// </summary>
    public static void OpenURL(string url) => Console.WriteLine("[url] " + url);
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

public class HideInInspectorAttribute : Attribute
{
}

// The host side of the stand-in, used by the start alone: scenes by name, frames at 60 a second,
// the finger, a key, and contacts between two objects.
public static class Host
{
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Object> destroying = new List<Object>();
    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
    static readonly List<(MonoBehaviour owner, IEnumerator routine, double until)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
    internal static string loading;
    static double time;
    static double fixedTime;

    public static void Scene(string name, Action build) => scenes[name] = build;

    // Every active object of the scene, in the order they came into it.
    public static List<GameObject> Objects() => objects.Where(o => o.activeInHierarchy).ToList();

    static List<MonoBehaviour> Behaviours() => Objects().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

    public static void Finger(bool down, float x)
    {
        Input.fingerDown = down;
        Input.fingerX = x;
    }

    public static void KeyUp(KeyCode key) => Input.keyUp = key;

    // A contact starting or ending: each side's scripts get a Collision naming the other.
    public static void Contact(GameObject a, GameObject b, bool begins)
    {
        string message = begins ? "OnCollisionEnter" : "OnCollisionExit";
        a.components.OfType<MonoBehaviour>().ToList().ForEach(m => m.Send(message, new Collision { gameObject = b }));
        b.components.OfType<MonoBehaviour>().ToList().ForEach(m => m.Send(message, new Collision { gameObject = a }));
    }

    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++)
        {
            Frame();
        }
    }

    public static void Frame()
    {
        Wake();
        time += 1.0 / 60;
        Time.deltaTime = 0.02f;
        for (; fixedTime + 0.02 <= time; fixedTime += 0.02)
        {
            Behaviours().ForEach(b => b.Send("FixedUpdate"));
        }
        Time.deltaTime = 1f / 60;
        Behaviours().ForEach(b => b.Send("Update"));
        Continue(entry => entry.until >= 0 && entry.until <= time);
        Continue(entry => entry.until < 0);
        destroying.ForEach(obj => obj.Kill());
        destroying.Clear();
        Input.keyUp = null;
        if (loading != null)
        {
            objects.Where(o => o.transform.parent == null && !o.kept).ToList().ForEach(root => root.Kill());
            scenes[loading]();
            loading = null;
            Wake();
        }
    }

    // Awake for each object that came into the scene, then Start before its first Update.
    static void Wake()
    {
        List<MonoBehaviour> behaviours;
        while ((behaviours = Behaviours().Where(started.Add).ToList()).Count > 0)
        {
            behaviours.ForEach(b => b.Send("Awake"));
            behaviours.ForEach(b => b.Send("Start"));
        }
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (owner && owner.gameObject.activeInHierarchy && routine.MoveNext())
        {
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            routines.Add((owner, routine, routine.Current is WaitForEndOfFrame ? -1 : time + (wait == null ? 0 : wait.seconds)));
        }
    }

    // Resumes the coroutines whose wait is over: after Update, or at the end of the frame.
    static void Continue(Predicate<(MonoBehaviour owner, IEnumerator routine, double until)> due)
    {
        foreach (var entry in routines.FindAll(due))
        {
            routines.Remove(entry);
            Resume(entry.owner, entry.routine);
        }
    }
}
