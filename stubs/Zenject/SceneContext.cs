// Stand-in for Zenject's installers and SceneContext: the host fills the context's installer lists
// and calls Run, which installs, injects the scene and starts the bound entry points.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zenject
{
    public abstract class MonoInstaller : MonoBehaviour
    {
        [Inject] private DiContainer _container;

        protected DiContainer Container
        {
            get { return _container; }
        }

        public abstract void InstallBindings();
    }

    public abstract class ScriptableObjectInstaller : ScriptableObject
    {
        [Inject] private DiContainer _container;

        protected DiContainer Container
        {
            get { return _container; }
        }

        public abstract void InstallBindings();
    }

    public class SceneContext : MonoBehaviour
    {
        public List<ScriptableObjectInstaller> ScriptableObjectInstallers = new List<ScriptableObjectInstaller>();
        public List<MonoInstaller> Installers = new List<MonoInstaller>();

        private readonly List<ILateDisposable> _disposables = new List<ILateDisposable>();

        public DiContainer Container { get; } = new DiContainer();

        // Each installer is injected just before it installs, so it can take what earlier ones bound.
        public void Run()
        {
            // Zenject's SceneContext runs itself on Awake by default; this one installs nothing
            // until the host calls Run.
            foreach (var installer in ScriptableObjectInstallers)
            {
                Container.Inject(installer);
                installer.InstallBindings();
            }
            foreach (var installer in Installers)
            {
                Container.Inject(installer);
                installer.InstallBindings();
            }
            foreach (var behaviour in DiContainer.SceneComponents().OfType<MonoBehaviour>())
            {
                if (behaviour != this && !(behaviour is MonoInstaller installer && Installers.Contains(installer)))
                {
                    Container.Inject(behaviour);
                }
            }
            Container.ResolveNonLazy();
            foreach (var initializable in Container.ResolveAll<IInitializable>().Distinct())
            {
                initializable.Initialize();
            }
            _disposables.AddRange(Container.ResolveAll<ILateDisposable>().Distinct());
        }

        private void OnDestroy()
        {
            foreach (var disposable in _disposables)
            {
                disposable.LateDispose();
            }
            _disposables.Clear();
        }
    }
}
