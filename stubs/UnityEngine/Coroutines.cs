// Stands in for the Unity engine's coroutine scheduler, yield instructions and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> p; public WaitUntil(Func<bool> predicate) => p = predicate;
        public override bool keepWaiting => !p();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> p; public WaitWhile(Func<bool> predicate) => p = predicate;
        public override bool keepWaiting => p();
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double end = -1;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) => waitTime = time;
        public override bool keepWaiting
        {
            get
            {
                if (end < 0) end = Time.ut + waitTime;
                if (Time.ut < end) return true;
                end = -1; return false;
            }
        }
        public override void Reset() => end = -1;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner; internal IEnumerator e; internal string method; internal bool done;
        internal int kind, stamp; internal object wait; internal double until; internal Coroutine child;
    }

    static class Coroutines
    {
        internal sealed class Inv { public MonoBehaviour mb; public string name; public double due; public int stamp; }
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal static readonly List<Inv> invokes = new List<Inv>();
        internal static int fixedSteps, endPhases;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator e, string method)
        {
            if (e == null) return null;
            if (!owner.gameObject.activeInHierarchy || owner.destroyed)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, e = e, method = method };
            running.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                bool more;
                try { more = c.e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); more = false; }
                if (c.done) return;
                if (!more) { Finish(c); return; }
                var y = c.e.Current;
                c.wait = y; c.kind = 0; c.stamp = Time.frameCount; c.child = null;
                switch (y)
                {
                    case WaitForFixedUpdate: c.kind = 1; c.stamp = fixedSteps; return;
                    case WaitForEndOfFrame: c.kind = 2; c.stamp = endPhases; return;
                    case WaitForSeconds w: c.until = Time.Now + w.seconds; return;
                    case Coroutine o: if (o.done) continue; return;
                    case CustomYieldInstruction cy: _ = cy.keepWaiting; return;
                    case IEnumerator n:
                        var ch = new Coroutine { owner = c.owner, e = n };
                        running.Add(ch); Step(ch);
                        if (ch.done) continue;
                        c.child = ch; c.wait = ch; return;
                    default: return;
                }
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            foreach (var w in running.ToArray()) if (!w.done && w.wait == c) Step(w);
        }

        static bool Ready(Coroutine c) => c.wait switch
        {
            WaitForSeconds => Time.Now >= c.until - 1e-6,
            CustomYieldInstruction cy => !cy.keepWaiting,
            AsyncOperation op => op.isDone,
            Coroutine o => o.done,
            _ => true
        };

        internal static void RunPhase(int kind)
        {
            int now = kind == 0 ? Time.frameCount : kind == 1 ? fixedSteps : endPhases;
            foreach (var c in running.ToArray())
                if (!c.done && c.kind == kind && c.stamp < now && (kind != 0 || Ready(c))) Step(c);
            running.RemoveAll(c => c.done);
        }

        internal static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.stamp >= Time.frameCount || Time.Now < i.due - 1e-6 || !invokes.Remove(i)) continue;
                if (!i.mb.destroyed) EngineLoop.Send(i.mb, i.name);
            }
        }

        internal static void Stop(MonoBehaviour mb, Predicate<Coroutine> match)
        {
            foreach (var c in running) if (c.owner == (object)mb && !c.done && match(c)) Kill(c);
        }
        static void Kill(Coroutine c) { c.done = true; if (c.child != null) Kill(c.child); }

        internal static void Clear() { running.Clear(); invokes.Clear(); fixedSteps = endPhases = 0; }
    }
}
