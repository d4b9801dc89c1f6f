// The host's tools for building a scene the way the Unity editor would have saved it: objects,
// components, inspector fields, prefabs and blank art. No rule of the game lives here.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class SceneKit
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>A GameObject with the given components, under parent (null: scene root).</summary>
    public static GameObject Obj(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (var c in components) go.AddComponent(c);
        return go;
    }

    /// <summary>A GameObject holding one component of T, returned.</summary>
    public static T Make<T>(string name, Transform parent = null) where T : Component
    {
        return Obj(name, parent, typeof(T)).GetComponent<T>();
    }

    /// <summary>A field of any access declared in the type or a base class, or null.</summary>
    public static FieldInfo Field(Type type, string name)
    {
        for (var t = type; t != null; t = t.BaseType)
        {
            var f = t.GetField(name, All | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        return null;
    }

    /// <summary>Sets an inspector field (public or [SerializeField], in T or a base class).</summary>
    public static T Set<T>(this T target, string field, object value)
    {
        (Field(target.GetType(), field) ?? throw new MissingFieldException(target.GetType().Name, field)).SetValue(target, value);
        return target;
    }

    /// <summary>Reads a field of any access, in T or a base class.</summary>
    public static object Get(object target, string field)
    {
        return (Field(target.GetType(), field) ?? throw new MissingFieldException(target.GetType().Name, field)).GetValue(target);
    }

    static Transform prefabRoot;

    /// <summary>
    /// Prefabs are kept under one inactive object, so they never wake; Instantiate gives active
    /// copies. The holder lives as long as the scene that built it, or forever when kept.
    /// </summary>
    static Transform PrefabRoot
    {
        get
        {
            if (prefabRoot == null)
            {
                prefabRoot = new GameObject("[Prefabs]").transform;
                prefabRoot.gameObject.SetActive(false);
            }
            return prefabRoot;
        }
    }

    /// <summary>A prefab: an object under the prefab holder (see PrefabRoot).</summary>
    public static GameObject Prefab(string name, params Type[] components) => Obj(name, PrefabRoot, components);

    /// <summary>Missing art: a blank placeholder named after its path.</summary>
    public static Sprite Art(string path) => Resources.Load<Sprite>(path);

    /// <summary>A blank sprite of the given size in world units, for art whose size the code reads.</summary>
    public static Sprite Art(string path, float width, float height)
    {
        var s = Sprite.Create(new Texture2D((int)(width * 100), (int)(height * 100)), new Rect(0, 0, width * 100, height * 100), new Vector2(0.5f, 0.5f), 100);
        s.name = path;
        return s;
    }

    /// <summary>A UI GameObject (with a RectTransform) holding the given components, under parent.</summary>
    public static GameObject UI(string name, Transform parent = null, params Type[] components)
    {
        var go = new GameObject(name);
        go.AddComponent<RectTransform>();
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (var c in components) go.AddComponent(c);
        return go;
    }

    /// <summary>A UI GameObject holding one component of T (a RectTransform: the object's own), returned.</summary>
    public static T UI<T>(string name, Transform parent = null) where T : Component
    {
        var go = UI(name, parent);
        var c = go.GetComponent<T>();
        return c != null ? c : go.AddComponent<T>();
    }

    /// <summary>A prefab (see Prefab) with a RectTransform, for UI.</summary>
    public static GameObject UIPrefab(string name, params Type[] components) => UI(name, PrefabRoot, components);

    /// <summary>
    /// For each inspector field named: a child object of that name holding a T, set into the field
    /// (a UI child under a RectTransform parent, else a plain one).
    /// </summary>
    public static void Fill<T>(Component target, Transform parent, params string[] fields) where T : Component
    {
        foreach (var f in fields)
        {
            if (parent is RectTransform) target.Set(f, UI<T>(f, parent));
            else if (typeof(T) == typeof(Transform)) target.Set(f, Obj(f, parent).transform);
            else target.Set(f, Make<T>(f, parent));
        }
    }

    /// <summary>For each GameObject field named: a child object of that name, set into the field.</summary>
    public static void Objs(Component target, Transform parent, params string[] fields)
    {
        foreach (var f in fields) target.Set(f, parent is RectTransform ? UI(f, parent) : Obj(f, parent));
    }

    /// <summary>For each Sprite field named: blank art at dir/field.</summary>
    public static void Arts(Component target, string dir, params string[] fields)
    {
        foreach (var f in fields) target.Set(f, Art(dir + "/" + f));
    }

    /// <summary>Saved inactive in the scene.</summary>
    public static GameObject Off(this GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>The scene's camera, tagged MainCamera (Camera.main).</summary>
    public static Camera MainCamera()
    {
        var cam = Make<Camera>("Main Camera");
        cam.gameObject.tag = "MainCamera";
        return cam;
    }

    /// <summary>Reads src/Data/file (copied beside the game) into the component's fields.</summary>
    public static void LoadData(object target, string file)
    {
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file)), target);
    }

    /// <summary>
    /// An Animator on go playing one clip of the given length whose events call methods of go's
    /// scripts at their times, e.g. Clip(go, "Strike", 1, (0.4f, "ThunderBomb")).
    /// </summary>
    public static Animator Clip(GameObject go, string name, float length, params (float time, string method)[] events)
    {
        var clip = new AnimationClip { name = name, length = length };
        foreach (var (time, method) in events) clip.AddEvent(new AnimationEvent { time = time, functionName = method });
        var animator = go.GetComponent<Animator>() ?? go.AddComponent<Animator>();
        animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { clip } };
        return animator;
    }
}
