/*
 * Checks how a window manager switches full screens and pop-ups, using a container that is bound
 * afresh for each test. The constructor binds a signal manager with its back signal, a navigation
 * stack, a factory, three recording screens as singletons and a CodePoint that receives Menu. Each
 * test fires the signals that Window<T> and PopUp<T> return, or the back signal, then reads each
 * screen's Shown flag. Screen.Made is static, so the constructor clears it, and the assembly runs
 * tests one at a time.
 */
using System.Collections.Generic;
using System.Linq;
using Acme.Gui;
using Xunit;
using Zenject;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Core.Tests
{
    public class WindowManagerTests
    {
        // A screen that only records whether it is shown; every one made is kept in Made.
        public class Screen : IUx
        {
            /// <summary>
            /// Static, so it counts screens made by any resolve;
            /// NothingIsResolvedBeforeItsSignalFires reads it to show that a screen is built only
            /// when its signal fires.
            /// </summary>
            public static readonly List<Screen> Made = new List<Screen>();
            public bool Shown;

            public Screen()
            {
                Made.Add(this);
            }

            public void Show() { Shown = true; }
            public void Hide() { Shown = false; }
            public void Listen() { }
            public void Unlisten() { }
            public void Unload() { }
        }

        /// <summary>
        /// Separate types let each screen be bound as its own singleton and asked for by type.
        /// </summary>
        public class Menu : Screen { }
        public class Game : Screen { }
        public class Lock : Screen { }

        readonly DiContainer _container = new DiContainer();
        readonly WindowManager _windows;

        public WindowManagerTests()
        {
            Screen.Made.Clear();
            // Bound as QuestboxInstaller binds them, the first screen entered through a CodePoint.
            _container.BindInterfacesAndSelfTo<SignalManager>().AsSingle();
            _container.DeclareSignal<NavigationSignal.OnBack>();
            _container.BindInterfacesAndSelfTo<PrefabsFactory>().AsSingle();
            _container.BindInterfacesAndSelfTo<NavigationStackNoRoot>().AsSingle();
            _container.BindInterfacesAndSelfTo<WindowManager>().AsSingle();
            _container.BindInterfacesAndSelfTo<Menu>().AsSingle();
            _container.BindInterfacesAndSelfTo<Game>().AsSingle();
            _container.BindInterfacesAndSelfTo<Lock>().AsSingle();
            _container.Bind<IUx>().To<Menu>().WhenInjectedInto<CodePoint<Menu>>();
            _container.Bind<CodePoint<Menu>>().To<CodePoint<Menu>>().AsSingle().NonLazy();
            _windows = _container.Resolve<WindowManager>();
        }

        void Back()
        {
            _container.Resolve<NavigationSignal.OnBack>().Fire();
        }

        bool Shown<T>() where T : Screen
        {
            // Resolving creates the singleton if it does not exist yet, which adds it to Made, so
            // this helper is not called before a check on Made.
            return _container.Resolve<T>().Shown;
        }

        [Fact]
        public void AWindowHidesWhatWasOpen()
        {
            _container.Resolve<CodePoint<Menu>>();
            Assert.True(Screen.Made.Single().Shown);

            _windows.Window<Game>().Fire();

            // Every Menu in Made is checked, so the one the CodePoint showed is covered whether or
            // not it is the container's singleton.
            Assert.All(Screen.Made.OfType<Menu>(), menu => Assert.False(menu.Shown));
            Assert.True(Shown<Game>());
        }

        [Fact]
        public void APopupLeavesTheScreenShown()
        {
            _windows.Window<Game>().Fire();
            _windows.PopUp<Lock>().Fire();

            Assert.True(Shown<Game>());
            Assert.True(Shown<Lock>());
        }

        [Fact]
        public void BackClosesOnlyThePopup()
        {
            _windows.Window<Game>().Fire();
            _windows.PopUp<Lock>().Fire();

            Back();
            // The second back comes after Lock is already closed and must still leave Game shown.
            Back();

            Assert.False(Shown<Lock>());
            Assert.True(Shown<Game>());
        }

        [Fact]
        public void NothingIsResolvedBeforeItsSignalFires()
        {
            // Window<T> and PopUp<T> only hand back signals; until one of them fires, no screen is
            // made.
            var game = _windows.Window<Game>();
            _windows.PopUp<Lock>();
            _windows.Window<Menu>();
            Assert.Empty(Screen.Made);

            game.Fire();

            Assert.IsType<Game>(Screen.Made.Single());
        }
    }
}
