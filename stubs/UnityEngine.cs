// Stand-in for the Unity engine (UnityEngine): the members the game's scripts call, and the player
// loop that Unity runs (Engine, stepped by the host). No rendering, physics or sound device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine;

/// <summary>
/// As a record struct, == compares components exactly; Unity's Vector3 == treats vectors within a
/// tiny distance as equal.
/// </summary>
public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => default;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public record struct Vector2(float x, float y);
public record struct Rect(float x, float y, float width, float height);

/// <summary> Keeps the Euler angles it was made from. </summary>
public record struct Quaternion(Vector3 eulerAngles)
{
    public static Quaternion Euler(Vector3 euler) => new Quaternion(euler);
    public static Quaternion identity => new Quaternion(Vector3.zero);
}

public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
public class SerializeField : Attribute { }

public class Object
{
    public string name;

    /// <summary> Copies the object with its children and components; references into the
    /// original's hierarchy point at the copy's parts. </summary>
    public static GameObject Instantiate(GameObject original)
    {
        Dictionary<Object, Object> map = new Dictionary<Object, Object>();
        GameObject copy = Copy(original, null, map);
        copy.name += "(Clone)";
        foreach (Object o in map.Values)
            foreach (FieldInfo f in Engine.Fields(o.GetType()))
                if (f.GetValue(o) is Object v && map.TryGetValue(v, out Object n)) f.SetValue(o, n);
        Engine.Sync();
        return copy;
    }

    static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
    {
        GameObject copy = (GameObject)original.MemberwiseClone();
        map[original] = copy;
        copy.components = new List<Component>();
        foreach (Component c in original.components)
        {
            Component n = (Component)c.MemberwiseClone();
            n.awoke = n.on = n.started = false;
            map[c] = n;
            copy.components.Add(n);
        }
        Transform t = (Transform)map[original.transform];
        t.children = new List<Transform>();
        t.parentTransform = parent;
        parent?.children.Add(t);
        Engine.all.Add(copy);
        foreach (Transform child in original.transform.children) Copy(child.gameObject, t, map);
        return copy;
    }
}

public class GameObject : Object
{
    internal List<Component> components = new List<Component>();
    internal bool active = true;
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.all.Add(this);
    }

    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        active = value;
        Engine.Sync();
    }

    public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T();
        c.gameObject = this;
        components.Add(c);
        Engine.Sync();
        return c;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    internal bool awoke, on, started;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
}

/// <summary> Positions add up along the parents; rotation and scale of parents are not applied. </summary>
public class Transform : Component
{
    internal Transform parentTransform;
    internal List<Transform> children = new List<Transform>();
    public Vector3 localPosition;
    public Vector3 localEulerAngles;
    public Vector3 localScale = new Vector3(1, 1, 1);

    public Transform parent => parentTransform;
    public Quaternion localRotation { get => new Quaternion(localEulerAngles); set => localEulerAngles = value.eulerAngles; }
    public Vector3 position { get => parent == null ? localPosition : parent.position + localPosition; set => localPosition = parent == null ? value : value - parent.position; }
    public Vector3 eulerAngles => parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles;

    /// <summary>
    /// Keeps localPosition, so the world position moves with the new parent; Unity's one-argument
    /// SetParent keeps the world position instead.
    /// </summary>
    public void SetParent(Transform p)
    {
        parentTransform?.children.Remove(this);
        parentTransform = p;
        p?.children.Add(this);
        Engine.Sync();
    }

    public void SetAsFirstSibling()
    {
        // A root transform has no parent list and throws here; Unity moves a root to the front of
        // the scene's roots.
        parentTransform.children.Remove(this);
        parentTransform.children.Insert(0, this);
    }
}

