/*
 * Zenject scene installer. It declares the quest signals, binds shared services as singletons,
 * registers window prefabs for lazy creation, binds each screen controller together with its
 * Transitions class, and makes the menu screen the startup entry point. The window prefabs come
 * from the injected Windows instance. The scene's RoomController is bound as an instance so that
 * it receives its own injection.
 */
using Questbox.Settings;
using Questbox.Signals;
using Questbox.Ui;
using Questbox.Ui.Codelock;
using UnityEngine;
using Acme.Gui;
using Zenject;
using Common;
using Questbox.Helpers;

namespace Questbox.Installers
{
    public class QuestboxInstaller : MonoInstaller
    {
        /// <summary>
        /// Filled from the Windows instance bound by QuestboxSettings before InstallBindings runs.
        /// </summary>
        [Inject]
        private Windows _windows;

        [SerializeField] private RoomController _roomController;
        [SerializeField] private UIRoot _interface;
        public override void InstallBindings()
        {
            InstallSignals();
            InstallHelpers();
            InstallViews();
            InstallUx();
            EnterTo<Ux.Menu>();
        }

        private void InstallSignals()
        {
            Container.BindInterfacesAndSelfTo<SignalManager>().AsSingle();
            // Each DeclareSignal makes that signal type injectable, as RoomController does with
            // LevelStart and LevelEnd.
            Container.DeclareSignal<NavigationSignal.OnBack>();

            // These three carry a string payload; the level signals carry none.
            Container.DeclareSignal<QuestSignal.OpenLock>();
            Container.DeclareSignal<QuestSignal.SetPassword>();
            Container.DeclareSignal<QuestSignal.LockInitialization>();

            Container.DeclareSignal<QuestSignal.LevelEnd>();
            Container.DeclareSignal<QuestSignal.LevelStart>();

        }

        private void InstallHelpers()
        {
            Container.BindInterfacesAndSelfTo<RoomFactory>().AsSingle();
            // FromComponentInHierarchy resolves components already placed in the scene, so these
            // objects must exist there.
            Container.Bind<AudioPlayer>().FromComponentInHierarchy().AsSingle();
            Container.Bind<MusicPlayer>().FromComponentInHierarchy().AsSingle();
            Container.Bind<UIRoot>().FromInstance(_interface).AsSingle();

            Container.BindInterfacesAndSelfTo<PrefabsFactory>().AsSingle();
            Container.BindInterfacesAndSelfTo<NavigationStackNoRoot>().AsSingle();
            Container.BindInterfacesAndSelfTo<WindowManager>().AsSingle();
            Container.BindInterfacesAndSelfTo<Cola.InteractManager>().AsSingle();
            Container.BindInterfacesAndSelfTo<Hundred.InputHelper>().AsSingle();
            Container.BindInterfacesAndSelfTo<Cola.InputController>().AsSingle();
            Container.BindInterfacesAndSelfTo<Acme.Advertise.BannerController>().AsSingle();
            Container.BindInterfacesAndSelfTo<Acme.Advertise.AdvertiseController>().AsSingle();
            Container.BindInterfacesAndSelfTo<Backpack.CellContainer>().AsSingle();
            Container.BindInterfacesAndSelfTo<Backpack.StackContainer>().AsSingle();
        }

        private void InstallViews()
        {
            // Every field of Windows goes through BindWindow, so each window is built by its
            // WindowsViewFactory rather than taken as the raw prefab.
            BindWindow(_windows.Menu);
            BindWindow(_windows.Game);
            BindWindow(_windows.Pause);
            BindWindow(_windows.Levels);
            BindWindow(_windows.LevelEnd);
            BindWindow(_windows.Options);
            BindWindow(_windows.CodelockView);
            BindWindow(_windows.RingLock);
            BindWindow(_windows.DoorLock);
            BindWindow(_windows.WiresLock);
            BindWindow(_windows.CompassLock);
        }

        private void InstallUx()
        {
            // Each screen is bound together with its nested Transitions class as a singleton.
            Container.BindInterfacesAndSelfTo<Ux.Menu.Transitions>().AsSingle();
            Container.BindInterfacesAndSelfTo<Ux.Menu>().AsSingle();

            // RoomFactory parents new rooms under this scene GameRoom.
            Container.Bind<Gameplay.GameRoom>().FromComponentInHierarchy().AsSingle();

            Container.BindInterfacesAndSelfTo<Ux.Game.Transitions>().AsSingle();
            Container.BindInterfacesAndSelfTo<Ux.Game>().AsSingle();

            Container.BindInterfacesAndSelfTo<Ux.Levels.Transitions>().AsSingle();
            Container.BindInterfacesAndSelfTo<Ux.Levels>().AsSingle();

            Container.BindInterfacesAndSelfTo<Ux.LevelEnd.Transitions>().AsSingle();
            Container.BindInterfacesAndSelfTo<Ux.LevelEnd>().AsSingle();

            Container.BindInterfacesAndSelfTo<Ux.Options.Transitions>().AsSingle();
            Container.BindInterfacesAndSelfTo<Ux.Options>().AsSingle();

            Container.BindInterfacesAndSelfTo<Ux.Pause.Transitions>().AsSingle();
            Container.BindInterfacesAndSelfTo<Ux.Pause>().AsSingle();

            Container.BindInterfacesAndSelfTo<DialogOpener>().AsSingle();
            Container.BindInterfacesAndSelfTo<DialogOpener.Transitions>().AsSingle();



            Container.BindInterfacesAndSelfTo<Ux.CodeLockController>().AsSingle();

            Container.BindInterfacesAndSelfTo<Ux.CodeLockControllerOther>().AsSingle();

            Container.BindInterfacesAndSelfTo<Ux.CurbstoneLockController>().AsSingle();

            Container.BindInterfacesAndSelfTo<Ux.RingLockController>().AsSingle();

            Container.BindInterfacesAndSelfTo<Ux.DoorLockController>().AsSingle();

            Container.BindInterfacesAndSelfTo<Ux.WiresLockController>().AsSingle();

            Container.BindInterfacesAndSelfTo<Ux.CompassLockController>().AsSingle();

            // Binding the serialized RoomController instance lets Zenject call its [Inject]
            // method; its Transitions class needs the WindowManager bound above.
            Container.BindInstance(_roomController).AsSingle();
            Container.BindInterfacesAndSelfTo<RoomController.Transitions>().AsSingle();
        }

        /// <summary>
        /// Binds IUx to T only where CodePoint&lt;T&gt; is injected, and NonLazy creates that
        /// CodePoint at startup, so CodePoint&lt;Ux.Menu&gt; is built immediately with the menu as
        /// its IUx.
        /// </summary>
        private void EnterTo<T>() where T : IUx
        {
            Container.Bind<IUx>().To<T>().WhenInjectedInto<CodePoint<T>>();
            Container.Bind<CodePoint<T>>().To<CodePoint<T>>().AsSingle().NonLazy();
        }

        /// <summary>
        /// Two bindings per window: the raw prefab is visible only to WindowsViewFactory&lt;T&gt;,
        /// while every other consumer of T gets the single instance that factory produces.
        /// </summary>
        private void BindWindow<T>(T prefab) where T : Object
        {
            Container.Bind<T>().FromMethod(x => prefab).WhenInjectedInto<WindowsViewFactory<T>>();
            Container.Bind<T>().FromFactory<WindowsViewFactory<T>>().AsSingle();
        }
    }
}
