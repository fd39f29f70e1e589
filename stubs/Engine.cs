// Stand-in for Unity's engine core (UnityEngine): objects, components, transforms, messages and the
// frame loop that the host drives. Plain: only what the scripts and the host call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;

        public int GetInstanceID() { return id; }

        /// <summary>
        /// A Component here fails the cast to GameObject and throws, unlike Unity, which accepts
        /// components in DontDestroyOnLoad and Destroy. Destroy here also takes effect at once,
        /// whereas Unity destroys after the current Update loop.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }

        public static void Destroy(Object obj) { ((GameObject)obj).destroyed = true; }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        internal bool kept, destroyed;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating sends nothing, unlike Unity, which sends OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Engine.Enable(this);
        }

        public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// No Awake or OnEnable is sent here, even on an active object, unlike Unity. A component
        /// added after its object was enabled gets Awake only when the object is enabled again, and
        /// its Start waits for that Awake.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here; Unity throws instead.
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Engine.time + time)); }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localEulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 p = position, e = eulerAngles, s = lossyScale;
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                position = p;
                eulerAngles = e;
                localScale = _parent == null ? s : Div(s, _parent.lossyScale);
            }
        }

        public Vector3 lossyScale => _parent == null ? localScale : Mul(_parent.lossyScale, localScale);

        public Vector3 position
        {
            // Only the z angle turns positions here, unlike Unity, which applies the full 3D
            // rotation.
            get => _parent == null ? localPosition : _parent.position + Turn(Mul(_parent.lossyScale, localPosition), _parent.eulerAngles.z);
            set => localPosition = _parent == null ? value : Div(Turn(value - _parent.position, -_parent.eulerAngles.z), _parent.lossyScale);
        }

        public Vector3 eulerAngles
        {
            get => _parent == null ? localEulerAngles : _parent.eulerAngles + localEulerAngles;
            set => localEulerAngles = _parent == null ? value : value - _parent.eulerAngles;
        }

        public void Rotate(Vector3 eulers) { localEulerAngles = localEulerAngles + eulers; }

        public void Translate(Vector3 translation) { position = position + Turn(translation, eulerAngles.z); }

        static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

        static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? a.x : a.x / b.x, b.y == 0 ? a.y : a.y / b.y, b.z == 0 ? a.z : a.z / b.z);
        }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }
    }

    /// <summary>
    /// The player loop that the host runs: scene loads, lifecycle messages and frames.
    /// </summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour mb, string name, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static List<Action> later = new List<Action>();
        internal static string pending;
        internal static float time;
        static bool building;

        public static void Say(string line) { Console.WriteLine(line); }

        public static void Later(Action action) { later.Add(action); }

        public static void Load(string scene)
        {
            pending = null;
            foreach (var o in objects.Where(o => !Kept(o))) o.destroyed = true;
            objects.RemoveAll(o => o.destroyed);
            invokes.RemoveAll(i => i.mb.gameObject.destroyed);
            int first = objects.Count;
            building = true;
            scenes[scene]();
            building = false;
            Say("scene " + scene);
            foreach (var o in objects.Skip(first).Where(o => o.transform.parent == null).ToList()) Enable(o);
        }

        /// <summary>
        /// Builds an object with no messages and leaves it inactive, as a prefab instance is.
        /// </summary>
        internal static GameObject Build(Func<GameObject> make)
        {
            building = true;
            var go = make();
            go.SetActive(false);
            building = false;
            return go;
        }

        public static void Frame()
        {
            time += Time.deltaTime;
            var calls = later;
            later = new List<Action>();
            calls.ForEach(a => a());
            StartAll();
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs exactly once per frame here, unlike Unity, which runs it on a
                // fixed timestep, zero or more times per frame.
                Call("FixedUpdate");
                Physics2D.Step();
            }
            StartAll();
            Call("Update");
            foreach (var i in invokes.Where(i => i.at <= time + 1e-4f).ToList())
            {
                invokes.Remove(i);
                if (i.mb.gameObject.activeInHierarchy) Send(i.mb, i.name);
            }
            LeanTween.Update();
            Camera.See();
            Input.Clear();
            if (pending == null) return;
            var scene = pending;
            pending = null;
            Load(scene);
        }

        internal static void Enable(GameObject go)
        {
            if (building) return;
            foreach (var mb in Behaviours(go).ToList())
            {
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Send(mb, "Awake");
                }
                if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
            }
        }

        internal static void SendAll(GameObject go, string name, params object[] args)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (go.activeInHierarchy && mb.enabled) Send(mb, name, args);
        }

        static Transform Root(GameObject o) { var t = o.transform; while (t.parent != null) t = t.parent; return t; }

        static bool Kept(GameObject o) => Root(o).gameObject.kept;

        static IEnumerable<MonoBehaviour> Behaviours(GameObject go)
        {
            if (!go.activeInHierarchy) return Enumerable.Empty<MonoBehaviour>();
            return go.components.OfType<MonoBehaviour>().Concat(go.transform.children.ToList().SelectMany(t => Behaviours(t.gameObject)));
        }

        internal static List<T> Active<T>() where T : Component
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        static void StartAll()
        {
            foreach (var mb in Active<MonoBehaviour>().Where(mb => mb.awoken && !mb.started && mb.enabled))
            {
                mb.started = true;
                Send(mb, "Start");
            }
        }

        static void Call(string name)
        {
            foreach (var mb in Active<MonoBehaviour>())
                if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, name);
        }

        static void Send(MonoBehaviour mb, string name, params object[] args)
        {
            var m = mb.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
