// Stand-in for the Unity engine: the player loop (frames, messages, coroutines, destroys) and the host's controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    /// <summary>What the engine does around the scripts: the host builds a scene, steps frames and quits.</summary>
    public static class Host
    {
        public static readonly List<string> Logs = new List<string>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static int frame;
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>One frame: pending Starts, FixedUpdate and physics, Update, coroutines, LateUpdate, destroys.</summary>
        public static void Step(float dt = 1 / 60f)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            // realtimeSinceStartup grows by the unscaled step length passed to Step, not by
            // wall-clock time as in Unity, so it ignores timeScale and repeats exactly from run to
            // run.
            Time.realtimeSinceStartup += dt;
            foreach (MonoBehaviour m in Live().Where(m => !m.started)) { m.started = true; Start(m); }
            // FixedUpdate runs exactly once per Step, with the frame's scaled deltaTime. Unity
            // runs it zero or more times per frame on a fixed timestep and reports fixedDeltaTime
            // inside it.
            Each("FixedUpdate");
            foreach (GameObject g in objects.ToArray().Where(g => g.activeInHierarchy))
            {
                foreach (Component c in g.comps.ToArray()) { c.FixedStep(Time.deltaTime); }
            }
            Each("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.owner.gameObject.activeInHierarchy && c.Ready) { Guard(c.owner, "coroutine", c.Advance); }
            }
            coroutines.RemoveAll(c => c.done);
            Each("LateUpdate");
            EndOfFrame();
            Input.HostEndFrame();
        }

        public static void Run(float seconds, float dt = 1 / 60f)
        {
            for (float t = 0; t < seconds - dt / 2; t += dt) { Step(dt); }
        }

        /// <summary>Ends the scene: every object gets its OnDisable/OnDestroy; then no prefs, no assets, time 0.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray().Where(g => g.transform.par == null)) { Kill(g); }
            objects.Clear();
            coroutines.Clear();
            doomed.Clear();
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
            Time.timeScale = 1;
            foreach (MethodInfo m in typeof(Host).Assembly.GetTypes().Select(t => t.GetMethod("HostReset", BindingFlags.Static | BindingFlags.NonPublic)).Where(m => m != null))
            {
                m.Invoke(null, null);
            }
            lock (Logs) { Logs.Clear(); }
        }

        /// <summary>Sets an inspector value: a field of the object or its base types, private serialized ones too.</summary>
        public static void Set(object target, string field, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, All | BindingFlags.DeclaredOnly);
                if (f == null) { continue; }
                if (value != null && !f.FieldType.IsInstanceOfType(value)) { value = Convert.ChangeType(value, f.FieldType); }
                f.SetValue(target, value);
                return;
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>A prefab: an asset object that is not in the scene and gets no messages until instantiated.</summary>
        public static GameObject Prefab(string name, Transform parent = null)
        {
            var g = new GameObject(name) { asset = true };
            if (parent != null) { g.transform.SetParent(parent, false); }
            return g;
        }

        /// <summary>OnApplicationQuit everywhere, then the process ends as the engine's player does.</summary>
        public static void Quit(bool exit = true)
        {
            Each("OnApplicationQuit");
            if (exit) { Environment.Exit(0); }
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<MonoBehaviour>().ToArray()).Where(m => m.isActiveAndEnabled && m.awoken);
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour m in Live()) { if (m.isActiveAndEnabled && (message == "OnApplicationQuit" || m.started)) { Send(m, message); } }
        }

        static void Start(MonoBehaviour m)
        {
            MethodInfo s = Find(m.GetType(), "Start", 0);
            if (s == null) { return; }
            if (s.ReturnType == typeof(IEnumerator)) { Guard(m, "Start", () => m.StartCoroutine((IEnumerator)s.Invoke(m, null))); }
            else { Send(m, "Start"); }
        }

        /// <summary>Calls a message by name, private ones and base-class ones too, logging what it throws.</summary>
        internal static void Send(MonoBehaviour m, string message, object arg = null)
        {
            MethodInfo mi = Find(m.GetType(), message, arg == null ? 0 : 1) ?? (arg != null ? Find(m.GetType(), message, 0) : null);
            if (mi == null) { return; }
            object[] args = mi.GetParameters().Length == 0 ? null : new[] { arg };
            Guard(m, message, () => mi.Invoke(m, args));
        }

        static MethodInfo Find(Type type, string name, int argc)
        {
            string key = type.FullName + "." + name + argc;
            MethodInfo mi;
            if (methods.TryGetValue(key, out mi)) { return mi; }
            for (Type t = type; mi == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                mi = t.GetMethods(All | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
            }
            return methods[key] = mi;
        }

        static void Guard(MonoBehaviour m, string what, Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) { e = e.InnerException; }
                Debug.LogError(string.Format("{0} in {1}.{2}: {3}", e.GetType().Name, m.GetType().Name, what, e));
            }
        }

        /// <summary>Awake, then OnEnable, for a component that joins an active object.</summary>
        internal static void Wake(Component c)
        {
            var m = c as MonoBehaviour;
            if (m == null) { return; }
            if (!m.awoken) { m.awoken = true; Send(m, "Awake"); }
            if (m.isActiveAndEnabled) { Send(m, "OnEnable"); }
        }

        /// <summary>An object became active or inactive in the hierarchy: its scripts and its active children's.</summary>
        internal static void Activate(GameObject g, bool on)
        {
            foreach (GameObject x in g.Tree(false).ToArray())
            {
                foreach (MonoBehaviour m in x.comps.OfType<MonoBehaviour>().ToArray())
                {
                    if (on) { Wake(m); }
                    else if (m.awoken && m.enabled) { Stop(m); Send(m, "OnDisable"); }
                }
            }
        }

        static void Stop(MonoBehaviour m)
        {
            foreach (Coroutine c in coroutines) { if (c.owner == m) { c.done = true; } }
        }

        internal static void Destroy(Object o, float t)
        {
            doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t));
        }

        static void EndOfFrame()
        {
            while (true)
            {
                var due = doomed.FirstOrDefault(d => d.Value <= Time.time);
                if (due.Key == null) { break; }
                doomed.Remove(due);
                Kill(due.Key);
            }
        }

        /// <summary>Destroys at once: OnDisable and OnDestroy for what had woken, then it reads as null.</summary>
        static void Kill(Object o)
        {
            if (o.destroyed) { return; }
            var g = o as GameObject;
            var c = o as Component;
            if (c is Transform) { g = c.gameObject; }
            if (g != null)
            {
                GameObject[] tree = g.Tree(true).ToArray();
                if (g.activeInHierarchy) { Activate(g, false); }
                foreach (GameObject x in tree)
                {
                    foreach (Component k in x.comps.ToArray())
                    {
                        var km = k as MonoBehaviour;
                        if (km != null && km.awoken) { Send(km, "OnDestroy"); Stop(km); }
                        k.destroyed = true;
                    }
                    x.destroyed = true;
                    objects.Remove(x);
                }
                if (g.transform.par != null) { g.transform.par.children.Remove(g.transform); }
                return;
            }
            var m = o as MonoBehaviour;
            if (m != null && m.awoken)
            {
                if (m.isActiveAndEnabled) { Stop(m); Send(m, "OnDisable"); }
                Send(m, "OnDestroy");
                Stop(m);
            }
            o.destroyed = true;
            if (c != null && !(c is Transform)) { c.gameObject.comps.Remove(c); }
        }

        /// <summary>Instantiate: copies the object with its components and children, then wakes the copy.</summary>
        internal static Object Clone(Object original, Transform parent, bool posed, Vector3? pos, Quaternion? rot)
        {
            GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (src == null) { Object copy = original.Copy(); copy.name = original.name + "(Clone)"; return copy; }
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(src, map);
            foreach (var pair in map.ToArray())
            {
                var to = pair.Value as Component;
                if (to == null || to is Transform) { continue; }
                if (to is MonoBehaviour && to.GetType().Assembly != typeof(Host).Assembly)
                {
                    for (Type t = to.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    {
                        foreach (FieldInfo f in t.GetFields(All | BindingFlags.DeclaredOnly).Where(Serialized)) { f.SetValue(to, DeepCopy(f.GetValue(pair.Key), map)); }
                    }
                    ((Behaviour)to).on = ((Behaviour)pair.Key).on;
                }
                else
                {
                    for (Type t = to.GetType(); t != typeof(Object); t = t.BaseType)
                    {
                        foreach (FieldInfo f in t.GetFields(All | BindingFlags.DeclaredOnly).Where(f => typeof(Object).IsAssignableFrom(f.FieldType)))
                        {
                            Object v;
                            var old = f.GetValue(to) as Object;
                            if ((object)old != null && map.TryGetValue(old, out v)) { f.SetValue(to, v); }
                        }
                    }
                    to.Cloned();
                }
            }
            root.name = src.name + "(Clone)";
            if (parent != null) { root.transform.SetParent(parent, false); }
            if (posed) { root.transform.position = pos.Value; root.transform.rotation = rot.Value; }
            if (root.activeInHierarchy) { Activate(root, true); }
            return original is GameObject ? root : map[original];
        }

        static bool Serialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)));
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
            map[src] = g;
            g.comps.Clear();
            foreach (Component c in src.comps)
            {
                Component k = c is MonoBehaviour && c.GetType().Assembly != typeof(Host).Assembly ? (Component)Activator.CreateInstance(c.GetType(), true) : (Component)c.Copy();
                k.gameObject = g;
                if (k is MonoBehaviour) { ((MonoBehaviour)k).awoken = ((MonoBehaviour)k).started = false; }
                g.comps.Add(k);
                map[c] = k;
                if (c is Transform) { g.transform = (Transform)k; g.transform.children = new List<Transform>(); g.transform.par = null; }
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cg = CopyTree(child.gameObject, map);
                cg.transform.par = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        static object DeepCopy(object v, Dictionary<Object, Object> map)
        {
            Object o;
            if (v == null || v is string || v.GetType().IsValueType) { return v; }
            if (v is Object) { return map.TryGetValue((Object)v, out o) ? o : v; }
            if (v is Array)
            {
                var a = (Array)((Array)v).Clone();
                for (int i = 0; i < a.Length; i++) { a.SetValue(DeepCopy(a.GetValue(i), map), i); }
                return a;
            }
            if (v is IList && v.GetType().IsGenericType)
            {
                var l = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in (IList)v) { l.Add(DeepCopy(x, map)); }
                return l;
            }
            // A serialized field whose type is not marked serializable ends up null in the copy.
            // Unity does not serialize such a field, so its Instantiate leaves the value set by
            // the new instance's constructor and field initializers.
            if (!v.GetType().IsSerializable) { return null; }
            object n = Activator.CreateInstance(v.GetType(), true);
            // Every instance field of a nested serializable object is copied here, private ones
            // without SerializeField included. Unity's serializer copies only the serialized
            // fields of a nested class.
            foreach (FieldInfo f in v.GetType().GetFields(All)) { f.SetValue(n, DeepCopy(f.GetValue(v), map)); }
            return n;
        }
    }
}
