/*
 * Tests the NGUI helper components and extensions (anchor setup, rect view, screen ratio, change
 * and drag listeners) and three buttons. The buttons are clicked through UICamera.Click, then
 * timing is checked with Host.Run and sounds with Host.Played.
 */
using System.Collections.Generic;
using Acme.NguiHelpers;
using Acme.Utils;
using Questbox.Widgets;
using UnityEngine;
using Widgets;
using Xunit;

namespace Components.Tests
{
    public class NguiHelperTests : SceneTest
    {
        [Fact]
        public void SetupAnchorsRestoresRecordOnStart()
        {
            // A 200 x 100 panel made through Host.Asset, so it can be cloned below.
            var panel = Host.Asset("Panel").AddComponent<UIWidget>();
            panel.width = 200;
            panel.height = 100;
            var inner = Make<UIWidget>("Inner", panel.transform);
            var setup = inner.gameObject.AddComponent<SetupAnchors>();
            inner.leftAnchor.absolute = 10;
            inner.rightAnchor.absolute = -10;
            inner.bottomAnchor.absolute = 5;
            inner.topAnchor.absolute = -5;
            // Save records the inset anchors. Zeroing left and right afterwards shows that Start
            // restores the saved record, not the current values.
            setup.Save();
            inner.leftAnchor.absolute = inner.rightAnchor.absolute = 0;

            var clone = Object.Instantiate(panel.gameObject).transform;
            var placed = clone.GetChild(0).GetComponent<UIWidget>();
            Host.Frame();
            Assert.Same(clone, placed.leftAnchor.target);
            // Placed under the clone, the widget is 200 - 10 - 10 = 180 wide and 100 - 5 - 5 = 90
            // high.
            Assert.Equal(180, placed.width);
            Assert.Equal(90, placed.height);
        }

        [Fact]
        public void RectViewShowsWidthOnEnable()
        {
            var go = new GameObject("RectView");
            // The object is inactive when RectView is added, so the label is written on enable and
            // again on each re-enable.
            go.SetActive(false);
            var sprite = go.AddComponent<UISprite>();
            sprite.width = 128;
            var label = Make<UILabel>("Label");
            Set(go.AddComponent<RectView>(), "rect", sprite, "label", label);
            go.SetActive(true);
            Assert.Equal("128", label.text);
            sprite.width = 256;
            go.SetActive(false);
            go.SetActive(true);
            Assert.Equal("256", label.text);
        }

        [Fact]
        public void ScreenRatioFollowsScreenWidth()
        {
            var go = new GameObject("Banner", typeof(RectTransform));
            var rect = go.GetComponent<RectTransform>();
            go.AddComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(new Texture2D(1000, 500), new Rect(0, 0, 1000, 500), Vector2.zero);
            go.AddComponent<ScreenRatio>();
            Screen.width = 1920;
            Host.Frame();
            // For a 1000 x 500 sprite at width 1920 the factor is 1.92 / 1.76 x 0.95 ≈ 1.036,
            // giving about 1036 x 518. Since the factor scales with width, 1280 gives about 691 x
            // 345 after the next frame.
            float ratio = 1920f / 1000f / 1.76f * 0.95f;
            Near(new Vector2(1000f, 500f) * ratio, rect.sizeDelta);
            Screen.width = 1280;
            Host.Frame();
            Near(new Vector2(1000f, 500f) * (ratio * 1280f / 1920f), rect.sizeDelta);
        }

        [Fact]
        public void ChangeListenersUntilUnlistened()
        {
            var slider = Make<UISlider>("Slider");
            var input = Make<UIInput>("Input");
            var got = new List<object>();
            slider.ListenChange(v => got.Add(v));
            input.ListenChange(s => got.Add(s));
            slider.value = 0.25f;
            input.value = "42";
            // After UnlistenChange later values reach no listener, so only 0.25 and "42" are
            // recorded, in that order.
            slider.UnlistenChange();
            input.UnlistenChange();
            slider.value = 0.5f;
            input.value = "7";
            Assert.Equal(new object[] { 0.25f, "42" }, got);
        }

        [Fact]
        public void DragListenersStack()
        {
            var go = new GameObject("Handle");
            var got = new List<Vector2>();
            go.ListenDrag((g, d) => got.Add(d));
            go.ListenDrag((g, d) => got.Add(d * 2f));
            // Both listeners on the object run, in the order they were added: (3, 4), then (6, 8).
            Assert.True(UICamera.Drag(go, new Vector2(3, 4)));
            Assert.Equal(new[] { new Vector2(3, 4), new Vector2(6, 8) }, got);
        }
    }

    public class WidgetTests : SceneTest
    {
        readonly AudioClip _press = Clip("press");
        int _calls;

        [Fact]
        public void RoundButtonCallsBackAfterTween()
        {
            var go = new GameObject("Round");
            var face = new GameObject("Face").transform;
            face.parent = go.transform;
            var button = go.AddComponent<RoundButton>();
            // Default RoundButton settings; only the press sound is set.
            Set(button, "Parametres", new Button.Settings { SoundOnPressed = _press }, "_settings", new RoundButton.Settings());
            button.Listen(() => _calls++);
            // The press sound plays at once. The callback comes after the tween, between 0.1 and
            // 0.25 s, which leaves the root at 0.75 scale and the face at 1.15.
            Assert.True(UICamera.Click(go));
            Assert.Equal(new[] { _press }, Host.Played);
            Host.Run(0.1f);
            Assert.Equal(0, _calls);
            Host.Run(0.15f);
            Assert.Equal(1, _calls);
            Near(Vector3.one * 0.75f, go.transform.localScale);
            Near(Vector3.one * 1.15f, face.localScale);
        }

        [Fact]
        public void ToggleButtonFlipsAndFadesChild()
        {
            var go = new GameObject("Toggle");
            var face = Make<UISprite>("Face", go.transform);
            var toggle = go.AddComponent<ToggleButton>();
            bool on = false;
            toggle.Listen(() => on = !on);
            // Each click flips the state. After 0.35 s the face is transparent when on and opaque
            // again when off.
            UICamera.Click(go);
            Host.Run(0.35f);
            Assert.True(on);
            Assert.Equal(0f, face.color.a, 3);
            UICamera.Click(go);
            Host.Run(0.35f);
            Assert.False(on);
            Assert.Equal(1f, face.color.a, 3);
        }

        [Fact]
        public void LevelButtonLabelsAndGates()
        {
            var go = new GameObject("Level");
            var button = go.AddComponent<LevelButton>();
            var label = Make<UILabel>("Number");
            var locked = new GameObject("Locked");
            Set(button, "Parametres", new Button.Settings { SoundOnPressed = _press }, "_label", label, "_disabled", locked);
            button.Listen(() => _calls++);
            // The number is zero-padded to three digits. A locked button shows its locked object
            // and ignores the click, yet still plays the press sound.
            button.Set(7, false);
            Assert.Equal("007", label.text);
            Assert.True(locked.activeSelf);
            UICamera.Click(go);
            Assert.Equal(0, _calls);
            Assert.Single(Host.Played);
            button.Set(12, true);
            Assert.Equal("012", label.text);
            Assert.False(locked.activeSelf);
            UICamera.Click(go);
            Assert.Equal(1, _calls);
        }
    }
}
