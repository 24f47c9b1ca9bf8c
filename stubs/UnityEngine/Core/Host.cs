// Host driver for the Unity stand-in, written for this project: it plays the engine's part for the
// example and the tests (the scene, the frame loop, input, the Resources registry, animator state).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Host
    {
        public static event Action Resetting;
        public static List<string> Log = new List<string>();
        public static List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested;

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Transform> assets = new List<Transform>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();
        internal static double time;  // scaled seconds since Reset
        internal static int frame;

        // Empties the scene and the registry and puts every setting back to its default;
        // PlayerPrefs then read dataPath/prefs.json.
        public static void Reset(string dataPath)
        {
            Resetting?.Invoke();
            var all = new List<Transform>(roots);
            all.AddRange(assets);
            foreach (var t in all) Object.DestroyNow(t.gameObject);
            roots.Clear();
            assets.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            registry.Clear();
            Resources.cache.Clear();
            Log.Clear();
            OpenedUrls.Clear();
            QuitRequested = false;
            Input.acceleration = Vector3.zero;
            Input.gyro.enabled = false;
            Input.gyro.attitude = Quaternion.identity;
            Input.mousePosition = Vector3.zero;
            Input.pressed.Clear();
            Input.down.Clear();
            Screen.width = 1080;
            Screen.height = 1920;
            Application.systemLanguage = SystemLanguage.English;
            SystemInfo.deviceModel = "Stand-in";
            Time.timeScale = 1;
            Time.deltaTime = 0;
            time = 0;
            frame = 0;
            Directory.CreateDirectory(dataPath);
            Application.persistentDataPath = dataPath;
            PlayerPrefs.Reload();
        }

        // One frame: Start for new behaviours, Update, coroutines, Invokes, LateUpdate, then Destroys.
        public static void Frame(float dt = 1f / 60f)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;
            Input.down.UnionWith(Input.pressed);
            Input.pressed.Clear();

            for (bool any = true; any;)
            {
                any = false;
                foreach (var b in LiveBehaviours())
                {
                    if (b.started || !b.enabled || !b.gameObject.live || b.destroyed) continue;
                    b.started = any = true;
                    b.Message("Start");
                }
            }
            Call("Update");
            foreach (var c in coroutines.ToArray())
                if (!c.done && c.startFrame != frame && c.Ready) c.Step();
            coroutines.RemoveAll(c => c.done);
            foreach (var i in invokes.ToArray())
            {
                if (time + 1e-5 < i.at) continue;
                invokes.Remove(i);
                if (i.owner) i.owner.Message(i.method);
            }
            Call("LateUpdate");
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in list) Object.DestroyNow(o);
            }
            Input.down.Clear();
        }

        static void Call(string method)
        {
            foreach (var b in LiveBehaviours())
                if (b.started && b.enabled && b.gameObject.live && !b.destroyed) b.Message(method);
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var t in roots.ToArray()) Collect(t.gameObject, list);
            return list;
        }

        static void Collect(GameObject go, List<MonoBehaviour> list)
        {
            if (!go.live) return;
            foreach (var c in go.components) if (c is MonoBehaviour b) list.Add(b);
            foreach (var child in go.transform.children) Collect(child.gameObject, list);
        }

        // An object outside the scene, as a prefab asset is: no callbacks, not found by Find.
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, assets);
        }

        // What Resources.Load(path) returns; a GameObject leaves the scene and becomes an asset.
        public static void Register(string path, Object asset)
        {
            registry[path] = asset;
            if (!(asset is GameObject go) || go.asset) return;
            var t = go.transform;
            t.Siblings().Remove(t);
            t.m_Parent = null;
            go.asset = true;
            assets.Add(t);
            go.Refresh();
        }

        public static void SetAcceleration(Vector3 v)
        {
            Input.acceleration = v;
        }

        public static void SetGyroAttitude(Quaternion q)
        {
            Input.gyro.attitude = q;
        }

        public static void SetMousePosition(Vector3 p)
        {
            Input.mousePosition = p;
        }

        // Input.GetKeyDown(k) is true during the next Frame.
        public static void PressKey(KeyCode k)
        {
            Input.pressed.Add(k);
        }

        public static void SetScreen(int w, int h)
        {
            Screen.width = w;
            Screen.height = h;
        }

        public static void SetSystemLanguage(SystemLanguage l)
        {
            Application.systemLanguage = l;
        }

        public static void SetDeviceModel(string model)
        {
            SystemInfo.deviceModel = model;
        }

        // What GetCurrentAnimatorStateInfo returns; the first state set is the one Rebind returns to.
        public static void SetState(Animator a, string stateName, float length)
        {
            a.state = new AnimatorStateInfo(stateName, length);
            if (a.hasDefaultState) return;
            a.defaultState = a.state;
            a.hasDefaultState = true;
        }

        // Like Unity's SendMessage: calls the method on every behaviour of go that has one taking
        // that many arguments (animation events, OnTriggerEnter2D, ...).
        public static void Send(GameObject go, string method, params object[] args)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour b) b.Message(method, args);
        }
    }
}
