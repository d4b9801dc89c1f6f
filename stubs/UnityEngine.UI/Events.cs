// Stands in for Unity's UnityEngine.Events (UnityEvent and its listeners).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        protected readonly List<UnityAction> listeners = new List<UnityAction>();
        public void RemoveAllListeners() => listeners.Clear();
    }

    [System.Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        // Listeners added or removed by a listener take effect from the next Invoke, as in Unity.
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }
}
