// Stand-in for the Unity player and its frame loop (the engine is not on this machine): the host's
// handle on the world (scene builders, frames, input, screen, language, pause, printed lines),
// used by example/ and tests/. A frame runs the scenes asked for since the last frame, pending Starts
// (a Start that returns IEnumerator runs as a coroutine), Updates, coroutines, due Invokes, then due
// destroys, and advances Time.time by Time.deltaTime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>(); // live, in creation order
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneLoads = new List<string>(); // asked for, built at the next frame
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;       // frames run since Reset: the current one while inFrame, else the next
        static bool inFrame;
        internal static Vector3 mousePosition;
        internal static bool mouseDown, mouseHeld, mouseUp;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>
        /// Game time counts whole frames at a fixed rate, so Time.time after 60 frames is 1.0
        /// whatever the wall clock shows, unlike Unity's measured time.
        /// </summary>
        internal static double Now => frame * (double)Time.deltaTime;
        public static bool QuitRequested { get; internal set; }
        // Frames in step with the clock, as on a device: a frame ends no earlier than its game time.
        public static bool RealTime { get; set; }
        static readonly System.Diagnostics.Stopwatch clock = new System.Diagnostics.Stopwatch();
        public static SystemLanguage SystemLanguage { get; set; } = MachineLanguage();
        public static List<string> Printed { get; } = new List<string>();

        /// <summary>
        /// Only Japanese or English, from the machine's UI culture, unlike Unity, which reports the
        /// device's own language.
        /// </summary>
        static SystemLanguage MachineLanguage() =>
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English;

        public static void Reset(string prefsPath = null)
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            objects.Clear();
            coroutines.ForEach(r => r.stopped = true);
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            sceneLoads.Clear();
            mousePosition = Vector3.zero;
            mouseDown = mouseHeld = mouseUp = false;
            keys.Clear();
            frame = 0;
            clock.Restart();
            inFrame = false;
            QuitRequested = false;
            SetScreen(1080, 1920, 480f);
            SystemLanguage = MachineLanguage();
            Printed.Clear();
            PlayerPrefs.Open(prefsPath ?? Application.dataPath + "/PlayerPrefs.txt");
        }

        public static void RegisterScene(string name, Action builder) => scenes[name] = builder;

        // As in Unity, a scene loads in the next frame, not at once.
        internal static void LoadScene(string name) => sceneLoads.Add(name);

        public static void RunFrame()
        {
            inFrame = true;
            var loads = sceneLoads.ToArray();
            sceneLoads.Clear();
            foreach (var name in loads)
            {
                if (scenes.TryGetValue(name, out var build)) build();
                else Debug.Log("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            }
            foreach (var b in Behaviours())
                if (!b.started && b.awoken && IsLive(b))
                {
                    b.started = true;
                    var start = FindMethod(b.GetType(), "Start");
                    if (start != null && Call(b, start, false, null) is IEnumerator routine) StartCoroutine(b, "Start", routine);
                }
            foreach (var b in Behaviours())
                if (b.started && IsLive(b)) Send(b, "Update");
            foreach (var r in coroutines.ToArray())
                if (!r.stopped && r.ready <= frame && !(r.routine.Current is CustomYieldInstruction y && y.keepWaiting)) Step(r);

            double now = Now + 1e-6;
            var dueInvokes = invokes.FindAll(i => i.due <= now);
            invokes.RemoveAll(i => i.due <= now);
            foreach (var (owner, method, _) in dueInvokes)
            {
                if (owner.destroyed) continue;
                var m = FindMethod(owner.GetType(), method);
                if (m == null) Debug.Log("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
                else Call(owner, m, false, null);
            }
            var dueDestroys = destroys.FindAll(d => d.due <= now);
            destroys.RemoveAll(d => d.due <= now);
            foreach (var (obj, _) in dueDestroys) DestroyNow(obj);

            inFrame = false;
            frame++;
            // Input lasts one frame: a button or key still held must be set again before each
            // RunFrame, unlike Unity, which reports it as held until it is released.
            mouseDown = mouseHeld = mouseUp = false;
            keys.Clear();
            int ahead = (int)(Now * 1000 - clock.ElapsedMilliseconds);
            if (RealTime && ahead > 0) System.Threading.Thread.Sleep(ahead);
        }

        public static void RunSeconds(float s)
        {
            int n = Math.Max(1, (int)Math.Ceiling(s / Time.deltaTime - 1e-3));
            for (int i = 0; i < n; i++) RunFrame();
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (var b in Behaviours())
            {
                var m = FindMethod(b.GetType(), "OnApplicationPause");
                if (m != null && IsLive(b)) Call(b, m, true, paused);
            }
        }

        public static void SetMouse(Vector3 position, bool down, bool held, bool up)
        {
            mousePosition = position;
            mouseDown = down;
            mouseHeld = held;
            mouseUp = up;
        }

        public static void SetKey(KeyCode key) => keys.Add(key);

        public static void SetScreen(int width, int height, float dpi)
        {
            Screen.width = width;
            Screen.height = height;
            Screen.dpi = dpi;
        }

        public static List<GameObject> RootObjects() => objects.Where(g => g.transform.parentT is null).ToList();

        public static void Print(string line)
        {
            Console.WriteLine(line);
            Printed.Add(line);
        }

        // ---- engine internals ----

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        static bool IsLive(MonoBehaviour b) => !b.destroyed && b.enabled && b.go.activeInHierarchy;

        static void Send(MonoBehaviour b, string message)
        {
            var m = FindMethod(b.GetType(), message);
            if (m != null) Call(b, m, false, null);
        }

        // The first method of that name with at most one parameter, any visibility, base classes too.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        // Without an argument, an optional parameter gets its default value.
        internal static object Call(object target, MethodInfo m, bool hasArg, object arg)
        {
            var ps = m.GetParameters();
            var args = ps.Length == 0 ? null : new object[] { hasArg ? arg : ps[0].HasDefaultValue ? ps[0].DefaultValue : null };
            // Exceptions from game code leave RunFrame at once and abandon the rest of the frame,
            // whereas Unity logs an exception from a script callback and carries on with the next
            // one.
            return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // Wakes, in tree order, the behaviours of an object that has become active in the hierarchy.
        internal static void Awaken(MonoBehaviour b)
        {
            b.awoken = true;
            Send(b, "Awake");
        }

        static void Wake(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.awoken && !b.destroyed && go.activeInHierarchy) Awaken(b);
            foreach (var t in go.transform.children.ToArray())
                if (t.go.activeInHierarchy) Wake(t.go);
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now && !wasActive) Wake(go);
            else if (wasActive && !now) StopCoroutines(r => !r.owner.go.activeInHierarchy);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string name, IEnumerator routine)
        {
            if (!owner.go.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Coroutine { owner = owner, name = name, routine = routine };
            coroutines.Add(r);
            Step(r);
            return r;
        }

        static void Step(Coroutine r)
        {
            if (!r.routine.MoveNext() || r.stopped)
            {
                r.stopped = true;
                coroutines.Remove(r);
            }
            else r.ready = inFrame ? frame + 1 : frame;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (var r in coroutines)
                if (match(r)) r.stopped = true;
            coroutines.RemoveAll(r => r.stopped);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time) => invokes.Add((owner, method, Now + time));

        internal static void ScheduleDestroy(Object obj, float t) => destroys.Add((obj, Now + t));

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            // Destroying sends no OnDisable or OnDestroy to the object's behaviours, unlike Unity.
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                go.transform.SetParentRaw(null);
                Kill(go);
                objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Component c) c.go.components.Remove(c);
            StopCoroutines(r => r.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            foreach (var t in go.transform.children) Kill(t.go);
        }
    }
}
