// Stands in for Unity's UnityEngine.EventSystems: pointer events and their handlers (no raycasting).
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> enabledSystems = new List<EventSystem>();

        // The last enabled EventSystem (null when none is enabled: then no pointer events are sent).
        public static EventSystem current
        {
            get { enabledSystems.RemoveAll(e => e == null); return enabledSystems.Count > 0 ? enabledSystems[enabledSystems.Count - 1] : null; }
        }

        protected virtual void OnEnable() => enabledSystems.Add(this);
        protected virtual void OnDisable() => enabledSystems.Remove(this);
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    // For the host, not part of Unity: a finger pressing, dragging and lifting on a GameObject, sent as the
    // EventSystem would: to the first object from target up its parents that has an enabled handler, and to
    // every enabled handler there. Nothing is sent while no EventSystem is enabled. delta is the move since
    // this pointer's last event. Returns whether a handler ran.
    public static class PointerInput
    {
        static readonly Dictionary<int, Vector2> last = new Dictionary<int, Vector2>();

        public static bool Down(GameObject target, Vector2 position, int pointerId = 0)
        {
            last.Remove(pointerId);
            return Send<IPointerDownHandler>(target, position, pointerId, (h, e) => h.OnPointerDown(e));
        }

        public static bool Drag(GameObject target, Vector2 position, int pointerId = 0) =>
            Send<IDragHandler>(target, position, pointerId, (h, e) => h.OnDrag(e));

        public static bool Up(GameObject target, Vector2 position, int pointerId = 0)
        {
            bool sent = Send<IPointerUpHandler>(target, position, pointerId, (h, e) => h.OnPointerUp(e));
            last.Remove(pointerId);
            return sent;
        }

        static bool Send<T>(GameObject target, Vector2 position, int pointerId, Action<T, PointerEventData> call)
        {
            var system = EventSystem.current;
            if (system == null || target == null) return false;
            var data = new PointerEventData(system) { pointerId = pointerId, position = position, delta = Vector2.zero };
            if (last.TryGetValue(pointerId, out var from)) data.delta = new Vector2(position.x - from.x, position.y - from.y);
            last[pointerId] = position;
            for (var t = target.transform; t != null; t = t.parent)
            {
                var handlers = new List<T>();
                foreach (var c in t.GetComponents<Component>())
                    if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled)) handlers.Add(h);
                foreach (var h in handlers) call(h, data);
                if (handlers.Count > 0) return true;
            }
            return false;
        }
    }
}
