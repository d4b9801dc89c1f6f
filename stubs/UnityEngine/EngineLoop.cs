// Stands in for the Unity engine's player loop: life-cycle messages, frame order, destruction, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public static float FrameTime = 1f / 60f;
        /// <summary>Hooks for other stand-ins: before the Update pass, after Update and coroutines (tweens), and on Reset.</summary>
        public static event Action PreUpdate, PostUpdate, OnReset;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<(Object obj, double due)> pendingDestroy = new List<(Object, double)>();
        internal static int hold;

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // A message or method by name, on the type or its bases, any visibility; argc < 0 takes the first found.
        public static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (var x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (x.Name == name && !x.IsGenericMethodDefinition && (x.GetParameters().Length == argc || argc == 1 && x.GetParameters().Length == 0)) { m = x; if (x.GetParameters().Length == argc) break; }
            return methods[key] = m;
        }

        // Sends a message like Unity: exceptions are logged and the loop goes on; an IEnumerator result runs as a coroutine.
        public static void Send(Component c, string name, object arg = null, bool hasArg = false)
        {
            var m = FindMethod(c.GetType(), name, hasArg ? 1 : 0);
            if (m == null) return;
            try
            {
                var r = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
                // Any message that returns an IEnumerator starts a coroutine here. Unity accepts
                // that only for messages such as Start and the collision and trigger callbacks,
                // and reports an error when Update or the like is one.
                if (r is IEnumerator e && c is MonoBehaviour mb) Coroutines.Start(mb, e, null);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
        }
        static void Send(Component c, string name) => Send(c, name, null, false);

        // Brings a component's Awake/OnEnable/OnDisable state in line with its object's activity.
        internal static void Sync(Component c)
        {
            if (hold > 0 || c.destroyed || c.gameObject.asset) return;
            var go = c.gameObject;
            if (c is MonoBehaviour m && c.awoken && !go.activeInHierarchy) Coroutines.Stop(m, _ => true);
            if (!c.awoken && go.activeInHierarchy && c is Behaviour)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            else if (go.activeInHierarchy) c.awoken = true;
            bool want = !c.destroyed && go.activeInHierarchy && c.awoken && (c is not Behaviour b || b.on);
            if (want == c.live) return;
            c.live = want;
            if (c is not Behaviour) return;
            if (want) Send(c, "OnEnable");
            else Send(c, "OnDisable");
        }

        internal static void SyncTree(GameObject go)
        {
            if (hold > 0 || go.destroyed) return;
            foreach (var c in go.components.ToArray()) Sync(c);
            foreach (var ch in go.transform.children.ToArray()) SyncTree(ch.gameObject);
        }

        static void SyncAll() { foreach (var c in components.ToArray()) Sync(c); }

        /// <summary>Builds objects with Awake/OnEnable held back until the builder returns (as a scene load does).</summary>
        public static void Build(Action build)
        {
            hold++;
            try { build(); }
            catch (Exception ex) { Debug.LogException(ex); }
            finally { hold--; }
            if (hold == 0) SyncAll();
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject go)
            {
                var nodes = new List<GameObject>();
                void Collect(GameObject g) { nodes.Add(g); foreach (var ch in g.transform.children) Collect(ch.gameObject); }
                Collect(go);
                var comps = nodes.SelectMany(n => n.components).ToArray();
                foreach (var c in comps) Disable(c);
                foreach (var c in comps) if (c.awoken && c is Behaviour) Send(c, "OnDestroy");
                foreach (var c in comps) Kill(c);
                foreach (var n in nodes) n.destroyed = true;
                go.transform.parentRaw?.children.Remove(go.transform);
            }
            else if (o is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
                Disable(c);
                if (c.awoken && c is Behaviour) Send(c, "OnDestroy");
                Kill(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }
        static void Disable(Component c)
        {
            if (!c.live) return;
            c.live = false;
            if (c is MonoBehaviour mb) Coroutines.Stop(mb, _ => true);
            if (c is Behaviour) Send(c, "OnDisable");
        }
        static void Kill(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) { Coroutines.Stop(mb, _ => true); Coroutines.invokes.RemoveAll(i => i.mb == (object)mb); }
        }

        static void Prune() { objects.RemoveAll(g => g.destroyed); components.RemoveAll(c => c.destroyed); }

        static IEnumerable<Behaviour> Live() { foreach (var c in components.ToArray()) if (c.live && !c.destroyed && c is Behaviour b) yield return b; }
        static void Call(string message) { foreach (var b in Live()) if (b.started && b.live) Send(b, message); }
        static void StartPass() { foreach (var b in Live()) if (!b.started && b.live) { b.started = true; Send(b, "Start"); } }

        /// <summary>Runs one frame of FrameTime unscaled seconds in Unity's order.</summary>
        public static void Frame()
        {
            Time.Advance(FrameTime);
            StartPass();
            while (Time.NextFixed())
            {
                Time.inFixed = true;
                try
                {
                    Call("FixedUpdate");
                    Physics2D.Step(Time.fixedDeltaTime);
                    Coroutines.fixedSteps++;
                    Coroutines.RunPhase(1);
                }
                finally { Time.inFixed = false; }
            }
            StartPass();
            PreUpdate?.Invoke();
            Call("Update");
            Coroutines.RunPhase(0);
            Coroutines.RunInvokes();
            PostUpdate?.Invoke();
            Call("LateUpdate");
            Coroutines.endPhases++;
            Coroutines.RunPhase(2);
            EndOfFrame();
            Input.EndFrame();
        }

        /// <summary>
        /// Destroy requests are carried out here after LateUpdate and after the WaitForEndOfFrame
        /// coroutines. Unity carries them out before rendering, so before those coroutines resume.
        /// </summary>
        static void EndOfFrame()
        {
            while (true)
            {
                var due = pendingDestroy.Where(p => p.due <= Time.t + 1e-6).ToList();
                if (due.Count == 0) break;
                pendingDestroy.RemoveAll(p => p.due <= Time.t + 1e-6);
                foreach (var p in due) DestroyNow(p.obj);
            }
            pendingDestroy.RemoveAll(p => p.obj.destroyed);
            Prune();
            var load = SceneManager.TakePending();
            if (load.HasValue) LoadNow(load.Value.index, load.Value.op);
        }

        static void LoadNow(int index, AsyncOperation op)
        {
            foreach (var g in objects.ToArray()) if (!g.destroyed && g.transform.parent == null && !g.keep) DestroyNow(g);
            Prune();
            SceneManager.active = index;
            Time.levelT = Time.t;
            Build(SceneManager.Builder(index) ?? (() => { }));
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour && c.live && !c.destroyed && FindMethod(c.GetType(), "OnLevelWasLoaded", 1) != null) Send(c, "OnLevelWasLoaded", index, true);
            op?.Done();
        }

        /// <summary>Runs frames for that many unscaled seconds.</summary>
        public static void Run(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < n; i++) Frame();
        }

        /// <summary>Destroys every object at once, cancels scene loads and resets Time, Input and Resources (builders stay).</summary>
        public static void Reset()
        {
            hold = 0;
            for (int i = 0; i < 5 && objects.Any(g => !g.destroyed); i++)
                foreach (var g in objects.ToArray()) if (!g.destroyed && g.transform.parent == null) DestroyNow(g);
            foreach (var g in objects) g.destroyed = true;
            foreach (var c in components) c.destroyed = true;
            objects.Clear(); components.Clear(); pendingDestroy.Clear();
            Coroutines.Clear();
            SceneManager.Reset();
            Time.Reset();
            Input.Reset();
            Resources.Clear();
            Physics2D.Reset();
            OnReset?.Invoke();
        }
    }
}
