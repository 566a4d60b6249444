// Stand-in for the Unity player loop, driven by the host: Step advances one frame (Start,
// FixedUpdate, Update, Invoke timers, coroutines, Ticked, end-of-frame destruction),
// and the host sets input, registers prefab assets and resources, and resets everything.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class UnityHost
    {
        public static readonly List<string> Logs = new List<string>();
        public static readonly List<Exception> Exceptions = new List<Exception>();
        // Per-frame hook for the other stand-ins (tweens, pools), raised after coroutines.
        public static event Action Ticked;
        // Raised by Reset so that the other stand-ins clear their state.
        public static event Action Resetting;

        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<(Object obj, float due)> pendingDestroy = new List<(Object, float)>();
        static readonly List<(string target, string method, string message)> messages = new List<(string, string, string)>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

        sealed class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
            public bool dead;
        }

        // ---------- host entries ----------

        public static void Step(float deltaTime)
        {
            DeliverMessages();
            Input.BeginFrame();
            Time.Advance(deltaTime);

            var behaviours = new List<MonoBehaviour>();
            foreach (var go in scene.ToArray())
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.live) behaviours.Add(mb);

            foreach (var mb in behaviours)
                if (mb.live && !mb.started) { mb.started = true; Call(mb, "Start"); }
            // FixedUpdate runs exactly once per Step here while timeScale is above zero, whereas
            // Unity runs it as many times as accumulated time covers fixedDeltaTime, which can be
            // zero or several per frame.
            if (Time.timeScale > 0f)
            {
                float dt = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (var mb in behaviours) if (mb.live && mb.started) Call(mb, "FixedUpdate");
                Time.deltaTime = dt;
            }
            foreach (var mb in behaviours) if (mb.live && mb.started) Call(mb, "Update");

            RunInvokes();
            RunRoutines();
            if (Ticked != null)
                foreach (Action handler in Ticked.GetInvocationList()) Guard(handler);
            RunDestroys();
        }

        static int StepsFor(float seconds, float dt) => (int)Math.Ceiling(seconds / dt - 1e-4);

        public static void Run(float seconds, float dt = 0.02f)
        {
            for (int i = StepsFor(seconds, dt); i > 0; i--) Step(dt);
        }

        // Steps until the condition holds (checked before each step); false after maxSeconds.
        public static bool RunUntil(Func<bool> condition, float maxSeconds, float dt = 0.02f)
        {
            for (int i = StepsFor(maxSeconds, dt); i > 0; i--)
            {
                if (condition()) return true;
                Step(dt);
            }
            return condition();
        }

        public static void Reset()
        {
            foreach (var go in scene.ToArray())
                if (!go.destroyed && go.transform.parentTransform == null) DestroyNow(go);
            foreach (var go in scene.ToArray()) if (!go.destroyed) DestroyNow(go);
            scene.Clear();
            routines.Clear();
            timers.Clear();
            pendingDestroy.Clear();
            messages.Clear();
            resources.Clear();
            placeholders.Clear();
            Input.Clear();
            Time.Clear();
            Logs.Clear();
            Exceptions.Clear();
            Resetting?.Invoke();
        }

        // A GameObject outside the scene: never found, never updated, no lifecycle calls.
        public static GameObject Prefab(string name) => new GameObject(name, typeof(Transform), asset: true);

        // What Resources.Load returns for this path; a scene GameObject given here becomes an asset.
        public static void RegisterResource(string path, Object asset)
        {
            if (asset is GameObject go && !go.isAsset)
            {
                go.transform.SetParent(null, true);
                MakeAsset(go);
            }
            resources[path] = asset;
        }

        public static void SetTouches(params Touch[] touches) => Input.touchState = (Touch[])touches.Clone();
        public static void SetMouse(Vector3 position, params int[] heldButtons)
        {
            Input.mousePos = position;
            Input.held = new HashSet<int>(heldButtons);
        }
        public static void SetAxis(string name, float value) => Input.axes[name] = value;
        // The key reads as pressed during the next frame only.
        public static void PressKey(KeyCode key) => Input.pendingKeys.Add(key);

        // ---------- scene bookkeeping ----------

        internal static IEnumerable<GameObject> ActiveSceneObjects() =>
            scene.Where(g => !g.destroyed && !g.isAsset && g.activeInHierarchy);

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (var child in go.transform.children.ToArray()) Collect(child.gameObject, into);
        }

        internal static void AddToScene(GameObject root)
        {
            var all = new List<GameObject>();
            Collect(root, all);
            foreach (var go in all)
            {
                go.isAsset = false;
                if (!scene.Contains(go)) scene.Add(go);
            }
            Refresh(root);
        }

        internal static void MakeAsset(GameObject root)
        {
            var all = new List<GameObject>();
            Collect(root, all);
            foreach (var go in all) go.isAsset = true;
            Refresh(root);
            scene.RemoveAll(g => g.isAsset);
        }

        // Brings every MonoBehaviour under root in line with its object's activation.
        internal static void Refresh(GameObject root)
        {
            var all = new List<GameObject>();
            Collect(root, all);
            foreach (var go in all)
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb) Sync(mb);
        }

        static bool InActiveScene(MonoBehaviour mb) =>
            !mb.destroyed && !mb.owner.isAsset && !mb.owner.destroyed && mb.owner.activeInHierarchy;

        // Awake on first activation, then OnEnable/OnDisable as active-and-enabled changes.
        internal static void Sync(MonoBehaviour mb)
        {
            if (InActiveScene(mb) && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            bool shouldLive = InActiveScene(mb) && mb.enabledValue;
            if (shouldLive && !mb.live)
            {
                mb.live = true;
                Call(mb, "OnEnable");
            }
            else if (!shouldLive && mb.live)
            {
                mb.live = false;
                Call(mb, "OnDisable");
            }
            if (!InActiveScene(mb)) StopRoutines(mb, c => true);
        }

        internal static void ScheduleDestroy(Object obj, float t) =>
            pendingDestroy.Add((obj, t <= 0f ? float.NegativeInfinity : Time.time + t));

        static void RunDestroys()
        {
            var due = pendingDestroy.Where(p => p.due <= Time.time).ToList();
            pendingDestroy.RemoveAll(p => p.due <= Time.time);
            foreach (var (obj, _) in due) if (!obj.destroyed) DestroyNow(obj);
            scene.RemoveAll(g => g.destroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Collect(go, all);
                var mbs = all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
                foreach (var mb in mbs) if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
                foreach (var mb in mbs)
                {
                    StopRoutines(mb, c => true);
                    CancelInvokes(mb);
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                go.transform.parentTransform?.children.Remove(go.transform);
                foreach (var g in all)
                {
                    g.destroyed = true;
                    foreach (var c in g.components) c.destroyed = true;
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
                    StopRoutines(mb, r => true);
                    CancelInvokes(mb);
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                c.owner.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        // ---------- resources ----------

        internal static Object LoadResource(string path, Type type)
        {
            if (resources.TryGetValue(path, out var asset))
            {
                if (type.IsInstanceOfType(asset)) return asset;
                if (asset is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
            }
            // A path that was never registered still yields a named placeholder Sprite, AudioClip
            // or prefab, cached per kind and path, while Unity's Resources.Load returns null for a
            // missing asset.
            string leaf = path.Substring(path.LastIndexOf('/') + 1);
            string kind = type == typeof(Sprite) ? "Sprite" : type == typeof(AudioClip) ? "AudioClip"
                : type == typeof(GameObject) || type == typeof(Object) ? "GameObject" : null;
            if (kind == null) return null;
            string key = kind + ":" + path;
            if (!placeholders.TryGetValue(key, out var p))
            {
                p = kind == "Sprite" ? new Sprite { name = leaf }
                    : kind == "AudioClip" ? new AudioClip { name = leaf }
                    : (Object)Prefab(leaf);
                placeholders[key] = p;
            }
            return p;
        }

        // ---------- callbacks ----------

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methodCache[(type, name)] = m;
            return m;
        }

        static void Call(MonoBehaviour mb, string name)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null || m.GetParameters().Length > 0) return;
            try
            {
                var result = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null);
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (Exception e) { Report(e); }
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Report(e); }
        }

        static void Report(Exception e)
        {
            Debug.LogException(e);
            Exceptions.Add(e);
        }

        // ---------- Invoke / InvokeRepeating ----------

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate) =>
            timers.Add(new Timer { owner = mb, method = method, due = Time.time + time, rate = rate });

        static void CancelInvokes(MonoBehaviour mb)
        {
            foreach (var t in timers)
                if (t.owner == (object)mb) t.dead = true;
        }

        static void RunInvokes()
        {
            foreach (var t in timers.ToArray())
            {
                while (!t.dead && !t.owner.destroyed && Time.time >= t.due)
                {
                    if (t.rate > 0f) t.due += t.rate; else t.dead = true;
                    var m = FindMethod(t.owner.GetType(), t.method);
                    if (m == null || m.GetParameters().Length > 0)
                    {
                        Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
                        t.dead = true;
                        break;
                    }
                    Guard(() => m.Invoke(t.owner, BindingFlags.DoNotWrapExceptions, null, null, null));
                }
                if (t.owner.destroyed) t.dead = true;
            }
            timers.RemoveAll(t => t.dead);
        }

        // ---------- coroutines ----------

        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!InActiveScene(mb))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = mb };
            co.stack.Push(routine);
            routines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopRoutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (var co in routines)
                if (co.owner == (object)mb && !co.done && which(co)) co.done = true;
        }

        // Runs the coroutine up to its next yield; a nested IEnumerator runs first, the parent waits.
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(e); co.done = true; return; }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count > 0) continue;
                    co.done = true;
                    // Coroutines waiting on this one go on in the same frame.
                    foreach (var waiter in routines.ToArray())
                        if (!waiter.done && waiter.wait == co && waiter.waitFrame < Time.frameCount) Advance(waiter);
                    return;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = current;
                co.waitFrame = Time.frameCount;
                if (current is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
                else if (current is WaitForSecondsRealtime r) co.waitUntil = Time.realtimeSinceStartup + r.waitTime;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            if (Time.frameCount <= co.waitFrame) return false;
            switch (co.wait)
            {
                case WaitForSeconds _: return Time.time >= co.waitUntil;
                case WaitForSecondsRealtime _: return Time.realtimeSinceStartup >= co.waitUntil;
                case Coroutine other: return other.done;
                default: return true;
            }
        }

        static void RunRoutines()
        {
            foreach (var co in routines.ToArray())
                if (!co.done && Ready(co)) Advance(co);
            routines.RemoveAll(c => c.done);
        }

        // ---------- UnitySendMessage from the Java side ----------

        internal static void QueueMessage(string target, string method, string message) =>
            messages.Add((target, method, message));

        static void DeliverMessages()
        {
            var batch = messages.ToArray();
            messages.Clear();
            foreach (var (target, method, message) in batch)
            {
                var go = GameObject.Find(target);
                if (go == null) Debug.LogError("SendMessage: object " + target + " not found!");
                else Guard(() => go.SendMessage(method, message));
            }
        }
    }
}
