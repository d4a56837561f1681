// Stand-in for UnityEngine.JsonUtility: JSON to and from objects by their serialized fields (public fields and
// [SerializeField] ones, names matched exactly; arrays, List<T>, nested serializable classes, enums as numbers).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static partial class JsonUtility
    {
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            using (var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                // Any type is built here, including MonoBehaviour and ScriptableObject types.
                // Unity's FromJson throws ArgumentException for types derived from
                // UnityEngine.Object.
                var o = Activator.CreateInstance(type, true);
                Fill(o, doc.RootElement);
                return o;
            }
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            var seen = new List<FieldInfo>();
            for (var x = t; x != null && x != typeof(object) && x != typeof(Object) && x != typeof(MonoBehaviour) && x != typeof(ScriptableObject); x = x.BaseType)
                foreach (var f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))) seen.Add(f);
            return seen;
        }

        static void Fill(object o, JsonElement e)
        {
            foreach (var f in Fields(o.GetType()))
                if (e.TryGetProperty(f.Name, out var v)) f.SetValue(o, Convert(v, f.FieldType, f.GetValue(o)));
        }

        static object Convert(JsonElement v, Type t, object existing)
        {
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ValueKind == JsonValueKind.Null ? null : v.GetRawText();
            if (t.IsEnum) return Enum.ToObject(t, v.ValueKind == JsonValueKind.Number ? v.GetInt64() : 0);
            if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
            if (t.IsPrimitive || t == typeof(decimal))
            {
                if (v.ValueKind == JsonValueKind.Number)
                {
                    bool real = t == typeof(double) || t == typeof(float) || t == typeof(decimal);
                    object n = !real && v.TryGetInt64(out var l) ? (object)l : v.GetDouble();
                    return System.Convert.ChangeType(n, t, CultureInfo.InvariantCulture);
                }
                if (v.ValueKind == JsonValueKind.String && double.TryParse(v.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var p)) return System.Convert.ChangeType(p, t, CultureInfo.InvariantCulture);
                return Activator.CreateInstance(t);
            }
            if (t.IsArray)
            {
                var et = t.GetElementType();
                if (v.ValueKind != JsonValueKind.Array) return Array.CreateInstance(et, 0);
                var arr = Array.CreateInstance(et, v.GetArrayLength());
                int i = 0;
                foreach (var item in v.EnumerateArray()) arr.SetValue(Convert(item, et, null), i++);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = t.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(t);
                if (v.ValueKind == JsonValueKind.Array) foreach (var item in v.EnumerateArray()) list.Add(Convert(item, et, null));
                return list;
            }
            if (typeof(Object).IsAssignableFrom(t)) return existing;
            if (v.ValueKind != JsonValueKind.Object) return existing ?? (t.IsValueType ? Activator.CreateInstance(t) : null);
            var o = existing ?? Activator.CreateInstance(t, true);
            Fill(o, v);
            return o;
        }

        static void Write(StringBuilder sb, object o, Type t)
        {
            // A null field other than a string is written as null here. For a null field of a
            // [Serializable] class, Unity writes an object holding that class's default values.
            if (o == null) { sb.Append(t == typeof(string) ? "\"\"" : "null"); return; }
            if (o is string s) { sb.Append(JsonSerializer.Serialize(s)); return; }
            if (o is bool b) { sb.Append(b ? "true" : "false"); return; }
            if (t.IsEnum) { sb.Append(System.Convert.ToInt64(o).ToString(CultureInfo.InvariantCulture)); return; }
            if (o is float f) { sb.Append(f.ToString("R", CultureInfo.InvariantCulture)); return; }
            if (o is double d) { sb.Append(d.ToString("R", CultureInfo.InvariantCulture)); return; }
            if (t.IsPrimitive || o is decimal) { sb.Append(System.Convert.ToString(o, CultureInfo.InvariantCulture)); return; }
            if (o is IList list)
            {
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                sb.Append('[');
                for (int i = 0; i < list.Count; i++) { if (i > 0) sb.Append(','); Write(sb, list[i], et); }
                sb.Append(']');
                return;
            }
            if (o is Object uo) { sb.Append("{\"instanceID\":").Append(uo.GetInstanceID()).Append('}'); return; }
            // This stub writes a nested object for any class. Unity writes a class-typed field
            // only when that class is marked [Serializable].
            sb.Append('{');
            bool first = true;
            foreach (var fi in Fields(o.GetType()))
            {
                if (!first) sb.Append(',');
                first = false;
                sb.Append(JsonSerializer.Serialize(fi.Name)).Append(':');
                Write(sb, fi.GetValue(o), fi.FieldType);
            }
            sb.Append('}');
        }
    }
}
