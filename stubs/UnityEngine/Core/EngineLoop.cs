// Stand-in for Unity's player loop (the engine's own part, with no Unity API of that name): it calls the
// scripts' messages (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), resumes
// coroutines, runs Invoke/InvokeRepeating, destroys objects at the end of the frame and loads scenes.
// The host (stubs/Player) calls Frame() once per frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineLoop
    {
        static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static float fixedAccumulator;

        class InvokeEntry { public MonoBehaviour owner; public string method; public float time; public float repeat; }

        /// <summary>Called before the scripts' Update each frame (engine parts such as input and UI events).</summary>
        public static event Action BeforeUpdate;
        /// <summary>Work queued from other threads, run on the loop's thread at the start of the next frame.</summary>
        static readonly Queue<Action> mainThreadQueue = new Queue<Action>();
        public static void RunOnMainThread(Action a) { lock (mainThreadQueue) mainThreadQueue.Enqueue(a); }

        /// <summary>One frame: time advances by deltaSeconds (real seconds; Time.timeScale applies).</summary>
        public static void Frame(float deltaSeconds)
        {
            Time.Advance(deltaSeconds);
            while (true)
            {
                Action a;
                lock (mainThreadQueue) { if (mainThreadQueue.Count == 0) break; a = mainThreadQueue.Dequeue(); }
                Safe(a);
            }
            RunStarts();
            fixedAccumulator += Time.deltaTime;
            int steps = 0;
            while (fixedAccumulator >= Time.fixedDeltaTime && steps < 5)
            {
                fixedAccumulator -= Time.fixedDeltaTime; steps++;
                CallAll("FixedUpdate");
                StepCoroutines(Phase.Fixed);
            }
            // Unity limits the catch-up through Time.maximumDeltaTime, not through a step count;
            // here at most five FixedUpdate steps run in one frame, and any time left after the
            // fifth step is thrown away, even when it is less than one step.
            if (steps == 5) fixedAccumulator = 0;
            Safe(BeforeUpdate);
            CallAll("Update");
            StepCoroutines(Phase.Update);
            RunInvokes();
            CallAll("LateUpdate");
            StepCoroutines(Phase.EndOfFrame);
            RunDestroys();
            SceneManagement.SceneManager.RunPendingLoads();
        }

        static void Safe(Action a)
        {
            if (a == null) return;
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            lock (methodCache)
            {
                if (methodCache.TryGetValue(key, out var m)) return m;
                for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                    foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (mi.Name == name && mi.GetParameters().Length == argCount && !mi.ContainsGenericParameters) { m = mi; break; }
                methodCache[key] = m;
                return m;
            }
        }

        /// <summary>The object whose script runs now (a message, a coroutine's step), or null.</summary>
        [ThreadStatic] internal static GameObject RunningObject;

        static object Call(MonoBehaviour mb, string name)
        {
            var m = FindMethod(mb.GetType(), name, 0);
            if (m == null) return null;
            var was = RunningObject;
            RunningObject = mb.gameObjectRef;
            try { return m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, mb); }
            catch (Exception e) { Debug.LogException(e, mb); }
            finally { RunningObject = was; }
            return null;
        }

        /// <summary>A message (UnitySendMessage): calls methodName with value (or no argument) when the script has it.</summary>
        internal static bool InvokeMessage(MonoBehaviour mb, string name, object value, bool allowNoArg)
        {
            var m = FindMethod(mb.GetType(), name, 1);
            object[] args = null;
            if (m != null) args = new[] { value };
            else if (allowNoArg) m = FindMethod(mb.GetType(), name, 0);
            if (m == null) return false;
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, mb); }
            catch (ArgumentException e) { Debug.LogException(e, mb); }
            return true;
        }

        static void CallAll(string name)
        {
            foreach (var mb in live.ToArray())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, name);
        }

        static void RunStarts()
        {
            foreach (var mb in live.ToArray())
            {
                if (mb.started || mb.destroyed || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                var r = Call(mb, "Start");
                if (r is IEnumerator e && mb.gameObjectRef.activeInHierarchy) StartCoroutine(mb, e, "Start");
            }
        }

        // ---- lifecycle ----
        static void Wake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            live.Add(mb);
            Call(mb, "Awake");
        }
        static void Enable(MonoBehaviour mb)
        {
            if (mb.enableDelivered || mb.destroyed || !mb.enabledFlag) return;
            mb.enableDelivered = true;
            Call(mb, "OnEnable");
        }
        static void Disable(MonoBehaviour mb)
        {
            if (!mb.enableDelivered) return;
            mb.enableDelivered = false;
            Call(mb, "OnDisable");
        }

        internal static void ComponentAdded(Component c)
        {
            // Awake runs here whether or not the object is active, while Unity waits to call Awake
            // until the object becomes active.
            if (c is MonoBehaviour mb) { Wake(mb); if (mb.gameObjectRef.activeInHierarchy) Enable(mb); }
        }

        internal static void BehaviourEnabledChanged(MonoBehaviour mb, bool value)
        {
            if (value) { Wake(mb); Enable(mb); }
            else Disable(mb);
        }

        internal static void HierarchyActivationChanged(GameObject go, bool active)
        {
            var list = new List<GameObject>();
            Collect(go, list);
            if (active)
            {
                foreach (var g in list)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour mb && !g.destroyed && g.activeInHierarchy) { Wake(mb); if (g.activeInHierarchy) Enable(mb); }
            }
            else
            {
                foreach (var g in list)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour mb) { Disable(mb); StopCoroutinesOf(mb); }
            }
        }
        static void Collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (var child in go.transform.Children()) if (child.gameObject.activeSelf) Collect(child.gameObject, list);
            foreach (var o in go.OwnedRoots()) if (o.activeSelf) Collect(o, list);
        }

        internal static void ComponentDestroyed(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            Disable(mb);
            if (mb.awoken) Call(mb, "OnDestroy");
            StopCoroutinesOf(mb);
            CancelInvoke(mb, null);
            live.Remove(mb);
        }

        static void StopCoroutinesOf(MonoBehaviour mb)
        {
            foreach (var co in mb.coroutines.ToArray()) co.Stop();
        }

        // ---- coroutines ----
        enum Phase { Update, Fixed, EndOfFrame }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine { owner = owner, methodName = methodName };
            co.stack.Push(routine);
            owner.coroutines.Add(co);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            if (co.running) return;
            co.running = true;
            co.steppedFrame = Time.frameCount;
            co.wait = null;
            var was = RunningObject;
            RunningObject = co.owner?.gameObjectRef;
            try
            {
                while (!co.done)
                {
                    if (co.stack.Count == 0) { Finish(co); return; }
                    var top = co.stack.Peek();
                    bool moved;
                    // an exception ends the routine that threw it (logged); a routine waiting on it goes on
                    try { moved = top.MoveNext(); }
                    catch (Exception e) { Debug.LogException(e, co.owner); moved = false; }
                    if (co.done) return;
                    if (!moved) { if (co.stack.Count > 0 && co.stack.Peek() == top) co.stack.Pop(); continue; }
                    var cur = top.Current;
                    if (cur is IEnumerator nested) { co.stack.Push(nested); continue; }
                    if (cur is Coroutine child && child.done) continue;
                    co.wait = cur;
                    if (cur is WaitForSeconds ws) co.waitUntilTime = Time.time + ws.m_Seconds;
                    return;
                }
            }
            finally { co.running = false; RunningObject = was; }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            co.stack.Clear();
            co.owner?.coroutines.Remove(co);
            // a coroutine waiting on this one goes on in the same frame, as in the engine
            foreach (var waiting in coroutines.ToArray())
                if (!waiting.done && !waiting.running && ReferenceEquals(waiting.wait, co) && waiting.owner) Step(waiting);
        }

        static bool Ready(Coroutine co, Phase phase)
        {
            var w = co.wait;
            if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
            if (w is WaitForFixedUpdate) return phase == Phase.Fixed;
            if (phase != Phase.Update) return false;
            if (w is Coroutine c) return c.done;
            // any other wait lasts at least until the next frame
            if (co.steppedFrame == Time.frameCount) return false;
            if (w is WaitForSeconds) return Time.time >= co.waitUntilTime;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }

        static void StepCoroutines(Phase phase)
        {
            coroutines.RemoveAll(c => c.done);
            foreach (var co in coroutines.ToArray())
            {
                if (co.done || co.owner == null || co.owner.destroyed) continue;
                if (phase == Phase.EndOfFrame ? !(co.wait is WaitForEndOfFrame) : !Ready(co, phase)) continue;
                Step(co);
            }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = mb, method = method, time = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            invokes.RemoveAll(e => e.owner == (object)mb && (method == null || e.method == method));
        }
        static void RunInvokes()
        {
            foreach (var e in invokes.ToArray())
            {
                if (e.time > Time.time || !invokes.Contains(e)) continue;
                if (e.owner.destroyed) { invokes.Remove(e); continue; }
                if (e.repeat > 0) e.time += e.repeat; else invokes.Remove(e);
                if (!e.owner.gameObjectRef.activeInHierarchy) continue;
                if (FindMethod(e.owner.GetType(), e.method, 0) == null)
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                else Call(e.owner, e.method);
            }
        }

        // ---- Destroy ----
        internal static void ScheduleDestroy(Object o, float delay)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + Math.Max(0f, delay)));
        }
        static void RunDestroys()
        {
            var due = pendingDestroy.FindAll(p => p.Value <= Time.time);
            pendingDestroy.RemoveAll(p => p.Value <= Time.time);
            foreach (var p in due) if (p.Key) p.Key.DestroyNow();
        }

        /// <summary>The end of the program: OnApplicationQuit to every script.</summary>
        public static void Shutdown()
        {
            foreach (var mb in live.ToArray()) if (!mb.destroyed) Call(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>Scripts awake in the scene (for the host's "show" and look-ups).</summary>
        public static IList<MonoBehaviour> LiveScripts() { return live.ToArray(); }
    }
}
