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
            case "show":
                Console.WriteLine(Show(Value(words[1])));
                return;
        }
        string[] path = words[0].Split('.');
        object target = Live(path[0]);
        // A pointer handler (OnPointerDown, OnDrag, OnPointerUp) called without arguments gets the
        // finger's event on that object.
        var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == path[1] && (m.GetParameters().Length == words.Length - 1
                || words.Length == 1 && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[] { typeof(PointerEventData) })))
            ?? throw new MissingMethodException(path[0], path[1]);
        var parameters = method.GetParameters();
        var values = new object[parameters.Length];
        for (int i = 0; i < values.Length; i++)
            values[i] = i + 1 < words.Length ? Convert(words[i + 1], parameters[i].ParameterType)
                : new PointerEventData(EventSystem.current) { position = ((Component)target).transform.position };
        method.Invoke(target, values);
        EngineLoop.Frame();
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
        foreach (string name in names.Skip(1))
        {
            var type = value.GetType();
            var field = SceneKit.Field(type, name);
            if (field != null) value = field.GetValue(value);
            else value = (type.GetProperty(name, All) ?? throw new MissingMemberException(type.Name, name)).GetValue(value);
        }
        return value;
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
