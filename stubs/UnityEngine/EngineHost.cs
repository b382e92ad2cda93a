// Stand-in for the engine's player loop: the host that steps frames, loads scenes, delivers triggers, collisions and input.
// Its public members are host-only calls, used by example/ and tests/ alone.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 0.02f;
        public static readonly List<string> Messages = new List<string>();
        public static readonly List<string> Errors = new List<string>();

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static List<Action> nextFrame = new List<Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static string pendingScene;
        internal static bool loading;
        internal static string activeScene = string.Empty;

        /// <summary>
        /// Puts the platform back to Android and isEditor to false, whatever machine runs the host;
        /// Unity's Application reports the real platform.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject g in roots.ToList())
                MarkDestroyed(g);
            roots.Clear();
            destroys.Clear();
            scenes.Clear();
            resources.Clear();
            nextFrame.Clear();
            Messages.Clear();
            Errors.Clear();
            pendingScene = null;
            PlayerPrefs.DeleteAll();
            Input.Reset();
            Time.Reset();
            Application.platform = RuntimePlatform.Android;
            Application.isEditor = false;
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static void RegisterResource(string path, Object asset) => resources[path] = asset;
        public static GameObject CreatePrefab(string name) => new GameObject(name, true);
        public static void NextFrame(Action action) => nextFrame.Add(action);
        public static void PressKey(KeyCode key) => Input.pending.Add(key);
        public static void SetAxis(string name, float value) => Input.axes[name] = value;

        public static void Print(string line)
        {
            Messages.Add(line);
            Console.WriteLine(line);
        }

        internal static void Error(Exception e, Object context)
        {
            if (e is TargetInvocationException t && t.InnerException != null)
                e = t.InnerException;
            Errors.Add(e.ToString());
            Console.Error.WriteLine("[error] " + (context != null ? context.name + ": " : string.Empty) + e);
        }

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
                Step();
        }

        /// <summary>
        /// Each frame runs queued NextFrame actions, Start for scripts not yet started, one
        /// FixedUpdate if timeScale is above zero, Update, coroutines, LateUpdate, due destroys,
        /// then any requested scene load; Unity runs FixedUpdate zero or more times per frame by
        /// the fixed timestep, not exactly once.
        /// </summary>
        static void Step()
        {
            Time.Advance();
            Input.BeginFrame();
            List<Action> actions = nextFrame;
            nextFrame = new List<Action>();
            foreach (Action a in actions)
                Guard(a, null);
            // Scripts are called in hierarchy order, roots in the order they were added and
            // children depth first; Unity leaves the order across scripts undefined without
            // execution-order settings.
            List<MonoBehaviour> all = Components(true).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour m in all)
                if (!m.started && m.awoken && m.isActiveAndEnabled)
                {
                    m.started = true;
                    Send(m, "Start");
                }
            if (Time.timeScale > 0)
                Run(all, "FixedUpdate");
            Run(all, "Update");
            foreach (MonoBehaviour m in all)
                foreach (Coroutine c in m.routines.ToList())
                {
                    if (c.done)
                        m.routines.Remove(c);
                    else if (c.Ready && m.gameObject.activeInHierarchy)
                        c.Step();
                }
            Run(all, "LateUpdate");
            DestroyDue();
            if (pendingScene != null)
                LoadNow();
        }

        static void DestroyDue()
        {
            foreach (var d in destroys.Where(d => d.Value <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
        }

        static void Run(List<MonoBehaviour> all, string message)
        {
            foreach (MonoBehaviour m in all)
                if (m.started && m.isActiveAndEnabled)
                    Send(m, message);
        }

        static void Guard(Action a, Object context)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                Error(e, context);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name);
                methods[key] = m;
            }
            return m;
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), message);
            if (m == null || c.destroyed)
                return;
            Guard(() =>
            {
                object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
                if (r is System.Collections.IEnumerator e && c is MonoBehaviour mb)
                    mb.StartCoroutine(e);
            }, c);
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour m) || m.awoken)
                return;
            m.awoken = true;
            Send(m, "Awake");
            if (m.enabled && m.go.activeInHierarchy)
                Send(m, "OnEnable");
        }

        internal static IEnumerable<GameObject> Walk(GameObject g, bool includeInactive)
        {
            if (g.destroyed || (!includeInactive && !g.activeInHierarchy))
                yield break;
            yield return g;
            foreach (Transform t in g.transform.children.ToList())
                foreach (GameObject c in Walk(t.gameObject, includeInactive))
                    yield return c;
        }

        internal static IEnumerable<GameObject> Objects(bool activeOnly) => roots.ToList().SelectMany(r => Walk(r, !activeOnly));
        internal static IEnumerable<Component> Components(bool activeOnly) => Objects(activeOnly).SelectMany(g => g.components.ToList()).Where(c => !c.destroyed);

        internal static void ActivationChanged(GameObject g, bool nowActive)
        {
            if (loading)
                return;
            foreach (GameObject o in Affected(g).ToList())
            {
                foreach (MonoBehaviour m in o.components.OfType<MonoBehaviour>().ToList())
                {
                    if (nowActive)
                    {
                        if (!m.awoken)
                            Awaken(m);
                        else if (m.enabled)
                            Send(m, "OnEnable");
                    }
                    else
                    {
                        if (m.awoken && m.enabled)
                            Send(m, "OnDisable");
                        m.Stop(c => true);
                    }
                }
            }
        }

        static IEnumerable<GameObject> Affected(GameObject g)
        {
            yield return g;
            foreach (Transform t in g.transform.children.ToList())
                if (t.gameObject.activeSelf)
                    foreach (GameObject o in Affected(t.gameObject))
                        yield return o;
        }

        internal static void Attach(GameObject g, Transform parent)
        {
            bool was = g.activeInHierarchy;
            Transform t = g.transform;
            if (t.parentRef != null)
                t.parentRef.children.Remove(t);
            else
                roots.Remove(g);
            t.parentRef = parent;
            if (parent != null)
            {
                parent.children.Add(t);
            }
            else
            {
                g.detached = false;
                roots.Add(g);
            }
            if (was != g.activeInHierarchy)
                ActivationChanged(g, !was);
        }

        internal static void MakeRect(GameObject g)
        {
            Transform old = g.transformRef;
            if (old is RectTransform)
                return;
            var r = new RectTransform { gameObject = g, parentRef = old.parentRef, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
            r.children.AddRange(old.children);
            foreach (Transform c in r.children)
                c.parentRef = r;
            if (old.parentRef != null)
                old.parentRef.children[old.parentRef.children.IndexOf(old)] = r;
            g.components[g.components.IndexOf(old)] = r;
            g.transformRef = r;
        }

        internal static void ScheduleDestroy(Object obj, float t) => destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            // A Transform passes none of the branches below and is left untouched, whereas Unity
            // refuses to destroy one and logs an error.
            if (obj is GameObject g)
            {
                if (g.activeInHierarchy)
                    ActivationChanged(g, false);
                foreach (MonoBehaviour m in Walk(g, true).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(m => m.awoken).ToList())
                    Send(m, "OnDestroy");
                if (g.transform.parentRef != null)
                    g.transform.parentRef.children.Remove(g.transform);
                roots.Remove(g);
                MarkDestroyed(g);
            }
            else if (obj is Component c && !(obj is Transform))
            {
                if (c is MonoBehaviour m)
                {
                    if (m.awoken && m.isActiveAndEnabled)
                        Send(m, "OnDisable");
                    m.Stop(x => true);
                    if (m.awoken)
                        Send(m, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else if (!(obj is Component))
            {
                obj.destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject g)
        {
            foreach (GameObject o in Walk(g, true).ToList())
            {
                o.destroyed = true;
                foreach (Component c in o.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour m)
                        m.Stop(x => true);
                }
            }
        }

        internal static void RequestScene(string name) => pendingScene = name;

        static void LoadNow()
        {
            string name = pendingScene;
            pendingScene = null;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered.");
                return;
            }
            foreach (GameObject g in roots.Where(r => !r.dontDestroy).ToList())
                DestroyNow(g);
            activeScene = name;
            var before = new HashSet<GameObject>(roots);
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject g in roots.Where(r => !before.Contains(r)).ToList().SelectMany(r => Walk(r, false)).ToList())
                foreach (Component c in g.components.ToList())
                    if (g.activeInHierarchy)
                        Awaken(c);
            // A copy destroyed in Awake or OnEnable is gone before the scene's Start calls.
            DestroyDue();
        }

        public static void Trigger(string phase, GameObject a, GameObject b)
        {
            string message = "OnTrigger" + char.ToUpper(phase[0]) + phase.Substring(1).ToLower();
            Collider ca = ColliderOf(a), cb = ColliderOf(b);
            foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>())
                Send(m, message, cb);
            foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour>())
                Send(m, message, ca);
        }

        public static void Collide(GameObject a, GameObject b, Vector3 relativeVelocity)
        {
            foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>())
                Send(m, "OnCollisionEnter", new Collision(b, ColliderOf(b), relativeVelocity));
            foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour>())
                Send(m, "OnCollisionEnter", new Collision(a, ColliderOf(a), relativeVelocity));
        }

        /// <summary>
        /// An object without a Collider gets a BoxCollider added so the message has one to pass; in
        /// Unity an object without a collider takes part in no trigger or collision.
        /// </summary>
        static Collider ColliderOf(GameObject g) => g.GetComponent<Collider>() ?? g.AddComponent<BoxCollider>();

        internal static GameObject CloneHierarchy(GameObject src, Dictionary<Object, Object> map)
        {
            var pairs = new List<KeyValuePair<GameObject, GameObject>>();
            GameObject root = CloneObjects(src, null, map, pairs);
            foreach (var p in pairs)
                foreach (Component c in p.Key.components.Where(c => !c.destroyed && !(c is Transform)))
                {
                    Component copy = c is MonoBehaviour && c.GetType().Assembly != typeof(EngineHost).Assembly
                        ? (Component)Activator.CreateInstance(c.GetType(), true)
                        : (Component)CloneAsset(c);
                    copy.gameObject = p.Value;
                    p.Value.components.Add(copy);
                    map[c] = copy;
                }
            foreach (var p in pairs)
                foreach (Component c in p.Key.components.Where(c => !c.destroyed && !(c is Transform)))
                    CopyFields(c, (Component)map[c], map);
            return root;
        }

        static GameObject CloneObjects(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<GameObject, GameObject>> pairs)
        {
            var g = new GameObject(src.name, true) { tag = src.tag, layer = src.layer, active = src.active };
            if (src.transform is RectTransform sr)
            {
                MakeRect(g);
                ((RectTransform)g.transform).sizeDelta = sr.sizeDelta;
            }
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            if (parent != null)
            {
                g.detached = false;
                g.transform.parentRef = parent;
                parent.children.Add(g.transform);
            }
            map[src] = g;
            map[src.transform] = g.transform;
            pairs.Add(new KeyValuePair<GameObject, GameObject>(src, g));
            foreach (Transform t in src.transform.children)
                CloneObjects(t.gameObject, g.transform, map, pairs);
            return g;
        }

        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object CloneAsset(Object o)
        {
            var copy = (Object)memberwise.Invoke(o, null);
            typeof(Object).GetField("id", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, ++nextCloneId + 1000000000);
            if (copy is MonoBehaviour m)
                typeof(MonoBehaviour).GetField("routines", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(m, new List<Coroutine>());
            if (!(o is Component))
                copy.name = o.name + "(Clone)";
            return copy;
        }
        static int nextCloneId;

        // Game scripts get their public and [SerializeField] fields copied, the engine's own components all fields;
        // references into the cloned hierarchy point at the clones and events get their own listener lists.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engine = from.GetType().Assembly == typeof(EngineHost).Assembly;
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                        continue;
                    if (f.IsInitOnly && !engine)
                        continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            if (from is Behaviour b)
                ((Behaviour)to).enabledState = b.enabledState;
            if (to is MonoBehaviour m)
            {
                m.awoken = false;
                m.started = false;
            }
            to.destroyed = false;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o)
                return map.TryGetValue(o, out Object c) ? c : o;
            if (v is Events.UnityEventBase e)
                return e.Copy();
            if (v is Array a && !(v is string))
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            // Any other value, such as a List<T> or an instance of a [Serializable] class, is
            // shared with the source by reference, and the object references in it are not
            // remapped; Unity gives the clone its own serialized copy, pointing at the clones.
            return v;
        }
    }
}