/// <summary> The player loop: the host builds the scene, then steps frames. </summary>
public static class Engine
{
    public static List<GameObject> all = new List<GameObject>();
    internal static List<(MonoBehaviour target, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
    internal static float time;
    static bool running;

    /// <summary> Awake and OnEnable for what became active, Start once, Update, due Invoke calls, then tweens. </summary>
    public static void Step(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        time += deltaTime;
        running = true;
        Sync();
        foreach (Component c in Components().Where(c => Live(c) && !c.started))
        {
            c.started = true;
            Call(c, "Start");
        }
        foreach (Component c in Components().Where(Live)) Call(c, "Update");
        foreach (var i in invokes.Where(i => i.at <= time).ToList())
        {
            invokes.Remove(i);
            Call(i.target, i.method);
        }
        DG.Tweening.Tween.Step(deltaTime);
    }

    /// <summary> Unloads the scene: every object goes inactive (OnDisable runs) and is dropped. </summary>
    public static void Clear()
    {
        all.ForEach(g => g.active = false);
        Sync();
        all.Clear();
        invokes.Clear();
        DG.Tweening.Tween.running.Clear();
        running = false;
    }

    internal static void Sync()
    {
        // Before the first Step and after Clear, nothing gets Awake, OnEnable or OnDisable; Unity
        // sends these as soon as an object or component becomes active.
        if (!running) return;
        foreach (Component c in Components().Where(c => Live(c) && !c.awoke))
        {
            c.awoke = true;
            Call(c, "Awake");
        }
        foreach (Component c in Components())
        {
            bool on = Live(c);
            if (c.on != on)
            {
                c.on = on;
                Call(c, on ? "OnEnable" : "OnDisable");
            }
        }
    }

    static List<Component> Components() => all.SelectMany(g => g.components).ToList();
    static bool Live(Component c) => c is MonoBehaviour b && b.enabled && b.gameObject.activeInHierarchy;

    internal static IEnumerable<FieldInfo> Fields(Type t)
    {
        for (; t != null; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                yield return f;
    }

    /// <summary> Calls a message by name, private and inherited ones too; an exception is logged. </summary>
    internal static void Call(object target, string method)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            if (m == null) continue;
            try { m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { Debug.Log(e); }
            return;
        }
    }
}

public static class Time
{
    public static float deltaTime;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static string persistentDataPath = ".";
}

/// <summary> Kept in PlayerPrefs.json in persistentDataPath. </summary>
public static class PlayerPrefs
{
    static string file;
    static Dictionary<string, string> data;

    static Dictionary<string, string> Data()
    {
        string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        if (path != file)
        {
            file = path;
            data = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
        }
        return data;
    }

    public static string GetString(string key, string defaultValue = "") => Data().TryGetValue(key, out string v) ? v : defaultValue;

    public static void SetString(string key, string value)
    {
        Data()[key] = value;
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(file, JsonSerializer.Serialize(data));
    }

    /// <summary>
    /// Ints are kept as text, so a string set under the key is parsed, and one that is no integer
    /// throws, where Unity returns the default for a key of another type.
    /// </summary>
    public static int GetInt(string key, int defaultValue = 0) => int.Parse(GetString(key, defaultValue.ToString()));
    public static void SetInt(string key, int value) => SetString(key, value.ToString());
}

/// <summary> Loads from the Resources folder beside the build: .png as a Sprite, .json as a TextAsset. </summary>
public static class Resources
{
    public static T Load<T>(string path) where T : Object
    {
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
        if (typeof(T) == typeof(TextAsset) && File.Exists(file + ".json")) return new TextAsset { name = path, text = File.ReadAllText(file + ".json") } as T;
        if (typeof(T) == typeof(Sprite) && File.Exists(file + ".png")) return new Sprite { name = path } as T;
        return null;
    }
}

public class TextAsset : Object
{
    public string text;
}

public class Texture2D : Object
{
    public int width, height;

    public Texture2D(int width, int height)
    {
        this.width = width;
        this.height = height;
    }

    /// <summary> A texture keeps no pixels here. </summary>
    public bool LoadImage(byte[] data) => data.Length > 0;
}

public class Sprite : Object
{
    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name };
}

public class AudioClip : Object { }

public class AudioSource : Behaviour
{
    /// <summary>
    /// Writes a log line with the clip's name instead of playing sound; a test reads this line from
    /// the console.
    /// </summary>
    public void PlayOneShot(AudioClip clip) => Debug.Log("AudioSource plays " + clip.name);
}

/// <summary> Nothing is animated here. </summary>
public class Animator : Behaviour
{
    public void Play(string stateName) { }
}

/// <summary> Public fields and [SerializeField] private ones; never properties or [NonSerialized] fields. </summary>
public static class JsonUtility
{
    static readonly JsonSerializerOptions options = new JsonSerializerOptions { TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { UnityFields } } };

    static void UnityFields(JsonTypeInfo info)
    {
        // Only object kinds get Unity's field rules; lists, dictionaries and values keep
        // System.Text.Json's handling, so a Dictionary field is written here though Unity's
        // JsonUtility skips it.
        if (info.Kind != JsonTypeInfoKind.Object) return;
        info.Properties.Clear();
        foreach (FieldInfo f in Engine.Fields(info.Type))
        {
            // A field's class needs no [Serializable] attribute to be written here, unlike Unity.
            if (f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
            JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
            p.Get = f.GetValue;
            p.Set = f.SetValue;
            info.Properties.Add(p);
        }
    }

    public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
}
