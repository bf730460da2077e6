// Stand-in for the Unity engine: what the game's scripts and the example call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static Dictionary<string, Action> scenes;
    public static string sceneName, pendingScene;
    public static List<string> played = new();
    internal static List<GameObject> objects = new();

    public static void Frame(float seconds)
    {
        if (pendingScene != null)
        {
            objects.Clear();
            played.Clear();
            scenes[sceneName = pendingScene]();
            pendingScene = null;
        }
        Time.deltaTime = seconds * Time.timeScale;
        var scripts = Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.enabled).ToList();
        foreach (var script in scripts.Where(s => !s.started))
        {
            script.started = true;
            script.SendMessage("Start");
        }
        scripts.ForEach(s => s.SendMessage("Update"));
    }
}

public class Object
{
    public static T[] FindObjectsOfType<T>() => Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToArray();

    /// <summary>
    /// Removes the object and its direct children at once; Unity delays destruction to the end of
    /// the frame and takes the whole hierarchy.
    /// </summary>
    public static void Destroy(GameObject gameObject) => Engine.objects.RemoveAll(o => o == gameObject || o.transform.parent == gameObject.transform);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // Clones are always active and get no children, while Unity copies the whole hierarchy and
        // keeps an inactive original's clones inactive.
        var copy = new GameObject(original.name);
        copy.transform.position = position;
        copy.components.AddRange(original.components.Skip(1).Select(component => (Component)component.MemberwiseClone()));
        copy.components.ForEach(component => component.gameObject = copy);
        return copy;
    }
}

public class GameObject : Object
{
    public string name;
    public bool activeSelf = true;
    public Transform transform;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Transform parent;
    public void Translate(Vector3 translation) => position += translation;
    public Transform Find(string name) => Engine.objects.FirstOrDefault(o => o.transform.parent == this && o.name == name)?.transform;
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour
{
    internal bool started;
    /// <summary>
    /// Reaches only a non-public method of this one script; Unity's SendMessage calls matching
    /// methods, public ones too, on every script of the object.
    /// </summary>
    public void SendMessage(string methodName, params object[] args) => GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class ParticleSystem : Component { public void Play() => Engine.played.Add(gameObject.name); }
public class AudioSource : Behaviour { public void Play() => Engine.played.Add(gameObject.name + " sound"); }
public class Animator : Component { public void Play(string stateName) => Engine.played.Add(stateName); }

public class Collision2D { }
public struct Quaternion { }
public struct Touch { public Vector2 position; }
public static class Screen { public static int width = 1080; }
public static class Time { public static float deltaTime, timeScale = 1; }

public record struct Vector2(float x, float y)
{
    /// <summary>
    /// Does not clamp t, unlike Unity's Lerp.
    /// </summary>
    public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => new(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
}

public static class Input
{
    public static Touch[] touches = [];
    public static int touchCount => touches.Length;
}

public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }

public static class PlayerPrefs
{
    static Dictionary<string, float> prefs = new();
    public static int GetInt(string key) => (int)GetFloat(key);
    public static float GetFloat(string key) => prefs.GetValueOrDefault(key);
    public static void SetInt(string key, int value) => prefs[key] = value;
    public static void SetFloat(string key, float value) => prefs[key] = value;
}
