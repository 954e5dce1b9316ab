// Plain stand-in for Unity (not Unity's code): the host side - what the Unity player does around the game's scripts:
// building objects and prefabs, stepping frames, feeding input, mouse and trigger messages, resources, reset.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        static GameObject hover, pressed;
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        // ---- objects ----
        /// <summary>A live object (in the scene), optionally under a parent. Add components after parenting.</summary>
        public static GameObject Create(string name, Transform parent = null)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>A prefab root: it and everything under it get no Awake/Start/Update and are not found by GameObject.Find.
        /// Instantiate makes live copies.</summary>
        public static GameObject CreatePrefab(string name)
        {
            var go = new GameObject(name);
            go.isPrefab = true;
            return go;
        }

        /// <summary>Turns an existing root object into a prefab.</summary>
        public static void MakePrefab(GameObject go) => go.isPrefab = true;

        /// <summary>While true, live objects get no Awake yet (like a scene being loaded: every object exists before any
        /// Awake). Setting it false, or the next Step, awakes them all in creation order; Start follows in that Step.</summary>
        public static bool SceneLoading
        {
            get => Engine.loading;
            set { Engine.loading = value; if (!value) Engine.AwakePending(); }
        }

        public static Sprite CreateSprite(string name) => new Sprite { name = name };

        /// <summary>Live objects (active or not), in creation order.</summary>
        public static IEnumerable<GameObject> Objects
        {
            get { foreach (var go in Engine.objects.ToArray()) if (!go.destroyed && go.IsLive) yield return go; }
        }

        /// <summary>The first live object with this name, active or not.</summary>
        public static GameObject Find(string name)
        {
            foreach (var go in Objects) if (go.name == name) return go;
            return null;
        }

        public static void RegisterResource(string path, Object obj) => Resources.registry[path] = obj;

        /// <summary>Wires an event to a public method by name, as the Inspector does; Instantiate re-points it at the copy.</summary>
        public static void AddPersistentListener(UnityEventBase unityEvent, Object target, string method) =>
            unityEvent.calls.Add(new PersistentCall { target = target, method = method });
        public static void AddPersistentListener(UnityEventBase unityEvent, Object target, string method, object argument) =>
            unityEvent.calls.Add(new PersistentCall { target = target, method = method, argument = argument, hasArgument = true });

        // ---- input ----
        public static void KeyDown(string key) { string k = Input.Name(key); if (Input.held.Add(k)) Input.down.Add(k); }
        public static void KeyUp(string key) { string k = Input.Name(key); if (Input.held.Remove(k)) Input.up.Add(k); }
        public static void KeyDown(KeyCode key) => KeyDown(Input.Name(key));
        public static void KeyUp(KeyCode key) => KeyUp(Input.Name(key));
        public static void MouseDown(int button) { if (!Input.mHeld[button]) { Input.mHeld[button] = true; Input.mDown[button] = true; } }
        public static void MouseUp(int button) { if (Input.mHeld[button]) { Input.mHeld[button] = false; Input.mUp[button] = true; } }
        /// <summary>Screen point = world point.</summary>
        public static void MouseMove(float x, float y) => Input.mouse = new Vector3(x, y, 0);
        /// <summary>Mouse wheel for the next frame (Input.GetAxis("Mouse ScrollWheel")).</summary>
        public static void Scroll(float delta) => Input.scroll = delta;
        /// <summary>What EventSystem.IsPointerOverGameObject() answers.</summary>
        public static bool PointerOverUI { get => EventSystem.pointerOverUI; set => EventSystem.pointerOverUI = value; }
        /// <summary>Whether Step sends OnMouseDown/Up/Over/Exit for the mouse position (default on).</summary>
        public static bool MouseMessages { get; set; } = true;

        /// <summary>The live active object nearest the camera (smallest z) whose collider box contains (x, y).</summary>
        public static GameObject Pick(float x, float y)
        {
            Collider best = null;
            float bestZ = float.PositiveInfinity;
            foreach (var c in Engine.components)
            {
                if (!(c is Collider col) || !col.Usable) continue;
                Vector3 p = col.WorldCenter, h = col.HalfSize;
                if (Math.Abs(x - p.x) <= h.x && Math.Abs(y - p.y) <= h.y && p.z < bestZ) { best = col; bestZ = p.z; }
            }
            return best?.gameObject;
        }

        /// <summary>Sends a UI pointer event the way the EventSystem does: to the first object, from go up through its
        /// parents, that handles it (EventTrigger entries and the handler interfaces). False if nothing handled it.</summary>
        public static bool SendUIEvent(GameObject go, EventTriggerType type)
        {
            if (go == null || !go.activeInHierarchy) return false;
            var data = new PointerEventData(EventSystem.current);
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                bool handled = false;
                foreach (var c in t.gameObject.comps.ToArray())
                {
                    if (c.destroyed || (c is Behaviour b && !b.enabled)) continue;
                    if (c is EventTrigger et)
                        foreach (var e in et.triggers.ToArray())
                            if (e.eventID == type) { e.callback.Invoke(data); handled = true; }
                    switch (type)
                    {
                        case EventTriggerType.PointerEnter when c is IPointerEnterHandler h: h.OnPointerEnter(data); handled = true; break;
                        case EventTriggerType.PointerExit when c is IPointerExitHandler h: h.OnPointerExit(data); handled = true; break;
                        case EventTriggerType.PointerClick when c is IPointerClickHandler h: h.OnPointerClick(data); handled = true; break;
                        case EventTriggerType.Drag when c is IDragHandler h: h.OnDrag(data); handled = true; break;
                        case EventTriggerType.EndDrag when c is IEndDragHandler h: h.OnEndDrag(data); handled = true; break;
                    }
                }
                if (handled) return true;
            }
            return false;
        }

        // ---- frames ----
        public static int FrameCount => Engine.frame;

        /// <summary>One frame: time advances; pending Awake; trigger enters; mouse messages; Start then Update;
        /// coroutines; due destroys; per-frame input (key/button down/up, scroll) cleared.</summary>
        public static void Step(float deltaTime)
        {
            Engine.frame++;
            Time.udt = deltaTime;
            Time.dt = deltaTime * Time.scale;
            Time.t += Time.dt;
            Engine.objects.RemoveAll(o => o.destroyed);
            Engine.components.RemoveAll(c => c.destroyed);
            Engine.routines.RemoveAll(r => r.done);

            Engine.loading = false;
            Engine.AwakePending();
            var comps = Engine.components.ToArray();
            Triggers(comps);
            if (MouseMessages) MouseEvents();
            foreach (var c in comps) if (c is MonoBehaviour mb && Runs(mb) && !mb.started) { mb.started = true; Engine.Send(mb, "Start"); }
            foreach (var c in comps)
                if (c is MonoBehaviour mb && Runs(mb))
                {
                    if (!mb.started) { mb.started = true; Engine.Send(mb, "Start"); }
                    if (Runs(mb)) Engine.Send(mb, "Update");
                }
            foreach (var r in Engine.routines.ToArray())
            {
                if (r.done) continue;
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy) { r.done = true; continue; }
                if (r.Ready) r.Advance();
            }
            var due = Engine.doomed.FindAll(d => d.due <= Time.t);
            Engine.doomed.RemoveAll(d => d.due <= Time.t);
            foreach (var d in due) Engine.DestroyNow(d.obj);
            Input.EndFrame();
        }

        /// <summary>Steps frames of deltaTime until the given seconds of unscaled time have passed.</summary>
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (float done = 0; done < seconds - 1e-6f; done += deltaTime) Step(deltaTime);
        }

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy && mb.gameObject.IsLive;

        /// <summary>Pairs of overlapping colliders (x/y boxes, at least one a trigger) that did not overlap last frame
        /// get OnTriggerEnter(other) on both objects.</summary>
        static void Triggers(Component[] comps)
        {
            var cols = new List<Collider>();
            foreach (var c in comps) if (c is Collider col && col.Usable) cols.Add(col);
            var now = new HashSet<(int, int)>();
            var enters = new List<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
            {
                Collider a = cols[i];
                Vector3 pa = a.WorldCenter, ha = a.HalfSize;
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider b = cols[j];
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject) continue;
                    Vector3 pb = b.WorldCenter, hb = b.HalfSize;
                    if (Math.Abs(pa.x - pb.x) >= ha.x + hb.x || Math.Abs(pa.y - pb.y) >= ha.y + hb.y) continue;
                    var key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
                    now.Add(key);
                    if (!touching.Contains(key)) enters.Add((a, b));
                }
            }
            touching = now;
            foreach (var (a, b) in enters)
            {
                if (a.destroyed || b.destroyed) continue;
                Engine.SendAll(a.gameObject, "OnTriggerEnter", b);
                if (a.destroyed || b.destroyed) continue;
                Engine.SendAll(b.gameObject, "OnTriggerEnter", a);
            }
        }

        /// <summary>OnMouseDown to the object under the mouse when the left button goes down, OnMouseUp to that same
        /// object when it comes up, OnMouseExit to the object the mouse left, OnMouseOver each frame to the one under it.</summary>
        static void MouseEvents()
        {
            GameObject hit = Pick(Input.mouse.x, Input.mouse.y);
            if (Input.mDown[0] && hit != null) { pressed = hit; Engine.SendAll(hit, "OnMouseDown"); }
            if (Input.mUp[0] && pressed != null) { var p = pressed; pressed = null; Engine.SendAll(p, "OnMouseUp"); }
            if (hover != hit && hover != null) Engine.SendAll(hover, "OnMouseExit");
            hover = hit;
            if (hit != null && !hit.destroyed) Engine.SendAll(hit, "OnMouseOver");
        }

        // ---- the rest of the world ----
        public static string StreamingAssetsPath { get => Application.streamingAssetsPath; set => Application.assetsPath = value; }
        /// <summary>Where PlayerPrefs live (default PlayerPrefs.txt beside the program); null keeps them in memory only.</summary>
        public static string PlayerPrefsFile { get => PlayerPrefs.file; set { PlayerPrefs.file = value; PlayerPrefs.Forget(); } }
        public static void Seed(int seed) => Random.rng = new System.Random(seed);
        /// <summary>Where Debug.Log, print and reported exceptions go (default: standard error; null: nowhere).</summary>
        public static Action<string> Log { get => Engine.log; set => Engine.log = value; }
        /// <summary>Exceptions thrown by game code inside messages and coroutines (Unity logs them and goes on).</summary>
        public static List<Exception> Errors => Engine.errors;
        /// <summary>When true, an exception in game code propagates out of Step instead of being logged.</summary>
        public static bool Rethrow { get => Engine.rethrow; set => Engine.rethrow = value; }
        /// <summary>Set by Application.Quit().</summary>
        public static bool QuitRequested => Application.quit;
        public static event Action Quitting { add => Application.quitting += value; remove => Application.quitting -= value; }

        /// <summary>Destroys every object and clears time, input, resources, mouse/trigger state, quit flag and errors,
        /// so a fresh scene can be built in the same process.</summary>
        public static void Reset()
        {
            foreach (var go in Engine.objects.ToArray()) if (!go.destroyed) { go.transform.Detach(); go.destroyed = true; foreach (var c in go.comps) c.destroyed = true; }
            Engine.objects.Clear(); Engine.components.Clear(); Engine.routines.Clear(); Engine.doomed.Clear(); Engine.errors.Clear();
            Engine.frame = 0;
            Time.t = Time.dt = Time.udt = 0; Time.scale = 1;
            Input.held.Clear(); Input.EndFrame(); Array.Clear(Input.mHeld, 0, 3); Input.mouse = default;
            Resources.registry.Clear();
            hover = pressed = null; touching.Clear();
            EventSystem.pointerOverUI = false; MouseMessages = true;
            Application.quit = false; Application.assetsPath = null; Engine.loading = false;
            Physics.autoSyncTransforms = false;
            PlayerPrefs.Forget();
        }
    }
}
