// Stand-in for the Unity engine's player loop (not the engine): the frame loop, messages found by
// name, Awake/Start rules, coroutines, Instantiate's field copying, Destroy, scene loading. Its
// public members are for the example host and the tests: reset, build, prefabs, frames, errors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Behaviour> behaviours = new List<Behaviour>();
        static Dictionary<Object, float> destroyAt = new Dictionary<Object, float>();
        internal static List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static bool building;
        internal static int frame;

        /// <summary>Where logs, errors, scene loads, opened addresses and quit are printed.</summary>
        public static TextWriter Out = Console.Out;
        /// <summary>How many messages threw since the last reset.</summary>
        public static int ErrorCount;

        /// <summary>A fresh engine state: no objects, scenes, resources, prefs, input; time at 0.</summary>
        public static void Reset()
        {
            objects = new List<GameObject>();
            behaviours = new List<Behaviour>();
            destroyAt = new Dictionary<Object, float>();
            loads = new List<AsyncOperation>();
            building = false;
            frame = 0;
            ErrorCount = 0;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reset();
            Resources.Reset();
            SceneManager.Reset();
            Physics2D.Reset();
            Application.Reset();
        }

        /// <summary>Runs the host's object making; Awake runs after it for every live active object.</summary>
        public static void Build(Action make)
        {
            bool was = building;
            building = true;
            try { make(); }
            finally { building = was; }
            if (!building) AwakeAll(objects.ToList().SelectMany(g => g.components));
        }

        /// <summary>A template object: kept out of the running scene, never updated or found.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        public static void Frame()
        {
            frame++;
            foreach (AsyncOperation op in loads.ToList()) op.Advance();
            loads.RemoveAll(op => op.isDone);

            // Behaviours made by a Start are started in the same pass, before physics.
            for (List<Behaviour> fresh; (fresh = behaviours.Where(b => b.Running && !b.started).ToList()).Count > 0;)
                foreach (Behaviour b in fresh)
                    if (!b.started && b.Running)
                    {
                        b.started = true;
                        b.OnEngineStart();
                        if (b is MonoBehaviour m) Send(m, "Start");
                    }
            List<Behaviour> snap = behaviours.Where(b => b.Running).ToList();
            List<MonoBehaviour> scripts = snap.OfType<MonoBehaviour>().ToList();
            if (Time.timeScale != 0)
            {
                // FixedUpdate and the physics step run once per frame here, whatever the frame
                // time; Unity runs them zero or more times per frame on a fixed timestep.
                Each(scripts, "FixedUpdate");
                Physics2D.Step();
            }
            Each(scripts, "Update");
            foreach (MonoBehaviour m in behaviours.OfType<MonoBehaviour>().ToList()) RunRoutines(m);
            foreach (Behaviour b in snap) if (b.Running) b.OnEngineAnimate();
            Each(scripts, "LateUpdate");
            DestroyDue();
            Time.time += Time.deltaTime;
            Input.EndFrame();
        }

        static void Each(List<MonoBehaviour> scripts, string message)
        {
            foreach (MonoBehaviour m in scripts) if (m.Running) Send(m, message);
        }

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo FindMessage(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 1);
                if (found != null) break;
            }
            return messages[(type, name)] = found;
        }

        /// <summary>Calls the message on the script if its class (or a base) declares it; a throw is printed and counted.</summary>
        internal static void Send(MonoBehaviour target, string name, object arg = null)
        {
            MethodInfo mi = FindMessage(target.GetType(), name);
            if (mi == null) return;
            try { mi.Invoke(target, mi.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Error(e.InnerException, target.GetType().Name + "." + name); }
        }

        /// <summary>Sends the message to every script on the object.</summary>
        internal static void SendToObject(GameObject go, string name, object arg = null)
        {
            foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList())
                if (!m.IsDead) Send(m, name, arg);
        }

        internal static void Error(Exception e, string where)
        {
            ErrorCount++;
            string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Out.WriteLine($"Error: {e.GetType().Name} in {where}: {e.Message} {at}");
        }

        internal static bool Step(MonoBehaviour owner, IEnumerator routine)
        {
            try { return routine.MoveNext(); }
            catch (Exception e) { Error(e, owner.GetType().Name + " coroutine"); return false; }
        }

        static void RunRoutines(MonoBehaviour m)
        {
            if (m.routines.Count == 0) return;
            if (m.IsDead || !m.gameObject.activeInHierarchy) { m.routines.Clear(); return; }
            foreach (var r in m.routines.ToList())
                if (r.frame < frame && !Step(m, r.routine)) m.routines.Remove(r);
        }

        internal static void AwakeAll(IEnumerable<Component> components)
        {
            foreach (Component c in components.ToList())
                if (!c.awoken && !c.IsDead && c.gameObject.Live && c.gameObject.activeInHierarchy)
                {
                    c.awoken = true;
                    c.OnEngineAwake();
                    if (c is MonoBehaviour m) Send(m, "Awake");
                }
        }

        internal static IEnumerable<T> Find<T>() where T : Object =>
            objects.Where(g => g.Live && g.activeInHierarchy).SelectMany(g => g.components).Where(c => !c.IsDead).OfType<T>();

        internal static GameObject GameObjectOf(Object o) => o as GameObject ?? (o as Component)?.gameObject;

        /// <summary>A component made as the engine makes it: its parameterless constructor, or uninitialized.</summary>
        internal static object New(Type type)
        {
            const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            ConstructorInfo ctor = type.GetConstructor(any, Type.EmptyTypes);
            if (ctor != null) return ctor.Invoke(null);
            object o = RuntimeHelpers.GetUninitializedObject(type);
            Type b = type.BaseType;
            while (b.GetConstructor(any, Type.EmptyTypes) == null) b = b.BaseType;
            b.GetConstructor(any, Type.EmptyTypes).Invoke(o, null);
            return o;
        }

        // ---- Instantiate ----

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent, bool world) where T : Object
        {
            GameObject src = GameObjectOf(original) ?? throw new ArgumentException("Instantiate: not a GameObject or component");
            var map = new Dictionary<Object, Object>();
            bool was = building;
            building = true;
            GameObject clone;
            try
            {
                clone = CloneTree(src, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            finally { building = was; }
            clone.name = src.name + "(Clone)";
            if (parent != null) clone.transform.SetParent(parent, false);
            if (world) { clone.transform.position = position.Value; clone.transform.rotation = rotation.Value; }
            else if (parent == null) { clone.transform.position = src.transform.position; clone.transform.rotation = src.transform.rotation; }
            if (!building) AwakeAll(clone.transform.Subtree().SelectMany(t => t.gameObject.components));
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelfFlag = src.activeSelf };
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components.ToList())
                if (!(c is Transform) && !c.IsDead) map[c] = dst.AddComponent(c.GetType());
            foreach (Transform child in src.transform.children.ToList())
                CloneTree(child.gameObject, map).transform.SetParent(dst.transform, false);
            return dst;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    Type ft = f.FieldType;
                    object v = f.GetValue(src);
                    // Only Object references, value types, strings, arrays and List<> fields are
                    // copied; any other field, such as a [Serializable] class, keeps what the
                    // clone's constructor set, whereas Unity's Instantiate deep-copies
                    // serializable class fields.
                    if (typeof(Object).IsAssignableFrom(ft) || ft.IsValueType || ft == typeof(string))
                        f.SetValue(dst, Map(v, map));
                    else if (ft.IsArray && v is Array a)
                    {
                        Array n = Array.CreateInstance(ft.GetElementType(), a.Length);
                        for (int i = 0; i < a.Length; i++) n.SetValue(Map(a.GetValue(i), map), i);
                        f.SetValue(dst, n);
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && v is IList l)
                    {
                        var n = (IList)Activator.CreateInstance(ft);
                        foreach (object e in l) n.Add(Map(e, map));
                        f.SetValue(dst, n);
                    }
                }
        }

        static object Map(object v, Dictionary<Object, Object> map) => v is Object o && map.TryGetValue(o, out Object m) ? m : v;

        // ---- Destroy ----

        internal static void DestroyLater(Object obj, float t)
        {
            if (obj == null) return;
            GameObject go = GameObjectOf(obj);
            if (go != null && go.transform.root.gameObject.prefab)
            {
                Out.WriteLine("Error: Destroying assets is not permitted: " + obj.name);
                return;
            }
            float at = Time.time + t;
            destroyAt[obj] = destroyAt.TryGetValue(obj, out float was) ? Math.Min(was, at) : at;
        }

        static void DestroyDue()
        {
            while (true)
            {
                var due = destroyAt.Where(p => p.Value <= Time.time + 1e-4f).Select(p => p.Key).ToList();
                if (due.Count == 0) break;
                foreach (Object o in due) { destroyAt.Remove(o); DestroyNow(o); }
            }
            destroyAt = destroyAt.Where(p => !p.Key.IsDead).ToDictionary(p => p.Key, p => p.Value);
            objects.RemoveAll(g => g.IsDead);
            behaviours.RemoveAll(b => b.IsDead);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.IsDead) return;
            if (obj is GameObject go)
            {
                List<Transform> all = go.transform.Subtree().ToList();
                // Only OnDestroy is sent, and only to scripts that had Awake; Unity also calls
                // OnDisable first on scripts that were enabled.
                foreach (Transform t in all)
                    foreach (MonoBehaviour m in t.gameObject.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList())
                        Send(m, "OnDestroy");
                foreach (Transform t in all) t.gameObject.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                // As with whole objects, OnDisable is not sent before OnDestroy here, unlike Unity
                // for an enabled script.
                if (c is MonoBehaviour m && m.awoken) Send(m, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // ---- Scenes ----

        internal static void LoadNow(string name, Action build)
        {
            foreach (GameObject g in objects.ToList())
                if (g.Live && g.transform.parent is null && !g.kept) DestroyNow(g);
            objects.RemoveAll(g => g.IsDead);
            behaviours.RemoveAll(b => b.IsDead);
            SceneManager.active = name;
            Out.WriteLine("Scene loaded: " + name);
            Build(build);
        }
    }
}
