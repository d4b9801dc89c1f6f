// Stands in for the Unity engine's 2D physics (plain integration, AABB contacts, raycasts), 3D raycasts and layer masks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        Vector2 force; Vector2? moveTo;
        public Vector2 velocity { get; set; }
        public Vector2 linearVelocity { get => velocity; set => velocity = value; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1;
        public float mass { get; set; } = 1;
        public float drag { get; set; }
        public bool simulated { get; set; } = true;
        public bool freezeRotation { get; set; }
        public RigidbodyType2D bodyType { get; set; }
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public float rotation { get => transform.eulerAngles.z; set => transform.rotation = Quaternion.Euler(0, 0, value); }
        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            if (mode == ForceMode2D.Impulse) velocity += f / mass; else force += f;
        }
        public void MovePosition(Vector2 p) => moveTo = p;

        internal void Step(float dt)
        {
            if (bodyType == RigidbodyType2D.Dynamic) velocity = (velocity + (Physics2D.gravity * gravityScale + force / mass) * dt) * (1 / (1 + dt * drag));
            force = Vector2.zero;
            if (moveTo.HasValue) { position = moveTo.Value; moveTo = null; }
            else if (bodyType != RigidbodyType2D.Static)
            {
                transform.position += (Vector3)(velocity * dt);
                if (angularVelocity != 0 && !freezeRotation) transform.Rotate(0, 0, angularVelocity * dt, Space.World);
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody
        {
            get { for (var t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody2D>(); if (r != null) return r; } return null; }
        }
        internal virtual Vector2 Size => Vector2.zero;
        public Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                var c = transform.position + Vector3.Scale(offset, s);
                var z = Size;
                // Bounds ignore the transform's rotation in this stub, whereas Unity's bounds
                // enclose the rotated shape.
                return new Bounds(new Vector3(c.x, c.y, 0), new Vector3(z.x * Math.Abs(s.x), z.y * Math.Abs(s.y), 0));
            }
        }
        public bool OverlapPoint(Vector2 p) { var b = bounds; return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y; }
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Vector2 Size => size;
    }
    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        /// <summary>
        /// A circle counts as its bounding square for contacts and raycasts here, unlike Unity,
        /// which tests the true circle.
        /// </summary>
        internal override Vector2 Size => new Vector2(2 * radius, 2 * radius);
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
        public Rigidbody2D otherRigidbody => otherCollider.attachedRigidbody;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Vector2 relativeVelocity { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public float distance { get; set; }
        public float fraction { get; set; }
        public Transform transform => collider?.transform;
        public Rigidbody2D rigidbody => collider?.attachedRigidbody;
        public static implicit operator bool(RaycastHit2D h) => h.collider != null;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5, AllLayers = -1, IgnoreRaycastLayer = 4;
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
        static HashSet<(int, int)> contacts = new HashSet<(int, int)>();
        // The project's layer collision matrix: pairs of layers whose colliders never touch.
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var key = layer1 < layer2 ? (layer1, layer2) : (layer2, layer1);
            if (ignore) ignoredLayers.Add(key); else ignoredLayers.Remove(key);
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) =>
            ignoredLayers.Contains(layer1 < layer2 ? (layer1, layer2) : (layer2, layer1));

        static List<Collider2D> Colliders() => EngineLoop.components.OfType<Collider2D>()
            .Where(c => !c.destroyed && c.on && c.gameObject.activeInHierarchy && (c.attachedRigidbody == null || c.attachedRigidbody.simulated)).ToList();
        static bool Dynamic(Rigidbody2D r) => r != null && r.bodyType == RigidbodyType2D.Dynamic;

        /// <summary>
        /// Moves bodies and reports new overlaps but never separates or bounces them, so colliders
        /// pass through each other, unlike Unity's solver.
        /// </summary>
        internal static void Step(float dt)
        {
            foreach (var rb in EngineLoop.components.OfType<Rigidbody2D>().ToArray())
                if (!rb.destroyed && rb.simulated && rb.gameObject.activeInHierarchy) rb.Step(dt);
            var cols = Colliders();
            var b = cols.Select(c => c.bounds).ToArray();
            var rbs = cols.Select(c => c.attachedRigidbody).ToArray();
            var now = new HashSet<(int, int)>();
            var enters = new List<(Collider2D, Collider2D, bool)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Rigidbody2D ra = rbs[i], rb = rbs[j];
                    if (ra == null && rb == null || ra == rb) continue;
                    if (GetIgnoreLayerCollision(cols[i].gameObject.layer, cols[j].gameObject.layer)) continue;
                    bool trig = cols[i].isTrigger || cols[j].isTrigger;
                    if (!trig && !Dynamic(ra) && !Dynamic(rb)) continue;
                    Vector3 a0 = b[i].min, a1 = b[i].max, b0 = b[j].min, b1 = b[j].max;
                    if (a0.x > b1.x || b0.x > a1.x || a0.y > b1.y || b0.y > a1.y) continue;
                    int x = cols[i].GetInstanceID(), y = cols[j].GetInstanceID();
                    var key = x < y ? (x, y) : (y, x);
                    now.Add(key);
                    if (!contacts.Contains(key)) enters.Add((cols[i], cols[j], trig));
                }
            // Only Enter messages are sent; Unity also sends Stay and Exit messages for ongoing
            // and ended contacts, which this stub never does.
            contacts = now;
            foreach (var (p, q, trig) in enters)
            {
                if (trig) { Notify(p, "OnTriggerEnter2D", q); Notify(q, "OnTriggerEnter2D", p); }
                else
                {
                    var rv = (ra: p.attachedRigidbody, rb: q.attachedRigidbody);
                    Vector2 v = (rv.rb != null ? rv.rb.velocity : Vector2.zero) - (rv.ra != null ? rv.ra.velocity : Vector2.zero);
                    Notify(p, "OnCollisionEnter2D", new Collision2D { collider = q, otherCollider = p, relativeVelocity = v });
                    Notify(q, "OnCollisionEnter2D", new Collision2D { collider = p, otherCollider = q, relativeVelocity = -v });
                }
            }
        }

        static void Notify(Collider2D self, string message, object arg)
        {
            if (self.destroyed) return;
            var targets = new List<GameObject> { self.gameObject };
            var r = self.attachedRigidbody;
            if (r != null && r.gameObject != self.gameObject) targets.Add(r.gameObject);
            foreach (var g in targets)
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour && !c.destroyed && g.activeInHierarchy) EngineLoop.Send(c, message, arg, true);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var d = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (var c in Colliders())
            {
                if (((1 << c.gameObject.layer) & layerMask) == 0) continue;
                var b = c.bounds;
                float t0 = 0, t1 = distance; Vector2 n = -d;
                bool miss = false;
                for (int k = 0; k < 2 && !miss; k++)
                {
                    float o = k == 0 ? origin.x : origin.y, dd = k == 0 ? d.x : d.y, lo = k == 0 ? b.min.x : b.min.y, hi = k == 0 ? b.max.x : b.max.y;
                    if (Math.Abs(dd) < 1e-9f) { miss = o < lo || o > hi; continue; }
                    float a = (lo - o) / dd, e = (hi - o) / dd, s = -Math.Sign(dd);
                    if (a > e) (a, e) = (e, a);
                    if (a > t0) { t0 = a; n = k == 0 ? new Vector2(s, 0) : new Vector2(0, s); }
                    t1 = Math.Min(t1, e);
                    miss = t0 > t1;
                }
                if (!miss) hits.Add(new RaycastHit2D { collider = c, distance = t0, point = origin + d * t0, normal = n, fraction = float.IsInfinity(distance) ? 0 : t0 / distance });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        internal static void Reset() { contacts.Clear(); gravity = new Vector2(0, -9.81f); }
    }

    public class Collider : Component { public bool enabled { get; set; } = true; public bool isTrigger { get; set; } }
    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Transform transform => collider?.transform;
    }
    public static class Physics
    {
        /// <summary>
        /// 3D raycasts always miss in this stub and leave hitInfo default, whereas Unity tests them
        /// against 3D colliders.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -5) { hitInfo = default; return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = -5) => false;
    }

    [Serializable]
    public struct LayerMask
    {
        /// <summary>
        /// Layer names are fixed here rather than read from the project's layer settings as in
        /// Unity.
        /// </summary>
        static readonly string[] names = new string[32];
        static LayerMask()
        {
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
            names[8] = "Floor"; names[9] = "Player"; names[10] = "Building";
        }
        [SerializeField] int m_Mask;
        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask m) => m.m_Mask;
        public static implicit operator LayerMask(int v) => new LayerMask { m_Mask = v };
        public static int NameToLayer(string name) => Array.IndexOf(names, name);
        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? names[layer] ?? "" : "";
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }
}
