// Stands in for the Unity engine's JsonUtility over the fields Unity serializes.
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            using var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                WriteObject(w, obj, obj.GetType(), 0);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        static void WriteObject(Utf8JsonWriter w, object o, Type t, int depth)
        {
            w.WriteStartObject();
            if (depth < 10)
                foreach (var f in Ser.Fields(t)) { w.WritePropertyName(f.Name); Write(w, f.GetValue(o), f.FieldType, depth + 1); }
            w.WriteEndObject();
        }

        static void Write(Utf8JsonWriter w, object v, Type t, int depth)
        {
            switch (v)
            {
                // Object references are written as their name here and read back with
                // Resources.Load of that name; Unity writes an instanceID for them instead.
                case Object o: w.WriteStringValue(o ? o.name : ""); return;
                case null when typeof(Object).IsAssignableFrom(t): w.WriteStringValue(""); return;
                case null when t == typeof(string): w.WriteStringValue(""); return;
                case null when t.IsArray || typeof(IList).IsAssignableFrom(t): w.WriteStartArray(); w.WriteEndArray(); return;
                case null: WriteObject(w, Ser.New(t), t, depth); return;
                case string s: w.WriteStringValue(s); return;
                case bool b: w.WriteBooleanValue(b); return;
                case Enum: w.WriteNumberValue(Convert.ToInt64(v)); return;
                case float f: w.WriteNumberValue(f); return;
                case double d: w.WriteNumberValue(d); return;
                case char c: w.WriteNumberValue(c); return;
                case ulong u: w.WriteNumberValue(u); return;
                case IList l:
                    w.WriteStartArray();
                    foreach (var x in l) Write(w, x, Ser.Element(t), depth);
                    w.WriteEndArray(); return;
            }
            if (t.IsPrimitive) w.WriteNumberValue(Convert.ToInt64(v));
            else WriteObject(w, v, t, depth);
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            object o = Ser.New(type);
            FromJsonOverwrite(json, o);
            return o;
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json) || objectToOverwrite == null) return;
            using var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            Fill(objectToOverwrite, doc.RootElement, 0);
        }

        static void Fill(object o, JsonElement e, int depth)
        {
            if (e.ValueKind != JsonValueKind.Object || depth > 10) return;
            foreach (var f in Ser.Fields(o.GetType()))
                if (e.TryGetProperty(f.Name, out var v)) f.SetValue(o, Read(v, f.FieldType, f.GetValue(o), depth + 1));
        }

        static object Read(JsonElement e, Type t, object old, int depth)
        {
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.ValueKind == JsonValueKind.Null ? "" : e.GetRawText();
            if (typeof(Object).IsAssignableFrom(t))
                return e.ValueKind == JsonValueKind.String && e.GetString() != "" ? Resources.Load(e.GetString(), t) : null;
            if (t == typeof(bool)) return e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0;
            if (t.IsEnum)
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.TryGetInt64(out var n) ? n : (long)e.GetDouble());
            if (t.IsPrimitive)
            {
                if (e.ValueKind == JsonValueKind.String) return Convert.ChangeType(e.GetString(), t, System.Globalization.CultureInfo.InvariantCulture);
                if (t == typeof(float) || t == typeof(double)) return Convert.ChangeType(e.GetDouble(), t);
                return e.TryGetInt64(out var i) ? Convert.ChangeType(i, t) : Convert.ChangeType(Math.Round(e.GetDouble()), t);
            }
            if (t.IsArray || typeof(IList).IsAssignableFrom(t))
            {
                var et = Ser.Element(t);
                var items = e.ValueKind == JsonValueKind.Array ? e.EnumerateArray() : default;
                int count = e.ValueKind == JsonValueKind.Array ? e.GetArrayLength() : 0;
                IList r = t.IsArray ? Array.CreateInstance(et, count) : (IList)Activator.CreateInstance(t);
                int k = 0;
                if (count > 0) foreach (var x in items) { var val = Read(x, et, null, depth); if (t.IsArray) r[k++] = val; else r.Add(val); }
                return r;
            }
            var o = old ?? Ser.New(t);
            Fill(o, e, depth);
            return o;
        }
    }
}
