// The host's part of Unity, for the example and the tests (no Unity member): registers the scenes
// in build order, loads them, runs frames, and takes key presses and clicks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<Action> Scenes = new List<Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static int scene;
        internal static int? pending;
        static bool loading;
        static float time, fixedTime;
        static int frame;
        static readonly List<Routine> routines = new List<Routine>();
        static List<(Collider, Collider)> contacts = new List<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
            public int frame;
            public bool endOfFrame;
        }

        // Every object of the scene is made, then each behaviour gets Awake and OnEnable, then
        // sceneLoaded is raised.
        public static void Load(int index)
        {
            foreach (var root in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
            {
                Remove(root);
            }
            loading = true;
            pending = null;
            scene = index;
            int first = objects.Count;
            Scenes[index]();
            loading = false;
            foreach (var o in objects.Skip(first).ToList())
            {
                Refresh(o);
            }
            SceneManager.Loaded(index);
        }

        public static void Frame()
        {
            frame++;
            Each("Start");
            Time.deltaTime = Time.fixedDeltaTime;
            for (fixedTime += Time.fixedDeltaTime * Time.timeScale; fixedTime > Time.fixedDeltaTime - 1e-4f; fixedTime -= Time.fixedDeltaTime)
            {
                Each("FixedUpdate");
                Triggers();
            }
            // Each frame lasts exactly fixedDeltaTime scaled by timeScale, so one fixed step runs
            // per frame at timeScale 1; Unity's frames follow real time and vary in length.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            time += Time.deltaTime;
            Each("Update");
            Resume(false);
            Each("LateUpdate");
            Resume(true);
            foreach (var obj in doomed.ToList())
            {
                Remove(obj);
            }
            doomed.Clear();
            down.Clear();
            up.Clear();
            if (pending != null)
            {
                Load(pending.Value);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.fixedDeltaTime); i++)
            {
                Frame();
            }
        }

        public static void Press(KeyCode key) => down.Add(key);

        public static void Release(KeyCode key) => up.Add(key);

        /// <summary>
        /// Unity raises OnMouseDown only for a mouse press over the object's collider; here it is
        /// sent straight to the object, collider or not.
        /// </summary>
        public static void Click(GameObject target) => target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);

        // Finds inactive objects too.
        public static GameObject Find(string name) => objects.FirstOrDefault(o => o.name == name);

        // Each live behaviour that has started, or with Start, each that has not.
        static void Each(string message)
        {
            var all = objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());
            foreach (var b in all.Where(b => b.live && b.started != (message == "Start")))
            {
                b.started = true;
                Call(b, message);
            }
        }

        // Awake once the object is active, then OnEnable or OnDisable as the behaviour turns on or off.
        internal static void Refresh(GameObject target)
        {
            if (loading)
            {
                return;
            }
            foreach (var o in target.Subtree().ToList())
            {
                foreach (var b in o.components.OfType<MonoBehaviour>().ToList())
                {
                    if (o.activeInHierarchy && !b.awoken)
                    {
                        b.awoken = true;
                        Call(b, "Awake");
                    }
                    bool on = b.awoken && b.enabled && o.activeInHierarchy && !b.destroyed;
                    if (on != b.live)
                    {
                        b.live = on;
                        Call(b, on ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }

        static void Remove(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            var go = obj as GameObject;
            if (go != null)
            {
                foreach (var child in go.transform.children.ToList())
                {
                    Remove(child.gameObject);
                }
                foreach (var component in go.components.ToList())
                {
                    Remove(component);
                }
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else
            {
                var b = obj as MonoBehaviour;
                if (b != null && b.live)
                {
                    b.live = false;
                    Call(b, "OnDisable");
                }
                if (b != null && b.awoken)
                {
                    Call(b, "OnDestroy");
                }
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
            obj.destroyed = true;
        }

        internal static void Send(IEnumerable<GameObject> targets, string method, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var b in targets.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                received |= Call(b, method, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.Log("SendMessage " + method + " has no receiver!");
            }
        }

        // Calls a method of 0 or 1 parameters by name, converting the value to the parameter's type;
        // an exception is logged and the frame goes on, as in Unity.
        static bool Call(MonoBehaviour b, string name, object value = null)
        {
            MethodInfo method;
            if (!methods.TryGetValue((b.GetType(), name), out method))
            {
                method = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length < 2);
                methods[(b.GetType(), name)] = method;
            }
            if (method == null)
            {
                return false;
            }
            var parameters = method.GetParameters();
            try
            {
                if (parameters.Length == 1 && value != null && !parameters[0].ParameterType.IsInstanceOfType(value))
                {
                    value = Convert.ChangeType(value, parameters[0].ParameterType, CultureInfo.InvariantCulture);
                }
                method.Invoke(b, parameters.Length == 0 ? null : new[] { value });
            }
            catch (Exception e)
            {
                Debug.Log(e.InnerException ?? e);
            }
            return true;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var r in routines.ToList())
            {
                if (r.endOfFrame == endOfFrame && (endOfFrame || r.frame < frame) && time >= r.until)
                {
                    Step(r);
                }
            }
        }

        static void Step(Routine r)
        {
            bool more = !r.owner.destroyed && r.owner.gameObject.activeInHierarchy;
            r.frame = frame;
            try
            {
                more = more && r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            var wait = r.body.Current as WaitForSeconds;
            r.until = wait == null ? 0 : time + wait.seconds - 1e-4f;
            r.endOfFrame = r.body.Current is WaitForEndOfFrame;
        }

        // Each fixed step: every collider of an object with a Rigidbody against the others, as
        // world-space boxes; both sides get OnTriggerEnter, Stay or Exit.
        static void Triggers()
        {
            // Any enabled box on an active object counts; there is no isTrigger, so overlapping
            // pairs get trigger messages that Unity sends only when one collider is a trigger, and
            // other collider shapes and collision messages are absent.
            var colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
            var now = new List<(Collider, Collider)>();
            foreach (var a in colliders.Where(c => c.GetComponent<Rigidbody>() != null))
            {
                foreach (var b in colliders)
                {
                    if (a.gameObject != b.gameObject && !now.Contains((b, a)) && Overlap(a, b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var pair in now)
            {
                Touch(pair, contacts.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            }
            foreach (var pair in contacts.Except(now).Where(p => colliders.Contains(p.Item1) && colliders.Contains(p.Item2)).ToList())
            {
                Touch(pair, "OnTriggerExit");
            }
            contacts = now;
        }

        static void Touch((Collider, Collider) pair, string message)
        {
            Send(new[] { pair.Item1.gameObject }, message, pair.Item2, SendMessageOptions.DontRequireReceiver);
            Send(new[] { pair.Item2.gameObject }, message, pair.Item1, SendMessageOptions.DontRequireReceiver);
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            // Unity tests the turned boxes themselves; here each is widened to the box aligned
            // with the world axes that holds it, so turned boxes can overlap here where they would
            // not in Unity.
            Vector3 d = a.transform.position - b.transform.position, reach = Extent(a) + Extent(b);
            return Math.Abs(d.x) < reach.x - 1e-3f && Math.Abs(d.y) < reach.y - 1e-3f && Math.Abs(d.z) < reach.z - 1e-3f;
        }

        // Half the size, on each world axis, of the box that holds the turned collider.
        static Vector3 Extent(BoxCollider c)
        {
            Vector3 half = Vector3.Scale(c.size, c.transform.lossyScale) / 2, extent = Vector3.zero;
            foreach (var side in new[] { new Vector3(half.x, 0, 0), new Vector3(0, half.y, 0), new Vector3(0, 0, half.z) })
            {
                Vector3 v = c.transform.rotation * side;
                extent += new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
            }
            return extent;
        }
    }
}
