// Stand-in for the Unity engine: one running player (its scene objects, Time, PlayerPrefs), its frame loop,
// scene loading, deferred Destroy, Instantiate's copy of a hierarchy, 2D trigger contacts and the calls into
// scripts by message name, where an exception is printed once and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Runtime
    {
        /// <summary>The player whose frame runs, or whose commands are taken, now.</summary>
        public static Runtime Current;
        /// <summary>Scene builders by name; the example fills it, as Unity's build settings list the scenes.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static TextWriter Out = Console.Out;

        public readonly int Number;
        public string SceneName { get; private set; }
        public float time;
        /// <summary>
        /// Time moves on by this fixed step every frame. Unity's deltaTime follows the real length
        /// of each frame.
        /// </summary>
        public float deltaTime = 0.02f;
        internal readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        internal readonly List<GameObject> objects = new List<GameObject>();
        internal bool loading;
        string sceneToLoad;
        readonly List<(float at, Object obj)> doomed = new List<(float, Object)>();
        readonly HashSet<string> reported = new HashSet<string>();
        HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Hooks for the Photon stand-in: messages arrive at a frame's start, views are sent at its end.</summary>
        public event Action FrameStarted, FrameEnded;
        public event Action<string> SceneLoaded;

        public Runtime(int number) { Number = number; }

        public void Log(string text) => Out.WriteLine($"[{Number}] {text}");

        public IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed);

        /// <summary>Loads a scene at once, as the player does at its start.</summary>
        public void Start(string scene)
        {
            Current = this;
            Load(scene);
        }

        public void RequestLoad(string scene) => sceneToLoad = scene;

        public void Frame()
        {
            Current = this;
            // A scene asked for in the last frame, or by a click between frames, is built before this frame runs,
            // after what that click destroyed, as at the end of the frame the click ran in.
            if (sceneToLoad != null)
            {
                Bury();
                string scene = sceneToLoad;
                sceneToLoad = null;
                Load(scene);
            }
            FrameStarted?.Invoke();
            GameObject[] frame = Live().ToArray();
            foreach (MonoBehaviour mb in Behaviours(frame))
                if (!mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            Triggers();
            foreach (MonoBehaviour mb in Behaviours(frame))
                if (mb.started) Call(mb, "Update");
            foreach (MonoBehaviour mb in Behaviours(frame))
                foreach (MonoBehaviour.Invocation call in mb.invocations.ToArray())
                    if (time >= call.next)
                    {
                        call.next += call.rate;
                        Call(mb, call.method);
                    }
            FrameEnded?.Invoke();
            Bury();
            time += deltaTime;
        }

        void Bury()
        {
            foreach (var d in doomed.Where(d => d.at <= time).ToList())
            {
                doomed.Remove(d);
                Kill(d.obj);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours(IEnumerable<GameObject> gos)
        {
            foreach (GameObject go in gos)
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                    if (!go.destroyed && !mb.destroyed && go.activeInHierarchy) yield return mb;
        }

        void Load(string scene)
        {
            Log("scene " + scene);
            foreach (GameObject root in Live().Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) Kill(root);
            touching.Clear();
            int first = objects.Count;
            loading = true;
            SceneName = scene;
            try { Scenes[scene](); }
            finally { loading = false; }
            foreach (GameObject go in objects.Skip(first).ToList())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) Wake(mb);
            SceneLoaded?.Invoke(scene);
        }

        internal void DestroyLater(Object obj, float delay) => doomed.Add((time + delay, obj));

        /// <summary>
        /// Only OnDisable is called here, and only on active objects, and a removed component gets
        /// no OnDisable at all. Unity calls OnDisable and also OnDestroy on each script it
        /// destroys, and this stub never calls OnDestroy.
        /// </summary>
        internal void Kill(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (GameObject g in go.transform.Hierarchy().ToList())
                {
                    if (g.activeInHierarchy)
                        foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
                            Call(mb, "OnDisable");
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        internal void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            Call(mb, "OnEnable");
        }

        // ---- calls into scripts ----

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly object none = new object();

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a script's method by name, whatever its access, as Unity's messages do.</summary>
        internal void Call(MonoBehaviour mb, string name) => Call(mb, name, none);
        internal void Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) return;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg == none ? null : arg };
            Guard(mb.GetType().Name + "." + name, () => m.Invoke(mb, args));
        }

        /// <summary>Runs a script's code; an exception is printed once for its place and the frame goes on.</summary>
        public static void Guard(string where, Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim() ?? "";
                Runtime r = Current;
                if (r == null || r.reported.Add(where + e.GetType() + e.Message + at))
                    (r != null ? (Action<string>)r.Log : Out.WriteLine)($"{e.GetType().Name}: {e.Message} ({where}) {at}");
            }
        }

        // ---- triggers ----

        void Triggers()
        {
            List<Collider2D> colliders = Live().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.GetComponents<Collider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Any two overlapping colliders on different objects count here, with no check
                    // of isTrigger or of a Rigidbody2D as Unity requires. Only OnTriggerEnter2D is
                    // sent, never Stay or Exit.
                    if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) entered.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in entered)
            {
                Enter(a, b);
                Enter(b, a);
            }
        }

        void Enter(Collider2D self, Collider2D other)
        {
            if (!self || !other || !self.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour mb in self.gameObject.GetComponents<MonoBehaviour>())
                Call(mb, "OnTriggerEnter2D", other);
        }

        // ---- Instantiate ----

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Runtime world = Current;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(GameObject from, GameObject to)>();
            foreach (GameObject from in source.transform.Hierarchy())
            {
                var to = new GameObject(from.name, world) { tag = from.tag };
                if (from.transform is RectTransform) to.transform.ToRect();
                if (!from.activeSelf) to.SetActive(false);
                map[from] = to;
                map[from.transform] = to.transform;
                foreach (Component c in from.components.Where(c => !(c is Transform)))
                {
                    var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    to.Attach(copy);
                    map[c] = copy;
                }
                pairs.Add((from, to));
            }
            foreach (var (from, to) in pairs)
            {
                Transform f = from.transform, t = to.transform;
                t.localPos = f.localPos;
                t.localRot = f.localRot;
                t.scale = f.scale;
                if (from != source)
                {
                    t.parentTransform = (Transform)map[f.parent];
                    t.parentTransform.children.Add(t);
                }
                foreach (Component c in from.components.Where(c => !(c is Transform)))
                    CopyFields(c, map[c], map);
            }
            GameObject root = (GameObject)map[source];
            root.name = source.name + "(Clone)";
            root.transform.localPos = position ?? source.transform.position;
            root.transform.localRot = rotation ?? source.transform.rotation;
            if (world != null)
                foreach (GameObject go in root.transform.Hierarchy().ToList())
                    if (go.activeInHierarchy)
                        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) world.Wake(mb);
            return (T)map[original];
        }

        static readonly Assembly engine = typeof(Object).Assembly;

        /// <summary>What Unity serializes: public fields of scripts; every field of an engine part.</summary>
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            // Private fields marked SerializeField are not copied here. Unity serializes those
            // script fields along with the public ones.
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || t.Assembly == engine))
                        yield return f;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
                f.SetValue(to, Map(f.GetValue(from), map));
        }

        /// <summary>References inside the copied hierarchy point at the copies; lists, arrays and serializable parts are copied.</summary>
        static object Map(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            switch (value)
            {
                case Object _:
                    return value;
                case Array array:
                    Array arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) arrayCopy.SetValue(Map(array.GetValue(i), map), i);
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType:
                    var listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) listCopy.Add(Map(item, map));
                    return listCopy;
                case Delegate d:
                    return Delegate.Combine(d.GetInvocationList()
                        .Select(i => i.Target is Object && map.TryGetValue(i.Target, out object target) ? Delegate.CreateDelegate(d.GetType(), target, i.Method) : i).ToArray());
            }
            if ((value.GetType().Attributes & TypeAttributes.Serializable) == 0) return value;
            object copy = Activator.CreateInstance(value.GetType(), true);
            map[value] = copy;
            CopyFields(value, copy, map);
            return copy;
        }
    }
}
