// Stand-in for Unity's UnityEngine.Object: a destroyed object equals null; Destroy, Instantiate, scene searches.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool Dead;

        public virtual string name { get; set; } = "";

        internal static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.Dead;
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static bool operator ==(Object a, Object b)
        {
            bool an = !Alive(a), bn = !Alive(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public override bool Equals(object other) => other is Object o ? this == o : other == null && Dead;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => Host.Doom(obj, 0f);

        public static void DestroyImmediate(Object obj)
        {
            if (Alive(obj)) obj.Kill();
        }

        internal virtual void Kill() { Dead = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.Persistent = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Serial.Instantiate(original, null, true);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Serial.Instantiate(original, parent, worldPositionStays);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        // Active loaded scene objects (DontDestroyOnLoad included), never assets.
        public static T[] FindObjectsOfType<T>() where T : Object => Host.Objects
            .Where(g => !g.Dead && g.InScene && g.activeInHierarchy)
            .SelectMany(g => g.Parts.Prepend<Object>(g)).OfType<T>().ToArray();

        // Messages (Awake, Update, ...) are parameterless methods found by name, even private, in user classes.
        private static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo>();

        internal void Send(string message)
        {
            var key = (GetType(), message);
            if (!Messages.TryGetValue(key, out var m))
            {
                for (var t = GetType(); t.Assembly != typeof(Object).Assembly && m == null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                Messages[key] = m;
            }
            if (m == null) return;
            try
            {
                if (m.Invoke(this, null) is System.Collections.IEnumerator routine && this is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }
}
