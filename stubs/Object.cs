// Stand-in for the Unity engine: objects, components and the frame life of MonoBehaviours, at their
// plainest, so that the game's scripts run as they would in a scene. Not the engine itself.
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
        public string name { get; set; }
        internal bool destroyed;

        // As in the engine, a destroyed object compares equal to null and converts to false.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Takes effect at once here, children and OnDestroy included; Unity delays the destruction
        /// until the end of the current frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject go)
            {
                go.transform.SetParent(null);
                foreach (GameObject g in go.transform.Hierarchy().ToList())
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                    g.components.OfType<MonoBehaviour>().Where(mb => mb.life.awoken).ToList().ForEach(mb => mb.Call("OnDestroy"));
                    GameObject.all.Remove(g);
                }
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour mb && mb.life.awoken)
                    mb.Call("OnDestroy");
            }
        }

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).scene = "DontDestroyOnLoad";

        /// <summary>
        /// Clones the whole hierarchy with its components and their field values. References to
        /// objects inside the original hierarchy point at their clones in the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            foreach (GameObject g in original.transform.Hierarchy())
                foreach (Object o in g.components.Prepend<Object>(g))
                    map[o] = clone.Invoke(o, null);
            foreach (KeyValuePair<object, object> pair in map.ToList())
                CopyFields(pair.Key, pair.Value, map);
            var root = (GameObject)map[original];
            root.transform.parentTransform = null;
            foreach (GameObject g in root.transform.Hierarchy())
            {
                GameObject.all.Add(g);
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>())
                    mb.life = new MonoBehaviour.Life();
            }
            root.Awaken();
            return root;
        }

        static readonly MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Copy(f.GetValue(from), map));
        }

        static object Copy(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v is Delegate || v is Type || v.GetType().IsValueType)
                return v;
            if (map.TryGetValue(v, out object mapped))
                return mapped;
            if (v is Object)
                return v;
            if (v is Array a)
            {
                var b = (Array)a.Clone();
                map[v] = b;
                for (int i = 0; i < a.Length; i++)
                    b.SetValue(Copy(a.GetValue(i), map), i);
                return b;
            }
            object copy = clone.Invoke(v, null);
            map[v] = copy;
            CopyFields(v, copy, map);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal string scene = SceneManager.GetActiveScene().name;

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy)
                (c as MonoBehaviour)?.Awaken();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Calls no OnEnable or OnDisable, which Unity calls on scripts when their activity
        /// changes.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Awaken();
        }

        /// <summary>Awake for each script below that has just become active, as a scene's inactive objects get it.</summary>
        internal void Awaken()
        {
            foreach (GameObject g in transform.Hierarchy().Where(g => g.activeInHierarchy).ToList())
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                    mb.Awaken();
        }

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal class Life
        {
            public bool awoken, started;
            public List<Coroutine> routines = new List<Coroutine>();
            public List<KeyValuePair<float, string>> invokes = new List<KeyValuePair<float, string>>();
        }

        internal Life life = new Life();

        internal void Awaken()
        {
            if (life.awoken)
                return;
            life.awoken = true;
            Call("Awake");
        }

        /// <summary>One frame: Start before the first Update, then Update, coroutines and due Invokes.</summary>
        internal void Frame()
        {
            if (enabled && !life.started)
            {
                life.started = true;
                if (Call("Start") is IEnumerator start)
                    StartCoroutine(start);
            }
            if (enabled)
                Call("Update");
            foreach (Coroutine c in life.routines.ToList())
                if (life.routines.Contains(c) && !c.Step())
                    life.routines.Remove(c);
            foreach (KeyValuePair<float, string> call in life.invokes.Where(i => i.Key <= Time.realtimeSinceStartup).ToList())
            {
                life.invokes.Remove(call);
                Call(call.Value);
            }
        }

        internal object Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
            ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(routine);
            if (c.Step())
                life.routines.Add(c);
            return c;
        }

        public void StopCoroutine(IEnumerator routine) => life.routines.RemoveAll(c => c.root == routine);
        public void StopAllCoroutines() => life.routines.Clear();
        /// <summary>
        /// Timed here by realtimeSinceStartup; Unity's Invoke follows scaled game time, so it stops
        /// while timeScale is 0.
        /// </summary>
        public void Invoke(string methodName, float time) => life.invokes.Add(new KeyValuePair<float, string>(Time.realtimeSinceStartup + time, methodName));
    }

    /// <summary>A running coroutine: nested IEnumerators run to their end before their parent goes on.</summary>
    public sealed class Coroutine
    {
        internal readonly IEnumerator root;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();

        internal Coroutine(IEnumerator routine)
        {
            root = routine;
            stack.Push(routine);
        }

        /// <summary>Runs to the next yield; false once the coroutine has ended.</summary>
        internal bool Step()
        {
            // A yielded Coroutine or any other value waits only one frame here; Unity waits until
            // a yielded Coroutine has finished.
            while (stack.Count > 0)
            {
                if (!stack.Peek().MoveNext())
                    stack.Pop();
                else if (stack.Peek().Current is IEnumerator nested)
                    stack.Push(nested);
                else
                    return true;
            }
            return false;
        }
    }

    public class WaitForSecondsRealtime : IEnumerator
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) => until = Time.realtimeSinceStartup + time;
        public object Current => null;
        public bool MoveNext() => Time.realtimeSinceStartup < until;
        public void Reset() { }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent => parentTransform;

        /// <summary>
        /// Leaves localPosition untouched; Unity's SetParent keeps the world position by default
        /// and so changes localPosition.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        internal IEnumerable<GameObject> Hierarchy() => children.SelectMany(c => c.Hierarchy()).Prepend(gameObject);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition;

        /// <summary>The parent's size times the anchors' span, plus sizeDelta.</summary>
        public Rect rect
        {
            get
            {
                Vector2 parentSize = parent is RectTransform p ? p.rect.size : Vector2.zero;
                float width = parentSize.x * (anchorMax.x - anchorMin.x) + sizeDelta.x;
                float height = parentSize.y * (anchorMax.y - anchorMin.y) + sizeDelta.y;
                return new Rect(-pivot.x * width, -pivot.y * height, width, height);
            }
        }
    }

    public class ScriptableObject : Object { }
}
