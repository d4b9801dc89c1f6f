// Stands in for the Unity engine's base Object (identity, destroyed-equals-null, Destroy, Instantiate, Find).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideAndDontSave = 61, DontSave = 52 }

    public class Object
    {
        static int nextId;
        int id = --nextId;
        internal bool destroyed;
        internal string _name;

        public string name
        {
            get => this is Component c && (object)c.gameObject != null ? c.gameObject._name : _name;
            set { if (this is Component c && (object)c.gameObject != null) c.gameObject._name = value; else _name = value; }
        }
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() => id;
        public override string ToString() => IsNull(this) ? "null" : $"{name} ({GetType().FullName})";
        public override int GetHashCode() => id;
        public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) EngineLoop.pendingDestroy.Add((obj, Time.t + Math.Max(t, 0))); }
        public static void DestroyImmediate(Object obj) => EngineLoop.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            // Walks up to the root and keeps the whole hierarchy even from a child; Unity keeps
            // only root GameObjects or components on them, and for anything else logs a warning
            // and keeps nothing.
            var root = go.transform; while (root.parent != null) root = root.parent;
            root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object FindObjectOfType(Type t) => FindObjectsOfType(t).FirstOrDefault();
        public static Object[] FindObjectsOfType(Type t) => FindObjectsOfType(t, false);
        public static Object[] FindObjectsOfType(Type t, bool includeInactive)
        {
            if (t == typeof(GameObject)) return EngineLoop.objects.Where(g => !g.destroyed && (includeInactive || g.activeInHierarchy)).ToArray();
            return EngineLoop.components.Where(c => !c.destroyed && t.IsInstanceOfType(c) && (includeInactive || c.gameObject.activeInHierarchy)).ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);
        public static Object Instantiate(Object original) => Clone(original, null);
        public static Object Instantiate(Object original, Transform parent) => Instantiate(original, parent, false);
        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) => Clone(original, t => t.SetParent(parent, worldPositionStays));
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, t => { t.position = position; t.rotation = rotation; });
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) =>
            Clone(original, t => { t.SetParent(parent, false); t.position = position; t.rotation = rotation; });

        static Object Clone(Object original, Action<Transform> place)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // Objects other than GameObjects, components and Material are copied with
                // MemberwiseClone, a shallow copy, so reference fields such as arrays and lists
                // stay shared with the original; Unity copies serialized fields, giving the clone
                // its own arrays.
                var copy = original is Material mat ? new Material(mat) : (Object)original.MemberwiseClone();
                copy.id = --nextId; copy.destroyed = false; copy._name = original._name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            GameObject root;
            EngineLoop.hold++;
            try
            {
                root = CloneNode(srcGo, null, map, pairs);
                foreach (var (s, d) in pairs)
                {
                    foreach (var f in Ser.Fields(s.GetType())) f.SetValue(d, Ser.Copy(f.GetValue(s), f.FieldType, map, 0));
                    if (s is Behaviour sb) ((Behaviour)d).on = sb.on;
                }
                root._name = srcGo._name + "(Clone)";
                if (place != null) place(root.transform);
                else { root.transform.position = srcGo.transform.position; root.transform.rotation = srcGo.transform.rotation; }
            }
            finally { EngineLoop.hold--; }
            EngineLoop.SyncTree(root);
            return original is GameObject ? root : map[original];
        }

        static GameObject CloneNode(GameObject s, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var d = new GameObject(s._name) { layer = s.layer, tag = s.tag };
            d.activeRaw = s.activeRaw;
            map[s] = d;
            if (s.transform is RectTransform) d.AddComponent<RectTransform>();
            d.transform.CopyFrom(s.transform);
            map[s.transform] = d.transform;
            if (parent != null) d.transform.SetParent(parent, false);
            foreach (var c in s.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                d.Attach(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var ch in s.transform.children.ToArray()) CloneNode(ch.gameObject, d.transform, map, pairs);
            return d;
        }
    }
}

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }
}
