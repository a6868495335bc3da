// Stand-in for Unity's GameObject, Component and Behaviour: activation, component lookup, AddComponent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> Parts = new List<Component>();
        internal bool IsAsset, Persistent, Active = true;

        /// <summary>
        /// Any int is kept here, whereas Unity accepts only layers 0 to 31 and logs an error
        /// otherwise.
        /// </summary>
        public int layer;
        /// <summary>
        /// Any string can be set here, whereas Unity throws when a tag that is not defined is
        /// assigned.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(new Transform());
            Host.Objects.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform => (Transform)Parts[0];
        public bool activeSelf => Active;
        public bool activeInHierarchy => Active && (transform.Parent == null ? !IsAsset : transform.Parent.gameObject.activeInHierarchy);

        // Active by its own and its parents' flags, wherever it lives (scene or asset).
        internal bool ActiveInTree => Active && (transform.Parent == null || transform.Parent.gameObject.ActiveInTree);
        internal bool InScene => !transform.root.gameObject.IsAsset;

        public void SetActive(bool value)
        {
            if (Active == value) return;
            Active = value;
            Host.Refresh(transform);
        }

        public bool CompareTag(string value) => tag == value;

        public T GetComponent<T>() => Parts.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => Parts.Find(type.IsInstanceOfType);
        public T[] GetComponents<T>() => Parts.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(transform, includeInactive, list);
            return list.ToArray();
        }

        private static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.ActiveInTree) return;
            list.AddRange(t.gameObject.GetComponents<T>());
            foreach (var child in t.Children) Collect(child, includeInactive, list);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var need in new[] { r.m_Type0, r.m_Type1 })
                    if (need != null && GetComponent(need) == null) AddComponent(need);
            if (typeof(Transform).IsAssignableFrom(type)) return type == typeof(RectTransform) ? transform.ToRect() : transform;
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Serial.Fill(c, 0);
            (c as MonoBehaviour)?.Sync();
            return c;
        }

        internal void Attach(Component c)
        {
            c.Go = this;
            Parts.Add(c);
            if (c is MonoBehaviour mb) Host.Behaviours.Add(mb);
        }

        // Disables, then destroys every component of the object and of its children.
        internal override void Kill()
        {
            var all = new List<GameObject>();
            Gather(transform, all);
            foreach (var g in all)
                foreach (var c in g.Parts.ToArray()) (c as MonoBehaviour)?.Disable();
            foreach (var g in all)
                foreach (var c in g.Parts.ToArray())
                    if (!(c is Transform)) c.Kill();
            transform.Attach(null);
            foreach (var g in all) g.Dead = g.transform.Dead = true;
            Host.Objects.RemoveAll(g => g.Dead);
        }

        private static void Gather(Transform t, List<GameObject> all)
        {
            all.Add(t.gameObject);
            foreach (var c in t.Children) Gather(c, all);
        }
    }

    public class Component : Object
    {
        internal GameObject Go;

        public GameObject gameObject => Go;
        public Transform transform => Go?.transform;

        public override string name
        {
            get { return Go != null ? Go.name : base.name; }
            set { if (Go != null) Go.name = value; else base.name = value; }
        }

        public bool CompareTag(string value) => Go.CompareTag(value);
        public T GetComponent<T>() => Go.GetComponent<T>();
        public T GetComponentInChildren<T>() => Go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Go.GetComponentsInChildren<T>(includeInactive);

        internal override void Kill()
        {
            if (this is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (this is MonoBehaviour mb)
            {
                mb.Disable();
                mb.StopAllCoroutines();
                if (mb.Awoken) Send("OnDestroy");
            }
            Dead = true;
            Go?.Parts.RemoveAll(c => ReferenceEquals(c, this));
        }
    }

    public class Behaviour : Component
    {
        // Nothing disables a behaviour here, so only the object's activity counts.
        public bool isActiveAndEnabled => Go != null && Go.activeInHierarchy;
    }
}
