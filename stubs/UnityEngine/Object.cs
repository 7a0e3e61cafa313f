// Stand-in for the Unity engine's objects (not the engine): Object, GameObject, Component,
// Behaviour, MonoBehaviour and SerializeField, with the engine's null rules, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        string objName;
        internal bool destroyed;
        internal virtual bool IsDead => destroyed;

        public virtual string name { get => objName; set => objName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.IsDead, bn = b is null || b.IsDead;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// Gives the bare name, whereas Unity's ToString appends the type in parentheses, as in
        /// "Player (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, null, null, parent, false);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, position, rotation, null, true);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Engine.Clone(original, position, rotation, parent, true);

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.DestroyLater(obj, 0f);
        /// <summary>Takes effect after t scaled seconds; the earliest call wins.</summary>
        public static void Destroy(Object obj, float t) => Engine.DestroyLater(obj, t);
        /// <summary>
        /// For a child object this stub keeps its whole root hierarchy, whereas Unity applies
        /// DontDestroyOnLoad only to root objects (or components on them) and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) { GameObject go = Engine.GameObjectOf(obj); if (go != null) go.transform.root.gameObject.kept = true; }

        public static T FindObjectOfType<T>() where T : Object => Engine.Find<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Find<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool prefab;
        internal bool kept;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => activeSelfFlag && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>In the running scene: not a prefab (template), not destroyed.</summary>
        internal bool Live => !IsDead && !transform.root.gameObject.prefab;

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            activeSelfFlag = value;
            if (value && !Engine.building && Live && activeInHierarchy) Engine.AwakeAll(transform.Subtree().SelectMany(t => t.gameObject.components));
        }

        void Attach(Component c) { c.gameObject = this; components.Add(c); }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Engine.New(type);
            Attach(c);
            if (c is Behaviour b) Engine.behaviours.Add(b);
            if (!Engine.building && Live && activeInHierarchy) Engine.AwakeAll(new[] { c });
            return c;
        }

        public T GetComponent<T>() where T : class => components.Where(c => !c.IsDead).OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : class => components.Where(c => !c.IsDead).OfType<T>().ToArray();
        public T GetComponentInParent<T>() where T : class
        {
            // Activity is not checked, so a component on an inactive object or parent is returned,
            // whereas Unity's default skips inactive objects.
            for (Transform t = transform; t is not null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInChildren<T>() where T : class
        {
            // The object's own component is returned even when the object is inactive, and
            // children are filtered by activeSelf only, whereas Unity returns components found
            // only on objects active in the hierarchy.
            T c = GetComponent<T>();
            if (c != null) return c;
            foreach (Transform child in transform.children)
                if (child.gameObject.activeSelf && (c = child.gameObject.GetComponentInChildren<T>()) != null) return c;
            return null;
        }

        /// <summary>
        /// Any string is accepted: a tag no live, active object carries gives null, whereas Unity
        /// throws for a tag not defined in the project.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.Live && g.activeInHierarchy && g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal override bool IsDead => destroyed || gameObject is null || gameObject.destroyed;
        internal bool awoken;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() where T : class => gameObject.GetComponentInParent<T>();
        internal virtual void OnEngineAwake() { }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        internal bool started;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        internal bool Running => !IsDead && m_Enabled && gameObject.Live && gameObject.activeInHierarchy;
        /// <summary>Called once, in the first frame the behaviour runs (before Start messages of that frame end).</summary>
        internal virtual void OnEngineStart() { }
        /// <summary>Called each frame in the animation-event phase.</summary>
        internal virtual void OnEngineAnimate() { }
    }

    public class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<(IEnumerator routine, int frame)> routines = new List<(IEnumerator, int)>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (Engine.Step(this, routine)) routines.Add((routine, Engine.frame));
            return new Coroutine();
        }
    }
}
