// Stand-in for the Unity engine's objects, components and frame loop: only the members that the
// game's scripts call, plus Engine, through which the start steps frames. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object tests false.
        public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

        public static void Destroy(Object obj)
        {
            // Only GameObjects are queued here; destroying a component does nothing in this stub,
            // unlike Unity, which removes the component.
            if (obj is GameObject) Engine.doomed.Add((GameObject)obj);
        }

        // Copies the prefab object with its components' field values; Start runs on the copy later.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.activeSelf = source.activeSelf;
            // Children are not copied here, unlike Unity's Instantiate, which copies the whole
            // hierarchy.
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour) ((MonoBehaviour)clone).started = false;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get; internal set; }
        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable is called, unlike Unity.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components) if (c is T) return (T)c;
            return null;
        }

        public void SendMessage(string methodName, object value)
        {
            // A message that no component handles is dropped silently here, while Unity by default
            // logs an error for it.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour) ((MonoBehaviour)c).Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        Vector3 worldPosition;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Quaternion rotation;

        // Children move with their parent.
        public Vector3 position
        {
            get { return worldPosition; }
            set
            {
                Vector3 delta = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children) child.position += delta;
            }
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Runs to the first yield at once.
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(new Engine.Routine { owner = this, body = routine });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Repeat { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
        }

        internal object Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method == null ? null : method.Invoke(this, args);
        }
    }

    /// <summary>
    /// The host's side of the stand-in: the start steps frames with it; Destroy takes effect at the
    /// end of a frame, after which the object's coroutines and invokes stop.
    /// </summary>
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float wake; }
        internal class Repeat { public MonoBehaviour owner; public string method; public float next; public float rate; }

        public static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> doomed = new List<GameObject>();
        internal static List<Repeat> invokes = new List<Repeat>();
        static List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void Step(float frameTime)
        {
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
            // Start runs in the first frame the object is active, before Contacts and Update;
            // unlike Unity, no Awake or OnEnable is called first.
            foreach (MonoBehaviour b in behaviours)
                if (!b.started)
                {
                    b.started = true;
                    IEnumerator routine = b.Call("Start") as IEnumerator;
                    if (routine != null) b.StartCoroutine(routine);
                }
            Contacts();
            foreach (MonoBehaviour b in behaviours) b.Call("Update");
            foreach (Repeat r in invokes.ToArray())
            {
                if (r.owner.destroyed) invokes.Remove(r);
                else if (Time.time >= r.next)
                {
                    r.next += r.rate;
                    r.owner.Call(r.method);
                }
            }
            foreach (Routine r in routines.ToArray())
                if (Time.time >= r.wake)
                {
                    routines.Remove(r);
                    Resume(r);
                }
            foreach (GameObject go in doomed.ToArray()) Remove(go);
            doomed.Clear();
            Input.buttonDown = Input.buttonUp = false;
        }

        internal static void Resume(Routine r)
        {
            // Coroutines stop here only when their owner is destroyed; in Unity, deactivating the
            // object stops them too.
            if (r.owner.destroyed || !r.body.MoveNext()) return;
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.wake = Time.time + (wait == null ? 0 : wait.seconds);
            routines.Add(r);
        }

        internal static void Remove(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            go.transform.parent = null;
            objects.Remove(go);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
        }

        // OnTriggerEnter goes to both sides when two enabled colliders on active objects begin to overlap.
        static void Contacts()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in objects)
            {
                Collider c = go.GetComponent<Collider>();
                if (c != null && c.enabled && go.activeInHierarchy) colliders.Add(c);
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Vector3 d = a.transform.position - b.transform.position, reach = (a.size + b.size) * 0.5f;
                    if (Math.Abs(d.x) >= reach.x || Math.Abs(d.y) >= reach.y || Math.Abs(d.z) >= reach.z) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    a.gameObject.SendMessage("OnTriggerEnter", b);
                    b.gameObject.SendMessage("OnTriggerEnter", a);
                }
            touching = now;
        }
    }
}
