// A plain stand-in for the Unity engine (UnityEngine and its Events, SceneManagement and AI parts); it is
// not Unity. It holds only the members that the scripts in src/ call, written from those callers, and
// EngineHost, which does the host's part that Unity does and no script calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        // A destroyed object compares equal to null and converts to false.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => EngineHost.destroyQueue.Add(obj);

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var c in EngineHost.components)
                if (c is T t && c && c.gameObject.activeSelf)
                    return t;
            return null;
        }

        /// <summary>
        /// Components are copied with MemberwiseClone, so reference fields such as lists stay
        /// shared with the original and Awake waits for the next Frame; Unity copies serialized
        /// data and calls Awake during Instantiate.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.parent = parent;
            foreach (var c in original.components)
                copy.Add(c.Clone());
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            EngineHost.objects.Add(this);
        }

        /// <summary>
        /// Awake waits for the next Frame here, while Unity calls it inside AddComponent on an
        /// active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            EngineHost.Deserialize(c);
            return (T)Add(c);
        }

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            EngineHost.components.Add(c);
            EngineHost.unstarted.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t && c)
                    return t;
            return default;
        }

        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => EngineHost.Run(this, routine);
    }

    // Colliders and renderers carry enabled as a Behaviour does; physics and rendering are not rebuilt.
    public class Collider : Behaviour { }
    public class BoxCollider : Collider { }
    public class MeshCollider : Collider { }
    public class CapsuleCollider : Collider { }
    public class MeshRenderer : Behaviour { }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
        internal static float time;
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// NextDouble stays below 1, so maxInclusive is never returned, though Unity's float Range
        /// can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Application
    {
        /// <summary>
        /// Ends the process even where Unity ignores the call, as in the Editor.
        /// </summary>
        public static void Quit() => Environment.Exit(0);
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

    /// <summary>
    /// The host's part, which Unity does and no script calls: a fresh scene, the serializer and the
    /// inspector, a frame, and the delivery of trigger messages.
    /// </summary>
    public static class EngineHost
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Component> unstarted = new List<Component>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();

        public static void NewScene()
        {
            objects.Clear();
            components.Clear();
            unstarted.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            Time.timeScale = 1f;
            Time.time = 0f;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            SceneManager.activeScene = default;
            SceneManager.requestedScene = null;
        }

        /// <summary>
        /// Awake then Start on components added since the last frame, Update on enabled components of
        /// active objects, then coroutines, then pending destroys.
        /// </summary>
        public static void Frame(float seconds = 1f / 60f)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            // Activity is read from activeSelf alone, so a parent's state is ignored, and Start
            // runs on disabled components too; Unity uses activeInHierarchy and holds Start until
            // a component is enabled.
            var starting = unstarted.FindAll(c => c.gameObject.activeSelf);
            unstarted.RemoveAll(starting.Contains);
            foreach (var c in starting)
                if (c) Send(c, "Awake");
            foreach (var c in starting)
                if (c) Send(c, "Start");

            foreach (var c in components.ToArray())
                if (c is MonoBehaviour b && b && b.enabled && b.gameObject.activeSelf && !unstarted.Contains(b))
                    Send(b, "Update");

            foreach (var co in coroutines.ToArray())
                if (!co.owner || !co.owner.gameObject.activeSelf)
                    coroutines.Remove(co);
                else if (Time.time >= co.resumeAt)
                {
                    coroutines.Remove(co);
                    Run(co.owner, co.routine);
                }

            // Destroying a GameObject marks only its own components, not objects parented under
            // its transform, which Unity destroys with it.
            foreach (var o in destroyQueue)
            {
                o.destroyed = true;
                if (o is GameObject go)
                    go.components.ForEach(c => c.destroyed = true);
            }
            destroyQueue.Clear();
        }

        /// <summary>
        /// Delivers OnTriggerEnter, OnTriggerStay or OnTriggerExit, with the other collider, to the
        /// components of target.
        /// </summary>
        public static void Trigger(GameObject target, string message, Collider other)
        {
            foreach (var c in target.components.ToArray())
                if (c && target.activeSelf)
                    Send(c, message, other);
        }

        /// <summary>
        /// Sets a serialized field by name, as the inspector does.
        /// </summary>
        public static void Set(object target, string field, object value)
        {
            var type = target.GetType();
            while (type.GetField(field, Members) == null)
                type = type.BaseType;
            type.GetField(field, Members).SetValue(target, value);
        }

        // Runs a coroutine to its next yield; WaitForSeconds waits in scaled time.
        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            // Any yielded value other than WaitForSeconds, a nested coroutine included, waits one
            // frame here, while Unity waits for a nested coroutine to finish.
            if (routine.MoveNext())
                coroutines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0f)));
        }

        // Every null serialized field of a serializable class type gets an instance.
        internal static void Deserialize(Component c)
        {
            // Null string and array fields stay null here, while Unity gives them an empty string
            // or array.
            for (var type = c.GetType(); type != null; type = type.BaseType)
                foreach (var f in type.GetFields(Members))
                {
                    var t = f.FieldType;
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(c) == null && t.IsClass
                        && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null)
                        f.SetValue(c, Activator.CreateInstance(t));
                }
        }

        // Message methods are called whatever their access; only the most derived declaration runs.
        static void Send(Component c, string message, params object[] args)
        {
            for (var type = c.GetType(); type != null; type = type.BaseType)
            {
                var m = type.GetMethod(message, Members);
                if (m != null)
                {
                    m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
                    return;
                }
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    /// <summary>
    /// Scenes are not rebuilt: a load records the scene that was asked for, by name or build index.
    /// </summary>
    public static class SceneManager
    {
        public static Scene activeScene;
        public static object requestedScene;

        public static void LoadSceneAsync(string sceneName) => requestedScene = sceneName;
        public static void LoadSceneAsync(int sceneBuildIndex) => requestedScene = sceneBuildIndex;
        public static Scene GetActiveScene() => activeScene;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshObstacle : Behaviour
    {
        public bool carving;
    }
}
