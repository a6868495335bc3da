// Stand-in for Unity's UnityEvent: runtime listeners plus inspector-style persistent calls that survive Instantiate.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        private readonly List<(Object Target, string Method, object Argument)> _calls = new List<(Object, string, object)>();
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => _listeners.Add(call);

        // A call set in the inspector: a target, a public method and an optional fixed argument.
        public void AddPersistentListener(Object target, string methodName, object argument = null) => _calls.Add((target, methodName, argument));

        // Persistent calls first (skipped when the target is destroyed, as in Unity), then listeners.
        public void Invoke()
        {
            foreach (var c in _calls.ToArray())
            {
                if (!Object.Alive(c.Target)) continue;
                var args = c.Argument == null ? new object[0] : new[] { c.Argument };
                var m = Array.Find(c.Target.GetType().GetMethods(), x => x.Name == c.Method && x.GetParameters().Length == args.Length
                    && (args.Length == 0 || x.GetParameters()[0].ParameterType.IsInstanceOfType(args[0])));
                if (m == null) throw new MissingMethodException(c.Target.GetType().Name, c.Method);
                try
                {
                    m.Invoke(c.Target, args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            foreach (var l in _listeners.ToArray()) l();
        }

        // The copy Instantiate makes: persistent calls aimed at the clone's objects, no runtime listeners.
        internal UnityEvent Copy(Dictionary<object, object> map)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType(), true);
            foreach (var c in _calls)
                copy._calls.Add((c.Target != null && map.TryGetValue(c.Target, out var t) ? (Object)t : c.Target, c.Method,
                    c.Argument != null && map.TryGetValue(c.Argument, out var a) ? a : c.Argument));
            return copy;
        }
    }
}
