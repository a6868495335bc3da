// Stand-in for Unity's serialization as Instantiate and AddComponent use it: serialized fields copied or filled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Serial
    {
        private static readonly Dictionary<Type, FieldInfo[]> FieldCache = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<Type, bool> TypeCache = new Dictionary<Type, bool>();

        // Public or [SerializeField], not static, readonly or [NonSerialized], of a type Unity serializes.
        internal static FieldInfo[] Fields(Type type)
        {
            if (FieldCache.TryGetValue(type, out var cached)) return cached;
            var list = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(flags))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))
                        list.Add(f);
            return FieldCache[type] = list.ToArray();
        }

        internal static bool Serializable(Type t)
        {
            if (TypeCache.TryGetValue(t, out var ok)) return ok;
            TypeCache[t] = false;
            // Unlike Unity, which does not serialize a list or array whose element is itself a
            // list or array, this accepts List<List<T>>, List<T[]> and List<T>[]; only a jagged
            // array such as T[][] is refused.
            ok = t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || t.IsArray && t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType())
                || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0])
                || !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && (t.Attributes & TypeAttributes.Serializable) != 0
                   && !(t.Namespace ?? "").StartsWith("System");
            return TypeCache[t] = ok;
        }

        private static object Create(Type t) => t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        // What a fresh serialized object holds: no null strings, arrays, lists, events or plain classes.
        internal static void Fill(object obj, int depth)
        {
            if (depth > 7) return;
            foreach (var f in Fields(obj.GetType()))
            {
                var ft = f.FieldType;
                if (ft.IsValueType || typeof(Object).IsAssignableFrom(ft)) continue;
                var v = f.GetValue(obj);
                if (v == null)
                {
                    v = ft == typeof(string) ? "" : ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : Create(ft);
                    f.SetValue(obj, v);
                }
                if (!(v is string || v is IList || v is UnityEvent)) Fill(v, depth + 1);
            }
        }

        internal static object Clone(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is UnityEvent e) return e.Copy(map);
            if (depth > 7) return null;
            if (v is Array a)
            {
                var r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Clone(a.GetValue(i), map, depth + 1), i);
                return r;
            }
            if (v is IList list)
            {
                var r = (IList)Create(t);
                foreach (var x in list) r.Add(Clone(x, map, depth + 1));
                return r;
            }
            var copy = t.IsValueType ? v : Create(t);
            CopyFields(v, copy, map, depth);
            return copy;
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, Clone(f.GetValue(from), map, depth + 1));
        }

        // Copies the whole hierarchy, remaps references inside it, then wakes the copy.
        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = (Object)Create(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                copy.Send("Awake");
                copy.Send("OnEnable");
                return copy;
            }
            var root = Tree(srcGo, map);
            foreach (var p in map)
                if (p.Key is Component c)
                {
                    CopyFields(c, p.Value, map, 0);
                    Fill(p.Value, 0);
                }
            root.name = srcGo.name + "(Clone)";
            var rt = root.transform;
            if (parent == null || worldPositionStays)
            {
                (rt.localPosition, rt.localRotation, rt.localScale) = (srcGo.transform.position, srcGo.transform.rotation, srcGo.transform.lossyScale);
                if (parent != null) rt.SetParent(parent, true);
            }
            else rt.SetParent(parent, false);
            Host.Refresh(rt);
            return (Object)map[original];
        }

        private static GameObject Tree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { layer = src.layer, tag = src.tag, Active = src.activeSelf };
            var st = src.transform;
            var t = st is RectTransform ? go.transform.ToRect() : go.transform;
            (t.localPosition, t.localRotation, t.localScale, map[src], map[st]) = (st.localPosition, st.localRotation, st.localScale, go, t);
            foreach (var c in src.Parts)
                if (!(c is Transform))
                {
                    var copy = (Component)Create(c.GetType());
                    go.Attach(copy);
                    map[c] = copy;
                }
            foreach (var child in st.Children) Tree(child.gameObject, map).transform.Attach(t);
            return go;
        }
    }
}
