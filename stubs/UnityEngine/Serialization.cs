// Stands in for the Unity engine's serializer rules (which fields Instantiate and JsonUtility copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Ser
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();
        static readonly Type[] stops = { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ValueType) };

        static bool Engine(Type t) => t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace == "TMPro");

        // Public or [SerializeField] instance fields of serializable types; engine types also keep their auto-property values.
        public static FieldInfo[] Fields(Type t)
        {
            lock (cache)
            {
                if (cache.TryGetValue(t, out var r)) return r;
                var l = new List<FieldInfo>();
                for (var x = t; x != null && Array.IndexOf(stops, x) < 0; x = x.BaseType)
                    foreach (var f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsInitOnly && !f.IsNotSerialized && Serializable(f.FieldType) &&
                            (f.IsPublic || f.IsDefined(typeof(SerializeField)) || Engine(x) && f.Name.EndsWith("k__BackingField")))
                            l.Add(f);
                return cache[t] = l.ToArray();
            }
        }

        static bool Plain(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) ||
            !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && !t.IsPointer && t.IsSerializable &&
            t.Assembly != typeof(object).Assembly && !typeof(IEnumerable).IsAssignableFrom(t);

        public static bool Serializable(Type t) =>
            Plain(t) || t.IsArray && t.GetArrayRank() == 1 && Plain(t.GetElementType()) || IsList(t) && Plain(t.GetGenericArguments()[0]);

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        public static Type Element(Type t) => t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];

        public static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); } catch { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        // Deep copy for Instantiate: references to objects inside the copied hierarchy go to their copies.
        public static object Copy(object v, Type t, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the copy. Unity's serializer does not keep null for a
            // serializable class field and gives the copy a new instance instead.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is Array a)
            {
                var e = t.GetElementType(); var r = Array.CreateInstance(e, a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), e, map, depth + 1), i);
                return r;
            }
            if (v is IList l)
            {
                var e = Element(t); var r = (IList)Activator.CreateInstance(t);
                foreach (var x in l) r.Add(Copy(x, e, map, depth + 1));
                return r;
            }
            if (depth > 10) return t.IsValueType ? v : null;
            if (t.IsValueType && Engine(t)) return v;
            var c = t.IsValueType ? v : New(t);
            foreach (var f in Fields(t)) f.SetValue(c, Copy(f.GetValue(v), f.FieldType, map, depth + 1));
            return c;
        }
    }
}
