// Plain stand-in for Unity (not Unity's code): Behaviour, MonoBehaviour, coroutines, ScriptableObject, SerializeField.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabledField = true;
        /// <summary>
        /// Setting this only stores the flag: no OnEnable or OnDisable message is sent, unlike
        /// Unity, which sends one when the value changes.
        /// </summary>
        public bool enabled { get => enabledField; set => enabledField = value; }
    }

    /// <summary>Game scripts. Awake/Start/Update and the other messages are found by name (see Engine.FindMessage).</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            Engine.routines.Add(co);
            co.Advance();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>A running coroutine: resumes after Update when its wait is over.</summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int yieldFrame;
        internal float resumeAt = float.NegativeInfinity;
        internal Coroutine waitFor;
        internal Coroutine() { }

        internal bool Ready =>
            Engine.frame > yieldFrame && Time.time >= resumeAt && (waitFor == null || waitFor.done);

        /// <summary>Runs the routine to its next yield.</summary>
        internal void Advance()
        {
            waitFor = null;
            resumeAt = float.NegativeInfinity;
            yieldFrame = Engine.frame;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { done = true; Engine.Report(e); return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                else if (y is Coroutine c) waitFor = c;
                return;
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var so = (T)Activator.CreateInstance(typeof(T), true);
            // Only Awake is sent here, while Unity also sends OnEnable to a newly created
            // ScriptableObject.
            Engine.Send(so, "Awake");
            return so;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
