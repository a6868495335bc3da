// Stand-in for Zenject's DiContainer and its bind syntax: a reflection-based container that keeps
// bindings per contract type, builds objects through their constructors and fills [Inject] members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Zenject
{
    // What is being built when a dependency is asked for; FromMethod callbacks receive it.
    public class InjectContext
    {
        /// <summary>
        /// Only Container is set in this stub; Zenject's InjectContext also carries the member
        /// type, the object being built and more.
        /// </summary>
        public DiContainer Container { get; internal set; }
    }

    public class Binding
    {
        internal readonly List<Type> Contracts = new List<Type>();
        internal Type Concrete;
        internal Func<InjectContext, object> Method;
        internal Type Into;
        internal bool Single;
        internal bool IsNonLazy;

        public Binding AsSingle()
        {
            Single = true;
            return this;
        }

        public Binding WhenInjectedInto<T>()
        {
            Into = typeof(T);
            return this;
        }

        public void NonLazy()
        {
            IsNonLazy = true;
        }

        internal object Get(DiContainer container, InjectContext context)
        {
            // Singles built from a type are shared by every binding AsSingle to that concrete type;
            // the others (instance, method, factory, hierarchy) are single per binding.
            var key = Method == null ? (object)Concrete : this;
            object value;
            if (Single && container.Singles.TryGetValue(key, out value))
            {
                return value;
            }
            if (Method == null)
            {
                return container.Instantiate(Concrete, Single ? key : null);
            }
            value = Method(context);
            if (Single)
            {
                container.Singles[key] = value;
            }
            return value;
        }
    }

    public class ConcreteBinder<TContract> : Binding
    {
        internal ConcreteBinder()
        {
            Contracts.Add(typeof(TContract));
            Concrete = typeof(TContract);
        }

        public Binding To<TConcrete>() where TConcrete : TContract
        {
            Concrete = typeof(TConcrete);
            return this;
        }

        public Binding FromInstance(TContract instance)
        {
            Method = context => instance;
            return this;
        }

        public Binding FromMethod(Func<InjectContext, TContract> method)
        {
            Method = context => method(context);
            return this;
        }

        // The factory is built by the container (not looked up in the bindings), then asked to Create.
        public Binding FromFactory<TFactory>() where TFactory : IFactory<TContract>
        {
            Method = context => ((TFactory)context.Container.Instantiate(typeof(TFactory), null)).Create();
            return this;
        }

        // The first component of the contract type among the active scene's objects, active or not.
        public Binding FromComponentInHierarchy()
        {
            Method = context =>
            {
                foreach (var component in DiContainer.SceneComponents())
                {
                    if (component is TContract)
                    {
                        return component;
                    }
                }
                throw new ZenjectException("No component of type '" + DiContainer.Name(typeof(TContract)) + "' found in the scene");
            };
            return this;
        }
    }

    public class DiContainer
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private readonly List<Binding> _bindings = new List<Binding>();
        private readonly HashSet<Type> _building = new HashSet<Type>();
        internal readonly Dictionary<object, object> Singles = new Dictionary<object, object>();

        public ConcreteBinder<TContract> Bind<TContract>()
        {
            var binding = new ConcreteBinder<TContract>();
            _bindings.Add(binding);
            return binding;
        }

        public ConcreteBinder<T> BindInterfacesAndSelfTo<T>()
        {
            var binding = Bind<T>();
            binding.Contracts.AddRange(typeof(T).GetInterfaces());
            return binding;
        }

        public Binding BindInstance<T>(T instance)
        {
            return Bind<T>().FromInstance(instance);
        }

        // A signal class is bound once, built by the container, and registered with the SignalManager
        // when one is bound.
        public void DeclareSignal<T>() where T : ISignal
        {
            Bind<T>().FromMethod(context =>
            {
                var signal = (T)Instantiate(typeof(T), null);
                if (Matching(typeof(SignalManager), null).Count > 0)
                {
                    Resolve<SignalManager>().Register(signal);
                }
                return signal;
            }).AsSingle();
        }

        /// <summary>
        /// Zenject's BindSignal returns a binder for a handler method; here it takes none and only
        /// declares the signal, so no handler gets bound.
        /// </summary>
        public void BindSignal<T>() where T : ISignal
        {
            DeclareSignal<T>();
        }

        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T), null);
        }

        internal List<T> ResolveAll<T>()
        {
            return Matching(typeof(T), null).Select(binding => (T)binding.Get(this, Context())).ToList();
        }

        internal void ResolveNonLazy()
        {
            foreach (var binding in _bindings.Where(binding => binding.IsNonLazy).ToList())
            {
                binding.Get(this, Context());
            }
        }

        // Clones the prefab while it is inactive, so no Awake or OnEnable runs before every behaviour of
        // the clone is injected; then gives the clone the prefab's own active state.
        public GameObject InstantiatePrefab(Object prefab)
        {
            return InstantiatePrefab(prefab, null);
        }

        public GameObject InstantiatePrefab(Object prefab, Transform parent)
        {
            var source = prefab as GameObject ?? ((Component)prefab).gameObject;
            var wasActive = source.activeSelf;
            source.SetActive(false);
            GameObject clone;
            try
            {
                clone = parent == null ? Object.Instantiate(source) : Object.Instantiate(source, parent);
            }
            finally
            {
                source.SetActive(wasActive);
            }
            foreach (var behaviour in clone.GetComponentsInChildren<MonoBehaviour>(true))
            {
                Inject(behaviour);
            }
            clone.SetActive(wasActive);
            return clone;
        }

        // Fills [Inject] fields and properties (base classes first, private ones included), then calls
        // the [Inject] methods.
        internal void Inject(object target)
        {
            var type = target.GetType();
            var hierarchy = new List<Type>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                hierarchy.Insert(0, t);
            }
            foreach (var t in hierarchy)
            {
                foreach (var field in t.GetFields(Members).Where(Injected))
                {
                    field.SetValue(target, Resolve(field.FieldType, type));
                }
                foreach (var property in t.GetProperties(Members).Where(p => Injected(p) && p.CanWrite))
                {
                    property.SetValue(target, Resolve(property.PropertyType, type));
                }
            }
            foreach (var t in hierarchy)
            {
                foreach (var method in t.GetMethods(Members).Where(Injected))
                {
                    method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, Arguments(method, type), null);
                }
            }
        }

        // Builds the type through its [Inject] constructor, else its public constructor with the fewest
        // parameters; a single is stored before its members are injected.
        internal object Instantiate(Type type, object singleKey)
        {
            if (type.IsAbstract || typeof(Object).IsAssignableFrom(type))
            {
                throw new ZenjectException("Cannot construct '" + Name(type) + "': bind it to an instance, a method or a scene component");
            }
            if (!_building.Add(type))
            {
                throw new ZenjectException("Circular dependency while building '" + Name(type) + "'");
            }
            object value;
            try
            {
                var constructors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                var constructor = constructors.FirstOrDefault(Injected)
                    ?? constructors.Where(c => c.IsPublic).OrderBy(c => c.GetParameters().Length).FirstOrDefault();
                if (constructor == null)
                {
                    throw new ZenjectException("No public constructor on '" + Name(type) + "'");
                }
                value = constructor.Invoke(BindingFlags.DoNotWrapExceptions, null, Arguments(constructor, type), null);
            }
            finally
            {
                _building.Remove(type);
            }
            if (singleKey != null)
            {
                Singles[singleKey] = value;
            }
            Inject(value);
            return value;
        }

        internal object Resolve(Type type, Type into)
        {
            if (type == typeof(DiContainer))
            {
                return this;
            }
            var found = Matching(type, into);
            if (found.Count == 1)
            {
                return found[0].Get(this, Context());
            }
            if (found.Count == 0 && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var item = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                foreach (var binding in Matching(item, into))
                {
                    list.Add(binding.Get(this, Context()));
                }
                return list;
            }
            var where = into == null ? "" : " while building '" + Name(into) + "'";
            throw new ZenjectException(found.Count == 0
                ? "Unable to resolve type '" + Name(type) + "'" + where + ": it has no binding"
                : "Found " + found.Count + " bindings for type '" + Name(type) + "'" + where + " where one was expected");
        }

        // A binding conditioned on the object being built wins over the unconditional ones.
        private List<Binding> Matching(Type type, Type into)
        {
            var all = _bindings.Where(binding => binding.Contracts.Contains(type)).ToList();
            var conditional = all.Where(binding => binding.Into != null && into != null && binding.Into.IsAssignableFrom(into)).ToList();
            return conditional.Count > 0 ? conditional : all.Where(binding => binding.Into == null).ToList();
        }

        private InjectContext Context()
        {
            return new InjectContext { Container = this };
        }

        private object[] Arguments(MethodBase method, Type into)
        {
            return method.GetParameters().Select(parameter => Resolve(parameter.ParameterType, into)).ToArray();
        }

        private static bool Injected(MemberInfo member)
        {
            return member.IsDefined(typeof(InjectAttribute), true);
        }

        // Every component under the active scene's roots, inactive ones included; prefabs are not there.
        internal static List<Component> SceneComponents()
        {
            return SceneManager.GetActiveScene().GetRootGameObjects()
                .SelectMany(root => root.GetComponentsInChildren<Component>(true)).ToList();
        }

        internal static string Name(Type type)
        {
            var name = (type.IsGenericType ? type.GetGenericTypeDefinition() : type).FullName ?? type.Name;
            if (!type.IsGenericType)
            {
                return name.Replace('+', '.');
            }
            return name.Substring(0, name.IndexOf('`')).Replace('+', '.')
                + "<" + string.Join(", ", type.GetGenericArguments().Select(Name)) + ">";
        }
    }
}
