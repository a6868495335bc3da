// Stand-in for Zenject's [Inject] attribute and the lifecycle and factory interfaces the container knows.
using System;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
    public class InjectAttribute : Attribute
    {
    }

    // Called by the SceneContext once every binding is installed and the scene is injected.
    public interface IInitializable
    {
        void Initialize();
    }

    // Called by the SceneContext when it is destroyed.
    public interface ILateDisposable
    {
        void LateDispose();
    }

    public interface IFactory<T>
    {
        T Create();
    }

    public class ZenjectException : Exception
    {
        public ZenjectException(string message) : base(message)
        {
        }
    }
}
