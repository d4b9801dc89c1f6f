// The start: plays the game from the first scene, through text commands read from standard input
// or a file, doing only what the engine, the scene and the player's finger would do.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public static int Main(string[] args)
    {
        string script = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--save" && i + 1 < args.Length) PlayerPrefs.FilePath = Path.Combine(args[++i], "PlayerPrefs.json");
            else script = args[i];
        }
        TextReader input = script != null ? new StreamReader(script) : Console.In;
        Scenes.Start();
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
        PlayerPrefs.Save();
        return 0;
    }

    /// <summary>Runs one command line.</summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "wait":
                EngineLoop.Run(float.Parse(words[1]));
                return;
            case "key":
                var key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
                Input.SetKey(key, true);
                if (words.Length > 2) EngineLoop.Run(float.Parse(words[2])); else EngineLoop.Frame();
                Input.SetKey(key, false);
                EngineLoop.Frame();
                return;
            case "swipe":
                Swipe(Point(words, 1), Point(words, 3), words.Length > 5 ? float.Parse(words[5]) : 0.1f);
                return;
            case "show":
                Console.WriteLine(Show(Value(words[1])));
                return;
        }
        string[] path = words[0].Split('.');
        object target = Live(path[0]);
        // A pointer handler (OnPointerDown, OnDrag, OnPointerUp) called without arguments gets the
        // finger's event on that object; called with X Y, at that screen point.
        static bool Pointer(MethodInfo m) => m.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[] { typeof(PointerEventData) });
        var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == path[1] && (Pointer(m) ? words.Length == 1 || words.Length == 3 : m.GetParameters().Length == words.Length - 1))
            ?? throw new MissingMethodException(path[0], path[1]);
        object[] values = Pointer(method)
            ? new object[] { new PointerEventData(EventSystem.current) { position = words.Length == 3 ? Point(words, 1) : (Vector2)((Component)target).transform.position } }
            : method.GetParameters().Select((p, i) => Convert(words[i + 1], p.ParameterType)).ToArray();
        method.Invoke(target, values);
        EngineLoop.Frame();
    }

    /// <summary>The screen point given by words[at] and words[at + 1] (X Y, in pixels).</summary>
    static Vector2 Point(string[] words, int at) => new Vector2(float.Parse(words[at]), float.Parse(words[at + 1]));

    /// <summary>
    /// The finger's part in a swipe, in screen pixels: down at from, moving each frame along the
    /// way for that many seconds, up at to.
    /// </summary>
    static void Swipe(Vector2 from, Vector2 to, float seconds)
    {
        int frames = Math.Max(1, (int)Math.Ceiling(seconds / EngineLoop.FrameTime));
        for (int i = 0; i <= frames + 1; i++)
        {
            var phase = i == 0 ? TouchPhase.Began : i > frames ? TouchPhase.Ended : TouchPhase.Moved;
            Input.SetTouches(new Touch { position = Vector2.Lerp(from, to, (float)i / frames), phase = phase });
            EngineLoop.Frame();
        }
    }

    /// <summary>
    /// The live component of the class named, as a button wired in the scene reaches it: the
    /// active ones first, else those on hidden objects of the scene; "Class[n]" picks the n-th.
    /// </summary>
    public static Component Live(string name)
    {
        int n = 0, bracket = name.IndexOf('[');
        if (bracket >= 0)
        {
            n = int.Parse(name.Substring(bracket + 1, name.Length - bracket - 2));
            name = name.Substring(0, bracket);
        }
        var type = typeof(PlayerInfo).Assembly.GetType(name) ?? throw new ArgumentException("no class " + name);
        var all = UnityEngine.Object.FindObjectsOfType(type, true).Cast<Component>().Where(c => c.transform.root.gameObject.activeSelf).ToArray();
        var live = all.Any(c => c.gameObject.activeInHierarchy) ? all.Where(c => c.gameObject.activeInHierarchy).ToArray() : all;
        return n < live.Length ? live[n] : throw new ArgumentException("no live " + name + (bracket >= 0 ? "[" + n + "]" : ""));
    }

    /// <summary>The value at Class.member[.member...], fields and properties of any access.</summary>
    public static object Value(string path)
    {
        string[] names = path.Split('.');
        object value = Live(names[0]);
        foreach (string name in names.Skip(1)) value = Member(value, name);
        return value;
    }

    static object Member(object value, string name)
    {
        var type = value.GetType();
        var field = SceneKit.Field(type, name);
        if (field != null) return field.GetValue(value);
        var property = type.GetProperty(name, All);
        if (property != null) return property.GetValue(value);
        // A member that a list lacks is read on each of its items.
        if (value is IEnumerable list && !(value is string)) return list.Cast<object>().Select(item => Member(item, name)).ToArray();
        throw new MissingMemberException(type.Name, name);
    }

    static string Show(object value)
    {
        if (value is UnityEngine.Object o) return o == null ? "null" : o.name;
        if (value is string || !(value is IEnumerable list)) return value?.ToString() ?? "null";
        return "[" + string.Join(", ", list.Cast<object>().Select(Show)) + "]";
    }

    static object Convert(string word, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, word, true);
        return System.Convert.ChangeType(word, type, System.Globalization.CultureInfo.InvariantCulture);
    }
}
