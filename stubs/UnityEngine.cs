// Stand-in for Unity: what src/Codigo calls, and its frame loop, Engine.Frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
}

public struct Quaternion
{
    public static Quaternion identity;
}

public class Object
{
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        // Only a GameObject can be cloned here, and any other Object throws on the cast; Unity
        // also accepts a component and returns the copy's matching component.
        GameObject copy = (GameObject)original.MemberwiseClone();
        copy.components = copy.components.Select(c => (Component)c.MemberwiseClone()).ToList();
        copy.components.ForEach(c => c.gameObject = copy);
        copy.transform.position = position;
        Engine.Objects.Add(copy);
        return copy;
    }

    public static T FindObjectOfType<T>() => Engine.Active<T>().FirstOrDefault();
}

public class GameObject : Object
{
    public string tag;
    public bool activeSelf = true;
    public Transform transform => (Transform)components[0];
    public List<Component> components = new();

    public GameObject() => AddComponent<Transform>();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public bool CompareTag(string tag) => this.tag == tag;
    public void SetActive(bool value) => activeSelf = value;
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
}

public class Transform : Component
{
    public Vector3 position;
    public Vector3 forward;

    public void LookAt(Transform target)
    {
        Vector3 direction = target.position - position;
        float distance = direction.magnitude;
        if (distance > 0)
            forward = direction * (1 / distance);
    }
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    /// <summary>
    /// Mass is ignored: velocity grows by force times fixedDeltaTime, which matches Unity's default
    /// ForceMode.Force only for a body of mass 1.
    /// </summary>
    public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
}

public class Collider : Component
{
}

public class MonoBehaviour : Component
{
    internal bool started;
    /// <summary>
    /// Only non-public instance methods are found, so a public Start or Update is never called
    /// here, whereas Unity calls them either way.
    /// </summary>
    internal void Send(string message, params object[] args) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, args);
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Time
{
    public static float deltaTime, fixedDeltaTime = 0.02f;
}

public static class Input
{
    public static Dictionary<string, float> Axes = new();
    public static float GetAxis(string axisName) => Axes.GetValueOrDefault(axisName);
}

public static class Resources
{
    public static Dictionary<string, Object> Prefabs = new();
    public static Object Load(string path) => Prefabs.GetValueOrDefault(path);
}

public static class Engine
{
    public static List<GameObject> Objects = new();
    static HashSet<(Rigidbody, Collider)> contacts = new();
    static float lag;

    public static IEnumerable<T> Active<T>() => Objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>();

    // As in Unity: Start, FixedUpdate each fixedDeltaTime, physics, triggers, Update.
    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        List<MonoBehaviour> behaviours = Active<MonoBehaviour>().ToList();
        foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
        {
            behaviour.started = true;
            behaviour.Send("Start");
        }
        for (lag += deltaTime; lag >= Time.fixedDeltaTime; lag -= Time.fixedDeltaTime)
            foreach (MonoBehaviour behaviour in behaviours)
                behaviour.Send("FixedUpdate");
        foreach (Rigidbody body in Active<Rigidbody>())
            body.transform.position += body.velocity * deltaTime;

        HashSet<(Rigidbody, Collider)> touching = new();
        foreach (Rigidbody body in Active<Rigidbody>())
            foreach (Collider other in Active<Collider>())
                if (body.gameObject.activeSelf && Vector3.Distance(body.transform.position, other.transform.position) < 1
                    && touching.Add((body, other)) && !contacts.Contains((body, other)))
                    body.GetComponent<MonoBehaviour>()?.Send("OnTriggerEnter", other);
        contacts = touching;
        foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeSelf))
            behaviour.Send("Update");
    }
}
