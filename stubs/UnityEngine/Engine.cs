// Stand-in for the Unity engine: the host's side of it. A host registers scene builders, loads a scene and
// runs frames; the engine calls Awake/Start/FixedUpdate/Update/LateUpdate/OnGUI, Invoke timers, coroutines,
// physics messages and deferred Destroy, all on game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FixedStep = 0.02f;
        /// <summary>Real seconds a frame lasts; game time advances by this times Time.timeScale.</summary>
        public static float FrameTime = 0.02f;
        /// <summary>Debug.Log lines, oldest first.</summary>
        public static readonly List<string> Logs = new List<string>();
        /// <summary>Exceptions thrown by scripts; like Unity, the engine logs them and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>Addresses Application.OpenURL was asked to open.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        /// <summary>What GUI.DrawTexture drew in the last frame.</summary>
        public static readonly List<(Rect rect, Texture texture)> Drawn = new List<(Rect, Texture)>();

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, double at)> pendingDestroy = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        internal static bool creatingAsset;
        static bool building;
        static string pendingLevel;
        internal static double time;
        internal static long fixedSteps;
        internal static bool inFixed;
        // game time now: the fixed step's time inside FixedUpdate, else the frame's
        internal static double Now { get { return inFixed ? fixedSteps * (double)FixedStep : time; } }
        internal static float timeScale = 1f;
        internal static int frameCount;

        class Invocation { public MonoBehaviour owner; public string method; public double due; public float repeat; }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Loads a scene at once (Application.LoadLevel waits for the frame's end).</summary>
        public static void LoadScene(string name) { pendingLevel = null; DoLoad(name); }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            ProcessStarts();
            time += FrameTime * timeScale;
            while ((fixedSteps + 1) * (double)FixedStep <= time + 1e-7)
            {
                fixedSteps++;
                inFixed = true;
                ProcessStarts();
                CallAll("FixedUpdate");
                Physics.Step(FixedStep);
                ResumeCoroutines(true);
                inFixed = false;
            }
            ProcessStarts();
            CallAll("Update");
            ProcessInvokes();
            ResumeCoroutines(false);
            CallAll("LateUpdate");
            Drawn.Clear();
            CallAll("OnGUI");
            Renderer.UpdateVisibility();
            Input.EndFrame();
            var due = pendingDestroy.Where(d => d.at <= time).ToList();
            pendingDestroy.RemoveAll(d => d.at <= time);
            foreach (var d in due) DestroyNow(d.obj);
            if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; DoLoad(level); }
        }

        /// <summary>Destroys every object and clears time, timers, logs and caches, as a new program start.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) DestroyObject(g);
            objects.Clear(); pendingStart.Clear(); invokes.Clear(); coroutines.Clear(); pendingDestroy.Clear();
            Logs.Clear(); Errors.Clear(); OpenedUrls.Clear(); Drawn.Clear();
            Physics.contacts.Clear();
            time = 0; fixedSteps = 0; timeScale = 1f; frameCount = 0; pendingLevel = null;
            Application.loadedLevelName = "";
            Resources.UnloadUnusedAssets();
            PlayerPrefs.Forget();
            RenderSettings.Reset();
            Input.EndFrame();
            Random.rng = new System.Random(1);
        }

        internal static void RequestLoad(string name) { pendingLevel = name; }

        static void DoLoad(string name)
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyObject(g);
            Application.loadedLevelName = name;
            Action build;
            // A name with no registered builder still destroys the scene's objects and sets the
            // level name, leaving an empty scene; Unity reports an error and keeps the current
            // scene when asked for a scene it cannot load.
            if (scenes.TryGetValue(name, out build))
            {
                building = true;
                try { build(); }
                finally { building = false; }
                foreach (GameObject g in Live().Where(g => g.transform.parent == null)) Awaken(g);
            }
        }

        internal static void Register(GameObject g)
        {
            if (creatingAsset) g.isAsset = true;
            else objects.Add(g);
        }

        internal static bool CanAwake(GameObject g) { return !g.isAsset && !building && g.activeInHierarchy; }

        internal static GameObject[] Live() { return objects.Where(g => !g.destroyed).ToArray(); }

        // Awake for every component of this object and its children that is active and not yet awake
        internal static void Awaken(GameObject g)
        {
            if (!CanAwake(g)) return;
            foreach (Component c in g.components.ToList()) AwakeComponent(c);
            foreach (Transform child in g.transform.children.ToList()) Awaken(child.gameObject);
        }

        /// <summary>
        /// Awake is sent here but OnEnable never is, here or anywhere else in this engine; Unity
        /// sends OnEnable right after Awake and again each time an object or behaviour becomes
        /// active.
        /// </summary>
        internal static void AwakeComponent(Component c)
        {
            if (c.awakeDone) return;
            c.awakeDone = true;
            c.OnEngineAwake();
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            Call(mb, "Awake");
            pendingStart.Add(mb);
        }

        // OnDisable for the enabled behaviours of an object that goes inactive, and of its children
        internal static void Disable(GameObject g)
        {
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().Where(m => m.enabled && m.awakeDone).ToList()) Call(m, "OnDisable");
            foreach (Transform child in g.transform.children.Where(t => t.gameObject.activeSelf).ToList()) Disable(child.gameObject);
        }

        static void ProcessStarts()
        {
            while (true)
            {
                var ready = pendingStart.Where(m => m.destroyed || (m.enabled && m.gameObject.activeInHierarchy)).ToList();
                if (ready.Count == 0) return;
                foreach (MonoBehaviour m in ready)
                {
                    pendingStart.Remove(m);
                    if (m.destroyed) continue;
                    m.started = true;
                    Call(m, "Start");
                }
            }
        }

        static void CallAll(string message)
        {
            foreach (GameObject g in Live())
                foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
                    if (!m.destroyed && m.started && m.enabled && m.gameObject.activeInHierarchy) Call(m, message);
        }

        internal static MethodInfo[] FindMethods(Type type, string name)
        {
            MethodInfo[] found;
            if (methods.TryGetValue((type, name), out found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
            return methods[(type, name)] = list.ToArray();
        }

        // calls the named method on one behaviour; with hasArg, a one-parameter overload is preferred
        internal static bool Call(MonoBehaviour target, string name, object arg = null, bool hasArg = false)
        {
            MethodInfo[] all = FindMethods(target.GetType(), name);
            MethodInfo m = all.FirstOrDefault(x => x.GetParameters().Length == (hasArg ? 1 : 0)) ?? all.FirstOrDefault(x => x.GetParameters().Length <= 1);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
            try
            {
                m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Errors.Add(e);
                Debug.LogError(e.GetType().Name + " in " + target.GetType().Name + "." + name + ": " + e.Message);
            }
            return true;
        }

        internal static void Send(GameObject g, string name, object arg, bool hasArg, bool requireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
                if (!m.destroyed && Call(m, name, arg, hasArg)) received = true;
            if (!received && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = Now + delay, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        static void ProcessInvokes()
        {
            while (true)
            {
                invokes.RemoveAll(i => i.owner.destroyed);
                Invocation next = invokes.Where(i => i.due <= time).OrderBy(i => i.due).FirstOrDefault();
                if (next == null) return;
                if (next.repeat > 0) next.due += next.repeat;
                else invokes.Remove(next);
                if (!Call(next.owner, next.method)) Debug.LogError("Trying to Invoke method: " + next.owner.GetType().Name + "." + next.method + " couldn't be called.");
            }
        }

        /// <summary>
        /// The coroutine starts and runs to its first yield even when its object is inactive or its
        /// behaviour disabled; Unity refuses to start a coroutine on an inactive object and reports
        /// an error.
        /// </summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.lastFrame = frameCount;
            c.lastFixed = fixedSteps;
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e)
            {
                c.done = true;
                Errors.Add(e);
                Debug.LogError(e.GetType().Name + " in coroutine " + c.routine.GetType().Name + ": " + e.Message);
                return;
            }
            c.wait = c.routine.Current;
            if (c.wait is WaitForSeconds w) c.resumeAt = Now + w.seconds;
        }

        static void ResumeCoroutines(bool fixedPhase)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || c.owner.destroyed) continue;
                // A coroutine that yields anything but null, WaitForSeconds or WaitForFixedUpdate,
                // such as a Coroutine it started, stays suspended for good; Unity resumes it once
                // the awaited coroutine has finished.
                if (fixedPhase ? c.wait is WaitForFixedUpdate && c.lastFixed < fixedSteps
                               : (c.wait == null && c.lastFrame < frameCount) || (c.wait is WaitForSeconds && time >= c.resumeAt))
                    Step(c);
            }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)owner) c.done = true;
        }

        internal static void StopCoroutinesUnder(GameObject g)
        {
            foreach (Coroutine c in coroutines)
                for (Transform t = c.owner.transform; t != null; t = t.parent)
                    if (t.gameObject == (object)g) c.done = true;
        }

        internal static void ScheduleDestroy(Object obj, float delay) { pendingDestroy.Add((obj, Now + delay)); }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g) DestroyObject(g);
            else if (obj is Transform t) DestroyObject(t.gameObject);
            else if (obj is Component c) { c.destroyed = true; c.owner.components.RemoveAll(x => ReferenceEquals(x, c)); }
            else obj.destroyed = true;
        }

        /// <summary>
        /// Destroyed behaviours get neither OnDisable nor OnDestroy, unlike Unity, which sends both
        /// before the object goes away.
        /// </summary>
        static void DestroyObject(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform child in g.transform.children.ToList()) DestroyObject(child.gameObject);
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            if (g.transform.parent != null) g.transform.parent.children.RemoveAll(t => ReferenceEquals(t, g.transform));
            objects.RemoveAll(o => ReferenceEquals(o, g));
        }

        // Instantiate: a deep copy of the object's hierarchy with its components, references inside it remapped
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            GameObject copy = CloneHierarchy(source, map, pairs);
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (var p in pairs) CopyFields(p.from, p.to, map);
            Awaken(copy);
            return original is Component ? map[original] : copy;
        }

        static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelfValue = source.activeSelfValue };
            map[source] = copy;
            foreach (Component c in source.components.Where(c => !c.destroyed))
            {
                Component d = c is Transform ? copy.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform)) { d.owner = copy; copy.components.Add(d); }
                map[c] = d;
                pairs.Add((c, d));
            }
            foreach (Transform child in source.transform.children.Where(t => !t.destroyed).ToList())
                CloneHierarchy(child.gameObject, map, pairs).transform.SetParent(copy.transform, false);
            return copy;
        }

        // copies what Unity serializes: engine fields and the scripts' public fields; collections keep their own
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Component).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private script fields are skipped even when marked SerializeField, whereas
                    // Unity copies those fields on Instantiate.
                    if ((!engineType && !f.IsPublic) || f.IsInitOnly || f.Name == "parentValue") continue;
                    object value = f.GetValue(from);
                    if (value is Object o) f.SetValue(to, map.TryGetValue(o, out Object m) ? m : o);
                    else if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        Array copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
                        f.SetValue(to, copy);
                    }
                    else if (value == null || f.FieldType.IsValueType || value is string) f.SetValue(to, value);
                }
            }
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal double resumeAt;
        internal int lastFrame;
        internal long lastFixed;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }
}
