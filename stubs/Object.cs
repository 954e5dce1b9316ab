// Plain stand-in for Unity (not Unity's code): Object, Destroy/Instantiate, and the registry of objects behind them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>Base of every engine object. A destroyed object compares equal to null, as in Unity.</summary>
    public class Object
    {
        static int nextId;
        internal int id = ++nextId;
        internal bool destroyed;
        string objName = "";

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => objName;
        internal virtual void SetName(string value) => objName = value;

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object x, Object y) => IsNull(x) ? IsNull(y) : !IsNull(y) && ReferenceEquals(x, y);
        public static bool operator !=(Object x, Object y) => !(x == y);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => id;
        public override string ToString() => (destroyed ? "null" : name) + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, null);
        /// <summary>
        /// The rotation argument is ignored, since no rotation is modelled, while Unity gives the
        /// copy that rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, position);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, position);

        /// <summary>Destroyed at the end of the current frame (or after t seconds of game time).</summary>
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.doomed.Add((obj, t > 0 ? Time.time + t : float.NegativeInfinity));
        }
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        static Object Clone(Object original, Transform parent, Vector3? position)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null)
            {
                // For an object that is neither a GameObject nor a component, this is a shallow
                // copy of every field. Lists and other reference fields stay shared with the
                // original, while Unity copies the serialized data instead.
                Object copy = (Object)original.MemberwiseClone();
                copy.id = ++nextId;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            GameObject root = Engine.CopyTree(src, map, pairs);
            foreach (var (from, to) in pairs) Engine.CopyFields(from, to, map, 0);
            Transform t = root.transform;
            if (parent != null) t.SetParent(parent, position.HasValue);
            else t.localPosition = src.transform.position;
            if (position.HasValue) t.position = position.Value;
            root.name = src.name + "(Clone)";
            Engine.AwakeTree(root);
            return original is GameObject ? root : map[original];
        }
    }

    /// <summary>The stand-in's bookkeeping: live lists, messages, destroying, copying, serializer defaults.</summary>
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
        internal static readonly List<Exception> errors = new List<Exception>();
        internal static int frame;
        internal static bool rethrow, loading;
        internal static Action<string> log = s => Console.Error.WriteLine(s);
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            if (rethrow) throw new Exception("exception in game code: " + e.Message, e);
            errors.Add(e);
            log?.Invoke(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        /// <summary>The most derived declaration of a message, of any visibility, as Unity finds it.</summary>
        internal static MethodInfo FindMessage(Type type, string name, Type arg)
        {
            if (messages.TryGetValue((type, name), out var found)) return found;
            for (Type k = type; k != null && k.Assembly != typeof(Object).Assembly && found == null; k = k.BaseType)
                foreach (var m in k.GetMethods(Declared))
                {
                    if (m.Name != name) continue;
                    var ps = m.GetParameters();
                    if (arg == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(arg)) { found = m; break; }
                }
            return messages[(type, name)] = found;
        }

        internal static void Send(Object target, string name, object arg = null)
        {
            if (target is null || target.destroyed) return;
            var m = FindMessage(target.GetType(), name, arg?.GetType());
            if (m == null) return;
            try { m.Invoke(target, arg == null ? null : new[] { arg }); }
            catch (Exception e) { Report(e); }
        }

        /// <summary>Sends a message to every MonoBehaviour on the object (disabled ones too, as Unity does).</summary>
        internal static void SendAll(GameObject go, string name, object arg = null)
        {
            if (go == null) return;
            foreach (var c in go.comps.ToArray()) if (c is MonoBehaviour) Send(c, name, arg);
        }

        /// <summary>Awake for every live active component that has not woken yet, in creation order.</summary>
        internal static void AwakePending()
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy && mb.gameObject.IsLive) Awake(mb);
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            // Only Awake is sent, both here and from AwakePending, AwakeTree and AddComponent.
            // Unity follows Awake with OnEnable for an enabled behaviour.
            Send(mb, "Awake");
        }

        /// <summary>Awakes the components of a live object's active part of the tree that have not woken yet.</summary>
        internal static void AwakeTree(GameObject go)
        {
            if (loading || go.destroyed || !go.activeInHierarchy || !go.IsLive) return;
            foreach (var c in go.comps.ToArray()) if (c is MonoBehaviour mb) Awake(mb);
            foreach (var child in go.transform.kids.ToArray()) AwakeTree(child.gameObject);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform)) return go.transform;
            if (type == typeof(RectTransform) || typeof(UI.Graphic).IsAssignableFrom(type) || typeof(UI.Selectable).IsAssignableFrom(type))
                go.MakeRect();
            if (type == typeof(RectTransform)) return go.transform;
            Component c = CreateRaw(go, type);
            SerializerDefaults(c);
            if (c is MonoBehaviour mb && !loading && go.activeInHierarchy && go.IsLive) Awake(mb);
            return c;
        }

        internal static Component CreateRaw(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.comps.Add(c);
            components.Add(c);
            return c;
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject go) { go.transform.Detach(); Kill(go); }
            else if (o is Transform) log?.Invoke("Destroying the transform component is not permitted.");
            else if (o is Component c)
            {
                // Destroying a single component sends only OnDestroy. Unity sends OnDisable first
                // to a behaviour that was enabled.
                if (c is MonoBehaviour mb && mb.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
                c.go.comps.Remove(c);
            }
            else o.destroyed = true;
        }

        /// <summary>
        /// Each MonoBehaviour in the tree gets OnDestroy with no OnDisable before it, unlike Unity.
        /// Children are torn down before their parent.
        /// </summary>
        static void Kill(GameObject go)
        {
            foreach (var child in go.transform.kids.ToArray()) Kill(child.gameObject);
            foreach (var c in go.comps.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
        }

        // ---- serializer: which fields Unity would serialize ----
        internal static bool SerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t == typeof(object) || t.IsAbstract || t.IsInterface || t.IsGenericType || t.IsArray || t.IsPointer
                || typeof(Delegate).IsAssignableFrom(t) || typeof(IEnumerable).IsAssignableFrom(t)) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        /// <summary>Element type of a T[] or List&lt;T&gt;, else null.</summary>
        internal static Type ListElement(Type t) =>
            t.IsArray ? (t.GetArrayRank() == 1 ? t.GetElementType() : null)
            : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        internal static bool SerializedField(FieldInfo f) =>
            !f.IsStatic && !f.IsLiteral && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
            && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

        internal static bool SerializedFieldType(Type t)
        {
            Type e = ListElement(t);
            return e != null ? ListElement(e) == null && SerializableType(e) : SerializableType(t);
        }

        /// <summary>Fields of a type and its bases, stopping at the stand-in's own base classes.</summary>
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type k = type; k != null && k != typeof(object) && k != typeof(Object) && k != typeof(Component)
                 && k != typeof(Behaviour) && k != typeof(MonoBehaviour) && k != typeof(ScriptableObject); k = k.BaseType)
                foreach (var f in k.GetFields(Declared)) yield return f;
        }

        /// <summary>Null list and array fields that Unity serializes become empty, as on a scene object.</summary>
        static void SerializerDefaults(Component c)
        {
            foreach (var f in Fields(c.GetType()))
            {
                if (!SerializedField(f) || f.GetValue(c) != null) continue;
                Type e = ListElement(f.FieldType);
                if (e == null || !SerializedFieldType(f.FieldType)) continue;
                f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(e, 0) : Activator.CreateInstance(f.FieldType));
            }
        }

        // ---- Instantiate: copying a hierarchy ----
        internal static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name) { tag = src.tag };
            go.active = src.active;
            if (src.transform is RectTransform srt) { go.MakeRect(); ((RectTransform)go.transform).sizeDelta = srt.sizeDelta; }
            go.transform.lpos = src.transform.lpos;
            go.transform.lscale = src.transform.lscale;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = CreateRaw(go, c.GetType());
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in src.transform.kids)
            {
                if (child.destroyed) continue;
                var cc = CopyTree(child.gameObject, map, pairs);
                cc.transform.Attach(go.transform);
            }
            return go;
        }

        /// <summary>Copies every field (any visibility) except [NonSerialized] ones and values Unity cannot serialize,
        /// which keep what the copy's constructor gave them. References into the copied tree point at the copies.</summary>
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            if (from is Behaviour b) ((Behaviour)to).enabledField = b.enabledField;
            foreach (var f in Fields(from.GetType()))
            {
                if (f.IsStatic || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                if (TryCopy(f.GetValue(from), map, depth, out object v)) f.SetValue(to, v);
            }
        }

        static bool TryCopy(object v, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = v;
            if (v == null || v is string || v.GetType().IsValueType) return true;
            if (v is Object uo) { if (map.TryGetValue(uo, out var m)) copy = m; return true; }
            Type t = v.GetType();
            if (v is Array a && a.Rank == 1)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(TryCopy(a.GetValue(i), map, depth + 1, out var e) ? e : a.GetValue(i), i);
                copy = na;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)v) nl.Add(TryCopy(item, map, depth + 1, out var e) ? e : item);
                copy = nl;
                return true;
            }
            if (depth < 8 && SerializableType(t))
            {
                copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, copy, map, depth + 1);
                return true;
            }
            return false;
        }
    }
}
