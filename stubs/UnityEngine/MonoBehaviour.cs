// Stands in for the Unity engine's MonoBehaviour (coroutines and Invoke on top of the life cycle in EngineLoop).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = EngineLoop.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) { Debug.LogError($"Coroutine '{methodName}' couldn't be started!"); return null; }
            return Coroutines.Start(this, (IEnumerator)m.Invoke(this, value == null ? null : new[] { value }), methodName);
        }
        public void StopCoroutine(string methodName) => Coroutines.Stop(this, c => c.method == methodName);
        public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, c => c.e == routine);
        public void StopCoroutine(Coroutine routine) => Coroutines.Stop(this, c => c == routine);
        public void StopAllCoroutines() => Coroutines.Stop(this, c => true);

        public void Invoke(string methodName, float time)
        {
            if (EngineLoop.FindMethod(GetType(), methodName, 0) == null) { Debug.LogError($"Trying to Invoke method: {GetType().Name}.{methodName} couldn't be called."); return; }
            Coroutines.invokes.Add(new Coroutines.Inv { mb = this, name = methodName, due = Time.Now + time, stamp = Time.frameCount });
        }
        public void CancelInvoke() => Coroutines.invokes.RemoveAll(i => i.mb == (object)this);
        public void CancelInvoke(string methodName) => Coroutines.invokes.RemoveAll(i => i.mb == (object)this && i.name == methodName);
        public bool IsInvoking() => Coroutines.invokes.Exists(i => i.mb == (object)this);
        public bool IsInvoking(string methodName) => Coroutines.invokes.Exists(i => i.mb == (object)this && i.name == methodName);
        public static void print(object message) => Debug.Log(message);
    }
}
