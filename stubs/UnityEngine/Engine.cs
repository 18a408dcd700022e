// Stand-in for the Unity player: the loaded scene, the frame loop, messages, invokes, coroutines, triggers and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        internal class Timer
        {
            public readonly MonoBehaviour owner;
            public readonly string method;
            public readonly IEnumerator routine;
            public double due;
            public readonly float every;

            public Timer(MonoBehaviour owner, string method, IEnumerator routine, float delay, float every)
            {
                this.owner = owner;
                this.method = method;
                this.routine = routine;
                this.due = time + delay;
                this.every = every;
            }
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<KeyValuePair<GameObject, double>> destroys = new List<KeyValuePair<GameObject, double>>();
        internal static double time;
        internal static string nextScene;
        internal static KeyCode? key;
        internal static bool mouseDown;
        static GameObject clicked;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static string SceneName { get; private set; }

        // 上一帧结束时加载了新场景
        public static bool SceneLoaded { get; private set; }

        // 场景中激活的物体, 父物体在前, 按创建顺序
        public static List<GameObject> Active()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in roots)
            {
                Collect(root, list);
            }
            return list;
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            if (go.activeSelf)
            {
                list.Add(go);
                foreach (Transform child in go.GetComponent<Transform>().children)
                {
                    Collect(child.gameObject, list);
                }
            }
        }

        internal static bool InScene(GameObject go)
        {
            Transform t = go.GetComponent<Transform>();
            while (t.parent != null)
            {
                t = t.parent;
            }
            return roots.Contains(t.gameObject);
        }

        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            }
            foreach (Transform child in go.GetComponent<Transform>().children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        /// <summary>
        /// Each call is one frame of 0.02 seconds scaled by timeScale. FixedUpdate runs exactly
        /// once per frame while timeScale is above 0, whereas Unity runs it on its own fixed
        /// timestep, which can mean zero or several calls in one frame.
        /// </summary>
        public static void Frame()
        {
            time += Time.deltaTime;
            SceneLoaded = false;
            // Behaviours here have no enabled flag, so Start and Update reach every script on an
            // active object. In Unity a disabled script gets neither.
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            if (Time.timeScale > 0)
            {
                Call("FixedUpdate");
                Triggers();
            }
            if (clicked != null)
            {
                UIEventListener listener = clicked.GetComponent<UIEventListener>();
                if (listener != null && listener.onClick != null)
                {
                    Guard(() => listener.onClick(clicked), clicked.name + ".onClick");
                }
                clicked = null;
            }
            Call("Update");
            foreach (Timer t in timers.ToArray())
            {
                if (timers.Contains(t) && t.due <= time + 1e-6)
                {
                    if (t.routine != null)
                    {
                        Resume(t);
                    }
                    else
                    {
                        if (t.every >= 0)
                        {
                            t.due += t.every;
                        }
                        else
                        {
                            timers.Remove(t);
                        }
                        Send(t.owner, t.method);
                    }
                }
            }
            key = null;
            mouseDown = false;
            foreach (KeyValuePair<GameObject, double> d in destroys.ToArray())
            {
                if (d.Value <= time + 1e-6)
                {
                    destroys.Remove(d);
                    Remove(d.Key);
                }
            }
            if (nextScene != null)
            {
                Load();
            }
        }

        public static void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        // 点击: 鼠标按下一帧, 有启用碰撞体的同名激活物体才收到 onClick; 同名的取最上层(最后创建)的
        public static bool Click(string name)
        {
            clicked = Active().FindLast(go => go.name == name && go.GetComponent<BoxCollider>() != null && go.GetComponent<BoxCollider>().enabled);
            bool found = clicked != null;
            mouseDown = true;
            Frame();
            return found;
        }

        public static void Press(KeyCode pressed)
        {
            key = pressed;
            Frame();
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in Active())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour b)
                    {
                        list.Add(b);
                    }
                }
            }
            return list;
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.gameObject.activeInHierarchy)
                {
                    Send(b, message);
                }
            }
        }

        /// <summary>
        /// Only OnTriggerEnter is sent, never OnTriggerStay or OnTriggerExit. Any two enabled boxes
        /// count here, while Unity also needs a Rigidbody and a trigger collider.
        /// </summary>
        static void Triggers()
        {
            List<BoxCollider> boxes = new List<BoxCollider>();
            foreach (GameObject go in Active())
            {
                BoxCollider box = go.GetComponent<BoxCollider>();
                if (box != null && box.enabled)
                {
                    boxes.Add(box);
                }
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if (Overlap(boxes[i], boxes[j]))
                    {
                        now.Add((boxes[i], boxes[j]));
                        now.Add((boxes[j], boxes[i]));
                        if (!touching.Contains((boxes[i], boxes[j])))
                        {
                            entered.Add((boxes[i], boxes[j]));
                        }
                    }
                }
            }
            touching = now;
            foreach ((Collider a, Collider b) in entered)
            {
                SendAll(a.gameObject, "OnTriggerEnter", b);
                SendAll(b.gameObject, "OnTriggerEnter", a);
            }
        }

        /// <summary>
        /// The test uses only world position and size, so rotation, scale and collider center are
        /// ignored, unlike Unity's BoxCollider. Example: two boxes of size 40 overlap when their
        /// centres are less than 40 apart on every axis.
        /// </summary>
        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 d = a.GetComponent<Transform>().position - b.GetComponent<Transform>().position;
            Vector3 s = (a.size + b.size) * 0.5f;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }

        static void SendAll(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour)
                {
                    Send(c, message, arg);
                }
            }
        }

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            MethodInfo found;
            if (!methods.TryGetValue((type, name, parameters), out found))
            {
                found = Array.Find(type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
                    m => m.Name == name && m.GetParameters().Length == parameters);
                methods[(type, name, parameters)] = found;
            }
            return found;
        }

        static void Send(object target, string message, params object[] args)
        {
            MethodInfo m = Method(target.GetType(), message, args.Length);
            if (m != null)
            {
                Guard(() => m.Invoke(target, args), target.GetType().Name + "." + message);
            }
        }

        // 与 Unity 一样: 脚本抛出的异常记入日志, 游戏继续
        static void Guard(Action action, string where)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException ? e.InnerException : e;
                Console.WriteLine(inner.GetType().Name + " in " + where + ": " + inner.Message);
            }
        }

        internal static void Resume(Timer t)
        {
            bool more = false;
            Guard(() => more = t.routine.MoveNext(), t.owner.GetType().Name + "." + t.method);
            if (!more)
            {
                timers.Remove(t);
                return;
            }
            WaitForSeconds wait = t.routine.Current as WaitForSeconds;
            t.due = time + (wait == null ? 0 : wait.seconds);
            if (!timers.Contains(t))
            {
                timers.Add(t);
            }
        }

        static void Remove(GameObject go)
        {
            Transform t = go.GetComponent<Transform>();
            if (t.parent != null)
            {
                t.parent.children.Remove(t);
            }
            roots.Remove(go);
            timers.RemoveAll(timer => !InScene(timer.owner.gameObject));
        }

        static void Load()
        {
            string scene = nextScene;
            nextScene = null;
            roots.Clear();
            timers.Clear();
            destroys.Clear();
            touching.Clear();
            Scenes.Build(scene);
            SceneName = scene;
            SceneLoaded = true;
            foreach (GameObject root in roots.ToArray())
            {
                Wake(root);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime
        {
            get { return Engine.FrameTime * timeScale; }
        }
    }

    /// <summary>
    /// Only these two keys exist here, and their values match Unity's.
    /// </summary>
    public enum KeyCode
    {
        Space = 32,
        A = 97,
    }

    public static class Input
    {
        /// <summary>
        /// Always 0 here, while Unity reports the current touches.
        /// </summary>
        public static int touchCount
        {
            get { return 0; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.key == key;
        }

        /// <summary>
        /// Only button 0 can be down here, so any other button always gives false.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && Engine.mouseDown;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // 在本帧结束时加载
        public static void LoadScene(string sceneName)
        {
            Engine.nextScene = sceneName;
        }
    }
}
