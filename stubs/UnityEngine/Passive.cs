// Stands in for the Unity engine's components and assets that hold values and show nothing (rendering, audio, animation with its clip events, particles, camera, canvas).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100;
        public Bounds bounds => new Bounds(new Vector3((0.5f - pivot.x / rect.width) * rect.width / pixelsPerUnit, (0.5f - pivot.y / rect.height) * rect.height / pixelsPerUnit, 0),
            new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        Sprite() { }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) =>
            new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = texture?.name ?? "" };
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
        /// <summary>
        /// Any name yields a shader here, created and cached on first use, whereas Unity's
        /// Shader.Find returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { if (!known.TryGetValue(name, out var s) || !s) known[name] = s = new Shader { name = name }; return s; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        Material() : this((Shader)null) { }
        public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
        public Material(Material source) { shader = source.shader; name = source.name; props = new Dictionary<string, object>(source.props); }
        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => props.TryGetValue("_MainTex", out var v) ? (Texture)v : null; set => props["_MainTex"] = value; }
        /// <summary>
        /// True only for properties set on this material in this stub, while Unity answers from the
        /// shader's property list.
        /// </summary>
        public bool HasProperty(string name) => props.ContainsKey(name);
        public void SetFloat(string name, float value) => props[name] = value;
        public float GetFloat(string name) => props.TryGetValue(name, out var v) && v is float f ? f : 0;
        public void SetInt(string name, int value) => props[name] = (float)value;
        public int GetInt(string name) => (int)GetFloat(name);
        public void SetColor(string name, Color value) => props[name] = value;
        public Color GetColor(string name) => props.TryGetValue(name, out var v) && v is Color c ? c : Color.white;
    }

    public sealed class Font : Object { }

    public class Renderer : Component
    {
        [SerializeField] Material shared;
        bool instanced;
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Means only enabled and active here, while Unity's isVisible reports whether any camera
        /// renders it.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public Material sharedMaterial { get => shared ??= new Material(Shader.Find("Sprites/Default")) { name = "Sprites-Default" }; set { shared = value; instanced = false; } }
        public Material material
        {
            get { if (!instanced) { shared = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" }; instanced = true; } return shared; }
            set => sharedMaterial = value;
        }
        /// <summary>
        /// Holds one material at most in this stub, while Unity's renderers keep one per submesh.
        /// </summary>
        public Material[] sharedMaterials { get => new[] { sharedMaterial }; set => sharedMaterial = value.Length > 0 ? value[0] : null; }
        public Material[] materials { get => new[] { material }; set => material = value.Length > 0 ? value[0] : null; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get => SortingLayer.IDToName(sortingLayerID); set => sortingLayerID = SortingLayer.NameToID(value); }
        public int sortingOrder { get; set; }
        /// <summary>
        /// A zero-size box at the transform here, not the world bounds of rendered geometry as in
        /// Unity.
        /// </summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return new Bounds(transform.position, Vector3.zero);
                var s = transform.lossyScale; var z = sprite.bounds.size;
                return new Bounds(transform.position, new Vector3(z.x * Math.Abs(s.x), z.y * Math.Abs(s.y), 0));
            }
        }
    }
    public class MeshRenderer : Renderer { }

    public static class SortingLayer
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string> { [0] = "Default" };
        public static int NameToID(string name)
        {
            if (string.IsNullOrEmpty(name) || name == "Default") return 0;
            uint h = 2166136261; foreach (char c in name) h = (h ^ c) * 16777619;
            int id = (int)(h & 0x7fffffff) | 1;
            names[id] = name;
            return id;
        }
        public static string IDToName(int id) => names.TryGetValue(id, out var n) ? n : "";
    }

    public sealed class AudioClip : Object
    {
        public float length { get; set; } = 1;
        public int samples => (int)(length * frequency);
        public int frequency { get; set; } = 44100;
        public int channels { get; set; } = 2;
    }

    public class AudioSource : Behaviour
    {
        double started = double.NaN, pausedAt = double.NaN;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;
        public bool mute { get; set; }
        public float time => double.IsNaN(started) ? 0 : (float)((double.IsNaN(pausedAt) ? Time.ut : pausedAt) - started);
        public bool isPlaying => !double.IsNaN(started) && double.IsNaN(pausedAt) && (loop || clip != null && Time.ut - started < clip.length);
        public void Play() { started = Time.ut; pausedAt = double.NaN; }
        public void Stop() { started = double.NaN; pausedAt = double.NaN; }
        public void Pause() { if (!double.IsNaN(started) && double.IsNaN(pausedAt)) pausedAt = Time.ut; }
        public void UnPause() { if (!double.IsNaN(pausedAt)) { started += Time.ut - pausedAt; pausedAt = double.NaN; } }
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1);
        /// <summary>
        /// Plays nothing in this stub, unlike Unity, which plays the clip once at the scaled
        /// volume.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        void OnEnable() { if (playOnAwake && clip != null) Play(); }
        void OnDisable() => Stop();
    }
    public class AudioListener : Behaviour { public static float volume { get; set; } = 1; public static bool pause { get; set; } }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        /// <summary>
        /// Length and loop are fixed at 1 and false here, where Unity reports them from the playing
        /// state's clip.
        /// </summary>
        public float length => 1;
        public float speed { get; internal set; }
        public bool loop => false;
        public int shortNameHash => Animator.StringToHash(state ?? "");
        public int fullPathHash => Animator.StringToHash("Base Layer." + state);
        public bool IsName(string name) => name == state || name == "Base Layer." + state;
    }

    // A clip's events call the named method on the animator's object when the clip's time passes them.
    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> list = new List<AnimationEvent>();
        public float length { get; set; } = 1;
        public AnimationEvent[] events => list.ToArray();
        public void AddEvent(AnimationEvent evt) => list.Add(evt);
    }

    // Holds the clips of the controller's states, each state named as its clip; the first is the default state.
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "";
        double mark; float elapsed, spd = 1, fired;
        double Clock => updateMode == AnimatorUpdateMode.UnscaledTime ? Time.ut : Time.t;
        float Elapsed => elapsed + (float)Math.Max(0, Clock - mark) * spd;
        void Restart(string s, float t) { state = s; elapsed = t * Length; fired = elapsed - 1e-6f; mark = Clock; }
        public AnimatorUpdateMode updateMode { get; set; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        AnimationClip Clip
        {
            get
            {
                var clips = runtimeAnimatorController != null ? runtimeAnimatorController.animationClips : new AnimationClip[0];
                return Array.Find(clips, c => c.name == state) ?? (state == "" && clips.Length > 0 ? clips[0] : null);
            }
        }
        float Length => Clip != null ? Clip.length : 1;
        public float speed { get => spd; set { elapsed = Elapsed; mark = Clock; spd = value; } }
        public bool applyRootMotion { get; set; }
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => Restart(stateName, float.IsInfinity(normalizedTime) ? 0 : normalizedTime);
        /// <summary>
        /// Switches at once with no blend, ignoring the transition duration Unity fades over.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) => Play(stateName, layer, normalizedTimeOffset);
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1) => Play(stateName, layer);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state, normalizedTime = (on ? Elapsed : elapsed) / Length, speed = spd };
        /// <summary>
        /// Parameters are only stored in this stub and start no transitions, unlike Unity, where
        /// the controller's conditions read them.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters.Remove(name);
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
        /// <summary>
        /// A plain polynomial hash, so its values differ from those Unity's StringToHash returns
        /// for the same name.
        /// </summary>
        public static int StringToHash(string name) { int h = 0; foreach (char c in name) h = h * 31 + c; return h; }
        void OnEnable() { mark = Clock; elapsed = 0; fired = -1e-6f; }
        void OnDisable() { elapsed = Elapsed; }

        // After Update, as Unity evaluates animations: the events the clip's time has passed since the last frame.
        void LateUpdate()
        {
            var clip = Clip;
            float now = Elapsed;
            if (clip != null)
                foreach (var e in clip.events)
                    if (e.time > fired && e.time <= now)
                        foreach (var mb in GetComponents<MonoBehaviour>()) EngineLoop.Send(mb, e.functionName);
            fired = now;
        }
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float remainingLifetime { get; set; }
            public float startLifetime { get; set; }
        }
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) => this.ps = ps;
            public int maxParticles { get => ps.maxParticles; set => ps.maxParticles = value; }
            public float duration { get => ps.duration; set => ps.duration = value; }
            public bool loop { get => ps.loop; set => ps.loop = value; }
            public bool playOnAwake { get => ps.playOnAwake; set => ps.playOnAwake = value; }
        }
        [SerializeField] int maxParticles = 1000;
        [SerializeField] float duration = 5;
        [SerializeField] bool loop = true, playOnAwake = true;
        bool playing, paused;
        public MainModule main => new MainModule(this);
        public bool isPlaying => playing && !paused;
        public bool isPaused => paused;
        public bool isStopped => !playing;
        /// <summary>
        /// ParticleCount and GetParticles give 0, and Emit, Clear and SetParticles do nothing here,
        /// since this stub makes no particles, unlike Unity.
        /// </summary>
        public int particleCount => 0;
        public float time { get; set; }
        public void Play(bool withChildren = true) { playing = true; paused = false; }
        public void Stop(bool withChildren = true) { playing = false; paused = false; }
        public void Pause(bool withChildren = true) => paused = playing;
        public void Clear(bool withChildren = true) { }
        public void Emit(int count) { }
        public void Simulate(float t, bool withChildren = true, bool restart = true, bool fixedTimeStep = true) { time = restart ? t : time + t; paused = true; playing = true; }
        public int GetParticles(Particle[] particles) => 0;
        public void SetParticles(Particle[] particles, int size) { }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
    public class Camera : Behaviour
    {
        /// <summary>
        /// Falls back to the first active enabled camera when none is tagged MainCamera, where
        /// Unity returns null.
        /// </summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var c in EngineLoop.components)
                    if (c is Camera cam && !c.destroyed && cam.on && c.gameObject.activeInHierarchy)
                    {
                        if (c.CompareTag("MainCamera")) return cam;
                        first ??= cam;
                    }
                return first;
            }
        }
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5;
        public float fieldOfView { get; set; } = 60;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000;
        public float depth { get; set; }
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0);
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.SolidColor;
        public int cullingMask { get; set; } = -1;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)pixelWidth / pixelHeight;

        Vector3 Cam => transform.position;
        /// <summary>
        /// Always maps as an orthographic camera, even when orthographic is false, whereas Unity
        /// projects perspective cameras with their field of view.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 v) => new Vector3(Cam.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, Cam.y + (v.y - 0.5f) * 2 * orthographicSize, Cam.z + v.z);
        public Vector3 WorldToViewportPoint(Vector3 w) => new Vector3((w.x - Cam.x) / (2 * orthographicSize * aspect) + 0.5f, (w.y - Cam.y) / (2 * orthographicSize) + 0.5f, w.z - Cam.z);
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z);
        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(ScreenToViewportPoint(p));
        public Vector3 WorldToScreenPoint(Vector3 w) => ViewportToScreenPoint(WorldToViewportPoint(w));
        /// <summary>
        /// The ray always runs along the camera's forward from the near plane, as for an
        /// orthographic camera, even in perspective mode.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) { var w = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)); return new Ray(w, transform.forward); }
        public Ray ViewportPointToRay(Vector3 v) => ScreenPointToRay(ViewportToScreenPoint(v));
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get => SortingLayer.IDToName(sortingLayerID); set => sortingLayerID = SortingLayer.NameToID(value); }
        public bool overrideSorting { get; set; }
        public float scaleFactor { get; set; } = 1;
        public float planeDistance { get; set; } = 100;
        public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;
        public Canvas rootCanvas { get { var c = this; for (var t = transform.parent; t != null; t = t.parent) { var p = t.GetComponent<Canvas>(); if (p != null) c = p; } return c; } }
    }
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }
}
