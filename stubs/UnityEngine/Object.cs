// Stand-in for the Unity engine: objects, components, prefabs and the frame loop that runs the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal virtual bool dead => false;

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (IsNull(a) && IsNull(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.dead;

        /// <summary>Removes the object and its children at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // The cast means a component cannot be passed here, unlike Unity, which destroys just
            // that component.
            Player.destroying.Add((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>()
        {
            return Player.Live().SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }

        /// <summary>Copies the object with its children and components; references into the copied
        /// hierarchy point at the copies, shared assets stay shared. Then the copy wakes.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            // The copy keeps the original's name, unlike Unity, which adds "(Clone)" to it.
            var copy = Copy(original, null, map);
            foreach (var component in map.Values.OfType<Component>())
            {
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && map.TryGetValue(value, out var mapped))
                        {
                            field.SetValue(component, mapped);
                        }
                    }
                }
            }
            copy.Wake();
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { activeSelf = original.activeSelf };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in original.transform)
            {
                Copy(child.gameObject, copy.transform, map);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, destroyed, kept;

        /// <summary>Set by the host: a prefab and its children never wake or update.</summary>
        public bool isPrefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Player.objects.Add(this);
        }

        internal override bool dead => destroyed;

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool live => !destroyed && !transform.root.gameObject.isPrefab;

        public void SetActive(bool value)
        {
            // Only the flag changes: no OnEnable or OnDisable is sent, unlike Unity, and Awake has
            // already run even on inactive objects, where Unity would wait until activation.
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (live)
            {
                Player.Call(component, "Awake");
            }
            return component;
        }

        /// <summary>The first live, active object with that name.</summary>
        public static GameObject Find(string name)
        {
            // A name containing "/" is compared as plain text here, whereas Unity treats it as a
            // path through the hierarchy.
            return Player.Live().FirstOrDefault(o => o.name == name);
        }

        internal void Wake()
        {
            foreach (var component in components.ToList())
            {
                Player.Call(component, "Awake");
            }
            foreach (Transform child in transform)
            {
                child.gameObject.Wake();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        internal override bool dead => gameObject.destroyed;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Calls the named method once that much frame time has passed.</summary>
        public void Invoke(string methodName, float time)
        {
            Player.invokes.Add((this, methodName, Player.time + time));
        }
    }

    /// <summary>Parents and children; position follows the parents' position and scale, rotation is only held.</summary>
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation;
        public Transform parent { get; private set; }
        readonly List<Transform> children = new List<Transform>();

        internal Transform root => parent == null ? this : parent.root;

        Vector3 lossyScale => parent == null ? localScale : Scale(parent.lossyScale, localScale, false);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Scale(parent.lossyScale, localPosition, false);
            set => localPosition = parent == null ? value : Scale(parent.lossyScale, value - parent.position, true);
        }

        public Quaternion rotation
        {
            get => localRotation;
            set => localRotation = value;
        }

        static Vector3 Scale(Vector3 scale, Vector3 v, bool divide)
        {
            return divide ? new Vector3(v.x / scale.x, v.y / scale.y, v.z / scale.z) : new Vector3(v.x * scale.x, v.y * scale.y, v.z * scale.z);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            var world = position;
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    /// <summary>The host's side of the engine: runs frames, loads scenes at the end of a frame, and
    /// ends when the activity quits.</summary>
    public static class Player
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroying = new List<GameObject>();
        internal static List<(MonoBehaviour target, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static double time;

        /// <summary>Set when the activity quits.</summary>
        public static bool quit;

        internal static IEnumerable<GameObject> Live()
        {
            return objects.Where(o => o.live && o.activeInHierarchy);
        }

        internal static void Call(Component target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(target, null);
        }

        /// <summary>One frame: Start where due, Update, due invokes, then destruction and scene loading.
        /// The input set for this frame is cleared afterwards.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            var behaviours = Live().SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.gameObject.live && b.gameObject.activeInHierarchy))
            {
                Call(behaviour, "Update");
            }
            foreach (var invoke in invokes.Where(i => i.time <= time).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.target.gameObject.live)
                {
                    Call(invoke.target, invoke.method);
                }
            }
            var next = SceneManager.next;
            if (next != null)
            {
                destroying.AddRange(objects.Where(o => !o.transform.root.gameObject.kept));
            }
            foreach (var gameObject in destroying.ToList())
            {
                Remove(gameObject);
            }
            destroying.Clear();
            objects.RemoveAll(o => o.destroyed);
            if (next != null)
            {
                SceneManager.next = null;
                next();
            }
            Input.held.Clear();
            Input.pressed.Clear();
            Input.touches.Clear();
        }

        static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            foreach (Transform child in gameObject.transform)
            {
                Remove(child.gameObject);
            }
            gameObject.transform.SetParent(null, false);
        }

        /// <summary>Starts the engine afresh: no objects, scenes, invokes or activity calls.</summary>
        public static void Reset()
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            destroying.Clear();
            invokes.Clear();
            SceneManager.scenes.Clear();
            SceneManager.next = null;
            AndroidJavaClass.currentActivity = new AndroidJavaObject();
            quit = false;
        }
    }
}
