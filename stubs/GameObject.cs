// Plain stand-in for Unity (not Unity's code): GameObject, Component, Transform, RectTransform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool active = true;
        internal bool isPrefab;
        Transform tr;

        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform { go = this };
            comps.Add(tr);
            Engine.objects.Add(this);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws when the tag is not defined
        /// in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (tr.parentT == null || tr.parentT.gameObject.activeInHierarchy);

        /// <summary>Live = in the scene: not destroyed and not part of a prefab.</summary>
        internal bool IsLive
        {
            get
            {
                Transform t = tr;
                while (t.parentT != null) t = t.parentT;
                return !destroyed && !t.gameObject.isPrefab;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Engine.AwakeTree(this);
            else foreach (var r in Engine.routines)
                    if (!r.done && (r.owner == null || !r.owner.gameObject.activeInHierarchy)) r.done = true;
        }

        public T AddComponent<T>() where T : Component => (T)Engine.AddComponent(this, typeof(T));
        public Component AddComponent(Type componentType) => Engine.AddComponent(this, componentType);

        public T GetComponent<T>()
        {
            foreach (var c in comps) if (!c.destroyed && c is T t) return t;
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            var found = new List<T>();
            Collect(this, found, true);
            return found.Count > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(this, found, false);
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.parentT)
            {
                T c = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent<T>() : default;
                if (c != null) return c;
            }
            return default;
        }

        /// <summary>Active objects only, as Unity's default; an inactive object hides its subtree.</summary>
        static void Collect<T>(GameObject go, List<T> found, bool firstOnly)
        {
            if (go.destroyed || !go.activeInHierarchy || (firstOnly && found.Count > 0)) return;
            foreach (var c in go.comps) if (!c.destroyed && c is T t) { found.Add(t); if (firstOnly) return; }
            foreach (var child in go.tr.kids) Collect(child.gameObject, found, firstOnly);
        }

        /// <summary>The first active live object with this name.</summary>
        public static GameObject Find(string name)
        {
            foreach (var go in Engine.objects)
                if (!go.destroyed && go.name == name && go.activeInHierarchy && go.IsLive) return go;
            return null;
        }

        /// <summary>UI objects carry a RectTransform in place of the Transform, as Unity's UI components require.</summary>
        internal void MakeRect()
        {
            if (tr is RectTransform) return;
            var rt = new RectTransform { go = this, lpos = tr.lpos, lscale = tr.lscale, parentT = tr.parentT };
            if (tr.parentT != null) tr.parentT.kids[tr.parentT.kids.IndexOf(tr)] = rt;
            foreach (var kid in tr.kids) { kid.parentT = rt; rt.kids.Add(kid); }
            tr.destroyed = true;
            comps[comps.IndexOf(tr)] = rt;
            tr = rt;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public string tag => go.tag;
        internal override string GetName() => go?.name;
        internal override void SetName(string value) => go.name = value;

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
    }

    public enum Space { World, Self }

    /// <summary>Position and scale (no rotation), relative to the parent.</summary>
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> kids = new List<Transform>();
        internal Vector3 lpos;
        internal Vector3 lscale = Vector3.one;
        internal Transform() { }

        public Vector3 localPosition { get => lpos; set => lpos = value; }
        public Vector3 localScale { get => lscale; set => lscale = value; }
        internal Vector3 lossyScale => parentT == null ? lscale : Vector3.Mul(parentT.lossyScale, lscale);

        public Vector3 position
        {
            get => parentT == null ? lpos : parentT.position + Vector3.Mul(parentT.lossyScale, lpos);
            set
            {
                if (parentT == null) { lpos = value; return; }
                Vector3 s = parentT.lossyScale, d = value - parentT.position;
                lpos = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        /// <summary>
        /// These are fixed world axes because this stub keeps no rotation; in Unity, right and up
        /// turn with the transform's rotation.
        /// </summary>
        public Vector3 right => new Vector3(1, 0, 0);
        public Vector3 up => new Vector3(0, 1, 0);
        public Transform parent { get => parentT; set => SetParent(value, true); }
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            for (Transform t = parent; t != null; t = t.parentT) if (t == this) return;
            Vector3 world = position;
            Attach(parent);
            if (worldPositionStays) position = world;
            if (!gameObject.destroyed) Engine.AwakeTree(gameObject);
        }

        internal void Attach(Transform parent)
        {
            Detach();
            if (parent != null) { parentT = parent; parent.kids.Add(this); }
        }

        internal void Detach()
        {
            parentT?.kids.Remove(this);
            parentT = null;
        }

        /// <summary>A child by name (inactive ones too); "a/b" walks down.</summary>
        public Transform Find(string n)
        {
            Transform cur = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var k in cur.kids) if (!k.destroyed && k.gameObject.name == part) { next = k; break; }
                if (next == null) return null;
                cur = next;
            }
            return cur;
        }

        public void Translate(Vector3 translation) => position += translation;
        /// <summary>
        /// relativeTo is ignored, so Space.Self moves along world axes. With no rotation kept, this
        /// matches Unity, whose Self moves follow rotation but not scale.
        /// </summary>
        public void Translate(Vector3 translation, Space relativeTo) => position += translation;
        public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);
    }

    public class RectTransform : Transform
    {
        internal RectTransform() { }
        public Vector2 sizeDelta { get; set; }
    }
}
