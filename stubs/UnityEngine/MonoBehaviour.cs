// Stand-in for Unity's MonoBehaviour and coroutines (Coroutine, WaitForSeconds, WaitForEndOfFrame).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken, Live, Started;
        private readonly List<Coroutine> _routines = new List<Coroutine>();

        // Brings the messages in line with the state: Awake once when first active in the
        // hierarchy, then OnEnable / OnDisable as its activity changes.
        internal void Sync()
        {
            if (Dead || Go == null) return;
            if (!Awoken && Go.activeInHierarchy)
            {
                Awoken = true;
                Send("Awake");
            }
            bool active = !Dead && Go.activeInHierarchy;
            if (active && Awoken && !Live)
            {
                Live = true;
                Send("OnEnable");
            }
            else if (!active) Disable();
            if (!active) StopAllCoroutines();
        }

        internal void Disable()
        {
            if (!Live) return;
            Live = false;
            Send("OnDisable");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (Go == null || !Go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(routine ?? throw new ArgumentNullException(nameof(routine)));
            _routines.Add(c);
            Host.Routines.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in _routines) c.Done = true;
            _routines.Clear();
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // A running routine: a stack of enumerators (a yielded IEnumerator runs nested) and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal bool Done, AtEndOfFrame;
        private int _frame;
        private double _until;
        private object _waitOn;

        internal Coroutine(IEnumerator root) { _stack.Push(root); }

        internal bool Ready => Time.frameCount >= _frame && Time.Now >= _until - 1e-6
            && !(_waitOn is Coroutine c && !c.Done) && !(_waitOn is AsyncOperation op && !op.isDone);

        internal void Step()
        {
            (AtEndOfFrame, _waitOn, _until, _frame) = (false, null, 0, Time.frameCount + 1);
            while (!Done)
            {
                var top = _stack.Peek();
                try
                {
                    if (!top.MoveNext())
                    {
                        _stack.Pop();
                        Done = _stack.Count == 0;
                        continue;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Done = true;
                    return;
                }
                var y = top.Current;
                if (y is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                if (y is WaitForSeconds w) _until = Time.Now + w.Seconds;
                AtEndOfFrame = y is WaitForEndOfFrame;
                _waitOn = y is Coroutine || y is AsyncOperation ? y : null;
                return;
            }
        }
    }
}
