// Plain stand-in for Unity (not Unity's code): JsonUtility over the fields Unity serializes
// (public or [SerializeField]; nested types need [Serializable]; the root type does not).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        static IEnumerable<FieldInfo> JsonFields(Type t)
        {
            var chain = new List<Type>();
            for (Type k = t; k != null && k != typeof(object); k = k.BaseType) chain.Insert(0, k);
            foreach (var k in chain)
                foreach (var f in k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (Engine.SerializedField(f) && Engine.SerializedFieldType(f.FieldType)
                        && !typeof(Object).IsAssignableFrom(Engine.ListElement(f.FieldType) ?? f.FieldType))
                        yield return f;
        }

        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            var sb = new StringBuilder();
            WriteObject(sb, obj, obj.GetType(), 0);
            return sb.ToString();
        }

        static void WriteObject(StringBuilder sb, object obj, Type t, int depth)
        {
            sb.Append('{');
            bool first = true;
            foreach (var f in JsonFields(t))
            {
                if (!first) sb.Append(',');
                first = false;
                WriteString(sb, f.Name);
                sb.Append(':');
                WriteValue(sb, f.GetValue(obj), f.FieldType, depth + 1);
            }
            sb.Append('}');
        }

        static void WriteValue(StringBuilder sb, object v, Type t, int depth)
        {
            Type e = Engine.ListElement(t);
            if (e != null)
            {
                sb.Append('[');
                if (v != null)
                {
                    bool first = true;
                    foreach (var item in (IEnumerable)v) { if (!first) sb.Append(','); first = false; WriteValue(sb, item, e, depth); }
                }
                sb.Append(']');
            }
            else if (t == typeof(string)) WriteString(sb, (string)v ?? "");
            else if (t == typeof(bool)) sb.Append((bool)v ? "true" : "false");
            else if (t.IsEnum) sb.Append(System.Convert.ToInt64(v, Inv).ToString(Inv));
            else if (t == typeof(float)) sb.Append(((float)v).ToString("R", Inv));
            else if (t == typeof(double)) sb.Append(((double)v).ToString("R", Inv));
            else if (t.IsPrimitive) sb.Append(System.Convert.ToString(v, Inv));
            else if (depth > 10) sb.Append("{}");
            else WriteObject(sb, v ?? Create(t), t, depth);
        }

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4")); else sb.Append(c);
                        break;
                }
            sb.Append('"');
        }

        static object Create(Type t) => t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return default;
            var r = new Reader(json);
            object tree = r.Value();
            r.End();
            if (!(tree is Dictionary<string, object> d)) throw new ArgumentException("JSON must be an object");
            return (T)Bind(d, typeof(T));
        }

        static object Bind(Dictionary<string, object> d, Type t)
        {
            // Any type is simply constructed here, MonoBehaviour and ScriptableObject types
            // included, whereas Unity's FromJson refuses those and leaves them to
            // FromJsonOverwrite.
            object obj = Create(t);
            foreach (var f in JsonFields(t))
                if (d.TryGetValue(f.Name, out object node) && ConvertNode(node, f.FieldType, out object v)) f.SetValue(obj, v);
            return obj;
        }

        static bool ConvertNode(object node, Type t, out object v)
        {
            v = null;
            if (node == null) return false;
            Type e = Engine.ListElement(t);
            if (e != null)
            {
                if (!(node is List<object> items)) return false;
                IList list = t.IsArray ? Array.CreateInstance(e, items.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < items.Count; i++)
                {
                    object ev = ConvertNode(items[i], e, out object x) ? x : (e.IsValueType ? Activator.CreateInstance(e) : null);
                    if (t.IsArray) list[i] = ev; else list.Add(ev);
                }
                v = list;
                return true;
            }
            if (t == typeof(string)) { v = node as string; return v != null; }
            if (t == typeof(bool)) { if (node is bool b) v = b; return node is bool; }
            if (node is Number n)
            {
                Type numericType = t.IsEnum ? Enum.GetUnderlyingType(t) : t;
                if (!numericType.IsPrimitive) return false;
                object parsed = long.TryParse(n.text, NumberStyles.Integer, Inv, out long l) && numericType != typeof(float) && numericType != typeof(double)
                    ? System.Convert.ChangeType(l, numericType, Inv)
                    : System.Convert.ChangeType(double.Parse(n.text, Inv), numericType, Inv);
                v = t.IsEnum ? Enum.ToObject(t, parsed) : parsed;
                return true;
            }
            if (node is Dictionary<string, object> d && !t.IsPrimitive && !t.IsEnum) { v = Bind(d, t); return true; }
            return false;
        }

        sealed class Number { public string text; }

        /// <summary>A small JSON reader: objects become dictionaries, arrays lists, numbers keep their text.</summary>
        sealed class Reader
        {
            readonly string s;
            int i;
            public Reader(string s) { this.s = s; }

            void Skip() { while (i < s.Length && (char.IsWhiteSpace(s[i]) || s[i] == '\uFEFF')) i++; }
            Exception Error() => new ArgumentException("JSON parse error at " + i);
            public void End() { Skip(); if (i < s.Length) throw Error(); }

            public object Value()
            {
                Skip();
                if (i >= s.Length) throw Error();
                char c = s[i];
                if (c == '{')
                {
                    var d = new Dictionary<string, object>();
                    i++; Skip();
                    if (i < s.Length && s[i] == '}') { i++; return d; }
                    while (true)
                    {
                        Skip();
                        string key = Value() as string ?? throw Error();
                        Skip();
                        if (i >= s.Length || s[i++] != ':') throw Error();
                        d[key] = Value();
                        Skip();
                        if (i < s.Length && s[i] == ',') { i++; continue; }
                        if (i < s.Length && s[i] == '}') { i++; return d; }
                        throw Error();
                    }
                }
                if (c == '[')
                {
                    var list = new List<object>();
                    i++; Skip();
                    if (i < s.Length && s[i] == ']') { i++; return list; }
                    while (true)
                    {
                        list.Add(Value());
                        Skip();
                        if (i < s.Length && s[i] == ',') { i++; continue; }
                        if (i < s.Length && s[i] == ']') { i++; return list; }
                        throw Error();
                    }
                }
                if (c == '"') return Str();
                if (Word("true")) return true;
                if (Word("false")) return false;
                if (Word("null")) return null;
                int start = i;
                while (i < s.Length && "+-0123456789.eE".IndexOf(s[i]) >= 0) i++;
                if (i == start) throw Error();
                return new Number { text = s.Substring(start, i - start) };
            }

            bool Word(string w)
            {
                if (string.CompareOrdinal(s, i, w, 0, w.Length) != 0) return false;
                i += w.Length;
                return true;
            }

            string Str()
            {
                var sb = new StringBuilder();
                i++;
                while (i < s.Length)
                {
                    char c = s[i++];
                    if (c == '"') return sb.ToString();
                    if (c != '\\') { sb.Append(c); continue; }
                    if (i >= s.Length) break;
                    char esc = s[i++];
                    switch (esc)
                    {
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        case 't': sb.Append('\t'); break;
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case 'u':
                            if (i + 4 > s.Length) throw Error();
                            sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber, Inv));
                            i += 4;
                            break;
                        default: sb.Append(esc); break;
                    }
                }
                throw Error();
            }
        }
    }
}
