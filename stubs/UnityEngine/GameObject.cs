// Stands in for the Unity engine's GameObject (components, active state, layer, tag).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeRaw = true, keep, asset;
        Transform _transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            _transform = new Transform();
            Attach(_transform);
            EngineLoop.objects.Add(this);
        }
        public GameObject(string name, params Type[] components) : this(name) { foreach (var t in components) AddComponent(t); }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any value is kept here; Unity accepts only layers 0 to 31 and logs an error otherwise.
        /// </summary>
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string t) => tag == t;
        public bool activeSelf => activeRaw;
        public bool activeInHierarchy => activeRaw && !destroyed && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy);
        [Obsolete] public bool active { get => activeInHierarchy; set => SetActive(value); }
        public bool isStatic { get; set; }
        public UnityEngine.SceneManagement.Scene scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene();

        public void SetActive(bool value)
        {
            if (activeRaw == value || destroyed) return;
            activeRaw = value;
            EngineLoop.SyncTree(this);
        }

        internal void MakeAsset()
        {
            asset = true;
            EngineLoop.objects.Remove(this);
            foreach (var c in components) EngineLoop.components.Remove(c);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (!asset) EngineLoop.components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            if (destroyed) return null;
            if (typeof(Transform).IsAssignableFrom(t))
            {
                if (t.IsInstanceOfType(_transform)) return _transform;
                var rt = (Transform)Activator.CreateInstance(t, true);
                var old = _transform;
                rt.gameObject = this;
                rt.CopyFrom(old);
                rt.parentRaw = old.parentRaw;
                if (old.parentRaw != null) old.parentRaw.children[old.parentRaw.children.IndexOf(old)] = rt;
                foreach (var ch in old.children) { ch.parentRaw = rt; rt.children.Add(ch); }
                components[components.IndexOf(old)] = rt;
                int i = EngineLoop.components.IndexOf(old);
                if (i >= 0) EngineLoop.components[i] = rt;
                old.destroyed = true;
                return _transform = rt;
            }
            // RequireComponent and DisallowMultipleComponent are not honoured here. Unity also
            // adds the required components and refuses a second copy of a disallowed one.
            var c = (Component)Activator.CreateInstance(t, true);
            Attach(c);
            EngineLoop.Sync(c);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in components) if (type.IsInstanceOfType(c)) return c; return null; }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in components) if (c is T t) l.Add(t); return l.ToArray(); }
        public Component[] GetComponents(Type type) { var l = new List<Component>(); foreach (var c in components) if (type.IsInstanceOfType(c)) l.Add(c); return l.ToArray(); }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return default;
            var t = GetComponent<T>();
            if (t != null) return t;
            foreach (var ch in _transform.children) { t = ch.gameObject.GetComponentInChildren<T>(includeInactive); if (t != null) return t; }
            return default;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) { var l = new List<T>(); Collect(l, includeInactive); return l.ToArray(); }
        void Collect<T>(List<T> l, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (var c in components) if (c is T t) l.Add(t);
            foreach (var ch in _transform.children) ch.gameObject.Collect(l, includeInactive);
        }
        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (var tr = _transform; tr != null; tr = tr.parent)
                if (includeInactive || tr.gameObject.activeInHierarchy) { var t = tr.gameObject.GetComponent<T>(); if (t != null) return t; }
            return default;
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            for (var tr = _transform; tr != null; tr = tr.parent)
                if (includeInactive || tr.gameObject.activeInHierarchy) l.AddRange(tr.gameObject.GetComponents<T>());
            return l.ToArray();
        }

        /// <summary>
        /// Only an exact name matches here; Unity's Find also takes a hierarchy path with '/'
        /// separators.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var g in EngineLoop.objects) if (!g.destroyed && g.activeInHierarchy && g.name == name) return g;
            return null;
        }
        /// <summary>
        /// A tag that is not defined just gives null here, whereas Unity throws when the tag is
        /// missing from the Tag Manager.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (var g in EngineLoop.objects) if (!g.destroyed && g.activeInHierarchy && g.tag == tag) return g;
            return null;
        }
    }
}
