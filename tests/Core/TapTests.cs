/*
 * Drives a tap end to end. A screen tap reaches the input classes bound in a DiContainer; the game
 * view ticks InputController each frame; and the tap lands on a QuestButton in a room prefab
 * instantiated through that container. The orthographic camera at z = -10 is tagged MainCamera so
 * that Camera.main and WorldToScreenPoint use it.
 */
using System;
using Cola;
using Questbox.Components;
using UnityEngine;
using UnityEngine.Events;
using Widgets;
using Xunit;
using Zenject;
using GameView = Questbox.Ui.Game;
using Object = UnityEngine.Object;

namespace Core.Tests
{
    public class TapTests : IDisposable
    {
        static readonly Vector3 Spot = new Vector3(3, 1, 0);

        readonly GameObject _room;
        readonly QuestButton _button;
        int _pressed;

        public TapTests()
        {
            // Without SceneTest, the engine is reset here for each test, and again in Dispose.
            Host.Reset();
            var camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 0, -10);
            camera.AddComponent<Camera>().orthographic = true;

            var container = new DiContainer();
            container.BindInterfacesAndSelfTo<InteractManager>().AsSingle();
            container.BindInterfacesAndSelfTo<Hundred.InputHelper>().AsSingle();
            container.BindInterfacesAndSelfTo<InputController>().AsSingle();

            // A room prefab with one button, instantiated through the container as RoomFactory does.
            var prefab = Host.Asset("Room");
            var node = new GameObject("Button");
            node.transform.parent = prefab.transform;
            node.transform.localPosition = Spot;
            node.AddComponent<QuestButton>();
            // The button's 2 x 2 collider spans (2, 0) to (4, 2) around Spot.
            node.GetComponent<BoxCollider2D>().size = new Vector2(2, 2);
            // Instantiating through the container lets the room's components be injected.
            _room = container.InstantiatePrefab(prefab);
            _button = _room.GetComponentInChildren<QuestButton>();
            var pressed = new UnityEvent();
            pressed.AddListener(() => _pressed++);
            // Swaps the button's event for one that counts presses.
            Host.SetField(_button, "_event", pressed);

            // The game screen ticks the input controller every frame while it listens.
            var view = new GameObject("Game").AddComponent<GameView>();
            var pause = new GameObject("Pause");
            pause.transform.parent = view.transform;
            Host.SetField(view, "_pause", pause.AddComponent<PushButton>());
            // The first two callbacks do nothing; the third is the per-frame tick.
            view.Listen(() => { }, cell => { }, container.Resolve<InputController>().Tick);
        }

        public void Dispose()
        {
            Host.Reset();
        }

        static void Tap(Vector3 world)
        {
            Host.Tap(Camera.main.WorldToScreenPoint(world));
        }

        [Fact]
        public void ATapReachesTheButtonUnderItOnly()
        {
            Tap(Spot);
            Assert.Equal(1, _pressed);

            // (-3, -1) lies outside the button's collider, so the count stays at 1.
            Tap(-Spot);
            Assert.Equal(1, _pressed);
        }

        [Fact]
        public void ALockedButtonTakesNoTap()
        {
            // A locked button ignores the tap, so the count stays at 0.
            _button.SetLocked(true);

            Tap(Spot);

            Assert.Equal(0, _pressed);
        }
    }
}
