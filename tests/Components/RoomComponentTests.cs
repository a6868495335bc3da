/*
 * Tests for the room components: the handheld lamp, screamer, mover, colour tween, sound, event
 * counter, fade, drag slider and scene loader. Each test builds one component on a fresh engine
 * and sets its serialized fields by name through SceneTest.Set. It then advances time with
 * Host.Frame and Host.Run and checks positions, colours, the clips in Host.Played and how often
 * the component's UnityEvent fired. xUnit makes a new instance for each test, so the _fired
 * counter starts at zero every time.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Hundred;
using Questbox.Components;
using Questbox.Gameplay;
using UnityEngine;
using UnityEngine.SceneManagement;
using Widgets;
using Widgets.Buttons;
using Xunit;

namespace Components.Tests
{
    public class HandheldLampTests : SceneTest
    {
        /// <summary>
        /// Holds the lamp's five part transforms under their field names, so tests can read back
        /// where the lamp put them.
        /// </summary>
        readonly Dictionary<string, Transform> _parts = new Dictionary<string, Transform>();
        readonly AudioClip _scare = Clip("scare");
        SpriteRenderer _darkness, _screamer;

        /// <summary>
        /// Builds a lamp with the given pattern and path. Darkness and screamer start inactive, so
        /// a test can see the lamp switch them on. The same ease curve drives both fades, and each
        /// path point becomes a new transform at that position.
        /// </summary>
        HandheldLamp Lamp(int pattern, params Vector3[] path)
        {
            var lamp = Make<HandheldLamp>("Lamp");
            foreach (var name in new[] { "_light", "_top", "_bottom", "_left", "_right" })
            {
                Host.SetField(lamp, name, _parts[name] = new GameObject(name).transform);
            }
            _darkness = Make<SpriteRenderer>("Darkness");
            _screamer = Make<SpriteRenderer>("Screamer");
            _darkness.gameObject.SetActive(false);
            _screamer.gameObject.SetActive(false);
            var curve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
            Set(lamp, "_source", lamp.gameObject.AddComponent<AudioSource>(), "_audioClip", _scare, "_pattern", pattern,
                "_darkness", _darkness, "_screamer", _screamer, "_darknessAnimation", curve, "_screamerAnimation", curve,
                "_path", path.Select(p => { var t = new GameObject("Point").transform; t.position = p; return t; }).ToArray());
            return lamp;
        }

        /// <summary>
        /// Where the lamp's light part stands, in its parent's local space.
        /// </summary>
        Vector3 Beam => _parts["_light"].localPosition;

        // The panel's box, from its centre and scale, must span [x0, x1] x [y0, y1].
        void Spans(string panel, float x0, float x1, float y0, float y1)
        {
            // With x0 = -5.4 and x1 = 5.4, the centre's x must be 0 and the scale's x must be
            // 10.8.
            Near(new Vector3((x0 + x1) / 2f, (y0 + y1) / 2f), _parts[panel].localPosition);
            Near(new Vector3(x1 - x0, y1 - y0), _parts[panel].localScale);
        }

        /// <summary>
        /// Pattern 0 moves the beam on an ellipse with radii 2.5 and 5. After a one-second frame
        /// the angle is 1 rad, so the beam is near (1.351, 4.207). The panels leave a 5 x 5 hole
        /// around it inside the outer bounds ±5.4 and ±9.6. The side panels are 5.25 tall, so each
        /// overlaps the top and bottom panels by 0.125.
        /// </summary>
        [Fact]
        public void BeamRunsTheEllipseFramedByThePanels()
        {
            Lamp(0);
            Host.Frame(1f);
            var b = new Vector3(Mathf.Cos(1f) * 2.5f, Mathf.Sin(1f) * 5f);
            Near(b, Beam);
            Spans("_top", -5.4f, 5.4f, b.y + 2.5f, 9.6f);
            Spans("_bottom", -5.4f, 5.4f, -9.6f, b.y - 2.5f);
            Spans("_left", b.x + 2.5f, 5.4f, b.y - 2.625f, b.y + 2.625f);
            Spans("_right", -5.4f, b.x - 2.5f, b.y - 2.625f, b.y + 2.625f);
        }

        /// <summary>
        /// The square path has a perimeter of 8 and closes back to its start, and the checks fit
        /// one lap per second. After 0.375 s the beam is 3 units along, at (2, 1). At 0.875 s it is
        /// 7 units along, at (0, 1) on the closing edge. At 1.375 s it has wrapped back to 3 units.
        /// </summary>
        [Fact]
        public void BeamWalksTheClosedPath()
        {
            Lamp(1, new Vector3(0, 0), new Vector3(2, 0), new Vector3(2, 2), new Vector3(0, 2));
            Host.Frame(0.375f);
            Near(new Vector3(2, 1), Beam);
            Host.Frame(0.5f);
            Near(new Vector3(0, 1), Beam);
            Host.Frame(0.5f);
            Near(new Vector3(2, 1), Beam);
        }

        /// <summary>
        /// Trigger stops the beam and turns the darkness on, with the screamer still hidden. About
        /// a second later the darkness is black, the screamer shows and the scare plays. About
        /// another second later the screamer is fully white.
        /// </summary>
        [Fact]
        public void TriggerFreezesBeamThenDarknessThenScreamerOnce()
        {
            var lamp = Lamp(0);
            Host.Frame(1f);
            var beam = Beam;
            lamp.Trigger();
            Host.Frame(1f);
            Near(beam, Beam);
            Assert.True(_darkness.gameObject.activeSelf);
            Assert.False(_screamer.gameObject.activeSelf);
            Host.Run(1.1f);
            Near(Color.black, _darkness.color);
            Assert.True(_screamer.gameObject.activeSelf);
            Assert.Equal(new[] { _scare }, Host.Played);
            Host.Run(1.1f);
            Near(Color.white, _screamer.color);

            // A second Trigger sets the beam moving again. A third Trigger, run past the length of
            // the first sequence, plays no second scare.
            lamp.Trigger();
            Host.Frame(1f);
            Assert.NotEqual(beam, Beam);
            lamp.Trigger();
            Host.Run(2.5f);
            Assert.Single(Host.Played);
        }
    }

    public class RoomComponentTests : SceneTest
    {
        /// <summary>
        /// Counts how often the tested component's UnityEvent has fired.
        /// </summary>
        int _fired;

        /// <summary>
        /// Nothing plays before the 0.5 s delay, and the sprite stays transparent. The scream plays
        /// once and the sprite fades in to white by 1.1 s. Only when playing backwards does it fade
        /// out again and fire the event, once.
        /// </summary>
        [Theory, InlineData(true), InlineData(false)]
        public void ScreamerScreamsAfterDelayAndBackwardsFadesOutAndFires(bool backwards)
        {
            var screamer = Make<Screamer>("Screamer");
            var scream = Clip("scream");
            var sprite = screamer.GetComponent<SpriteRenderer>();
            Set(screamer, "_delay", 0.5f, "_scream", scream, "_playBackwards", backwards, "_fadeIn", 0.25f,
                "_fadeOut", 0.25f, "_event", Event(() => _fired++));
            Host.Run(0.4f);
            Assert.Empty(Host.Played);
            Assert.Equal(0f, sprite.color.a);
            Host.Run(0.2f);
            Assert.Equal(new[] { scream }, Host.Played);
            Host.Run(0.5f);
            Near(Color.white, sprite.color);
            Host.Run(0.6f);
            Assert.Equal(backwards ? 0f : 1f, sprite.color.a, 3);
            Assert.Equal(backwards ? 1 : 0, _fired);
            Assert.Single(Host.Played);
        }

        /// <summary>
        /// The linear 0.5 s move fires its event between 0.3 and 0.6 s. By 1.2 s it sits on the
        /// target at (3, 4) and has not fired again.
        /// </summary>
        [Fact]
        public void QuestMoveReachesTargetAndFiresOnce()
        {
            var target = new GameObject("Target").transform;
            target.position = new Vector3(3, 4, 0);
            var move = Make<QuestMove>("Mover");
            Set(move, "_targetPosition", target, "_duration", 0.5f, "_ease", Ease.Linear, "_event", Event(() => _fired++));
            move.Trigger();
            Host.Run(0.3f);
            Assert.Equal(0, _fired);
            Host.Run(0.3f);
            Assert.Equal(1, _fired);
            Host.Run(0.6f);
            Near(target.position, move.transform.position);
            Assert.Equal(1, _fired);
        }

        /// <summary>
        /// The sprite starts red. With the loop flags set, it plays at once, reaches blue and logs
        /// "end", then goes back to red and logs "back". Without them, it leaves the red alone
        /// until Trigger, then stops at blue.
        /// </summary>
        [Theory, InlineData(true), InlineData(false)]
        public void QuestColorReachesEndAndMayLoopBack(bool loop)
        {
            var log = new List<string>();
            var colour = Make<QuestColor>("Colour");
            var sprite = colour.GetComponent<SpriteRenderer>();
            sprite.color = Color.red;
            var curve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
            Set(colour, "_startColor", Color.green, "_endColor", Color.blue, "_curve", curve, "_curveBackwards", curve,
                "_duration", 0.5f, "_delay", 0.25f, "_playAtStart", loop, "_loopBackwards", loop,
                "_event", Event(() => log.Add("end")), "_eventBackwards", Event(() => log.Add("back")));
            Host.Run(0.6f);
            if (!loop)
            {
                Near(Color.red, sprite.color);
                colour.Trigger();
                Host.Run(0.6f);
            }
            Near(Color.blue, sprite.color);
            Assert.Equal(new[] { "end" }, log);
            Host.Run(0.9f);
            Near(loop ? Color.red : Color.blue, sprite.color);
            Assert.Equal(loop ? new[] { "end", "back" } : new[] { "end" }, log);
        }

        /// <summary>
        /// Host.Played holds the clip right after the call, with no frame run, so playing does not
        /// wait for an Update.
        /// </summary>
        [Fact]
        public void QuestSoundPlaysBeforeAnyFrame()
        {
            var sound = Make<QuestSound>("Sound");
            var clip = Clip("creak");
            Set(sound, "_clip", clip);
            sound.PlaySound();
            Assert.Equal(new[] { clip }, Host.Played);
        }

        /// <summary>
        /// With a target of 3 the event fires on the third increment and again on the fourth, so
        /// each increment from the target on fires.
        /// </summary>
        [Fact]
        public void EventCounterFiresFromTargetOn()
        {
            var counter = Make<EventCounter>("Counter");
            Set(counter, "_targetEventCount", 3, "_event", Event(() => _fired++));
            counter.IncrementCounter();
            counter.IncrementCounter();
            Assert.Equal(0, _fired);
            counter.IncrementCounter();
            counter.IncrementCounter();
            Assert.Equal(2, _fired);
        }

        [Fact]
        public void FadeOutCoversAndFadeInUncoversThenHides()
        {
            var fade = Make<Fade>("Fade");
            var sprite = fade.GetComponent<SpriteRenderer>();
            // One frame runs first so the fade is started before FadeOut is called.
            Host.Frame();
            bool covered = false;
            // The fade-out calls back between 0.4 and 0.6 s and leaves the sprite opaque black.
            fade.FadeOut(() => covered = true);
            Host.Run(0.4f);
            Assert.False(covered);
            Host.Run(0.2f);
            Assert.True(covered);
            Near(Color.black, sprite.color);
            bool? activeInCallback = null;
            // The fade-in calls back between 1.4 and 1.6 s. The object is still active inside the
            // callback and inactive just after it, with alpha 0.
            fade.FadeIn(() => activeInCallback = fade.gameObject.activeSelf);
            Host.Run(1.4f);
            Assert.Null(activeInCallback);
            Host.Run(0.2f);
            Assert.True(activeInCallback);
            Assert.False(fade.gameObject.activeSelf);
            Assert.Equal(0f, sprite.color.a, 3);
        }

        /// <summary>
        /// Gives press, move and release a frame each, so the slider sees each phase.
        /// </summary>
        static void Drag(Vector2 from, Vector2 to)
        {
            Host.PointerDown(from);
            Host.Frame();
            Host.PointerMove(to);
            Host.Frame();
            Host.PointerUp();
            Host.Frame();
        }

        [Fact]
        public void SliderFollowsDragInItsBoxAndFiresOnceFarEnough()
        {
            // The camera stands off the handle's plane, as in the game's scene.
            Cam(new Vector3(0, 0, -10));
            // The 4 x 3 box is centred on the origin, so it keeps the handle inside x from -2 to 2
            // and y from -1.5 to 1.5.
            var box = Make<BoxCollider2D>("Box");
            box.size = new Vector2(4, 3);
            var slider = Make<SliderInput>("Handle");
            var handle = slider.transform;
            // The handle's own 1 x 1 collider at the origin is what a drag must start on.
            slider.GetComponent<BoxCollider2D>().size = Vector2.one;
            // Fires past 0.45 of the box diagonal (5): 2.25.
            Set(slider, "_constrain", box, "_triggerValue", 0.45f, "_event", Event(() => _fired++), "_inputHelper", new InputHelper());
            Host.Frame();
            // This drag starts at (3, 0), off the handle, so the handle does not move.
            Drag(W(3, 0), W(4, 4));
            Near(Vector3.zero, handle.position);
            // The target (3, 0) is clamped to (2, 0). That is 2 from the start, under 2.25, so
            // nothing fires.
            Drag(W(0, 0), W(3, 0));
            Near(new Vector3(2, 0), handle.position);
            Assert.Equal(0, _fired);
            // The target (4, 4) is clamped to the box corner (2, 1.5). That is 2.5 from the
            // origin, past 2.25, so the event fires.
            Drag(W(2, 0), W(4, 4));
            Near(new Vector3(2, 1.5f), handle.position);
            Assert.Equal(1, _fired);
            // Once fired, the handle no longer follows a drag and the event does not fire again.
            Drag(W(2, 1.5f), W(0, 0));
            Near(new Vector3(2, 1.5f), handle.position);
            Assert.Equal(1, _fired);
        }

        /// <summary>
        /// The scene is loaded once after the 0.5 s delay, both with and without the coroutine. It
        /// becomes the active scene and is not loaded a second time.
        /// </summary>
        [Theory, InlineData(false), InlineData(true)]
        public void SceneLoadsOnceAfterDelay(bool async)
        {
            // Counts each load of the scene named Next.
            Host.Scenes["Next"] = () => _fired++;
            var loader = Make<SceneLoading>("Loader");
            Set(loader, "_delay", 0.5f, "_level", "Next", "_coroutine", async);
            Host.Run(0.4f);
            Assert.Equal(0, _fired);
            Host.Run(0.5f);
            Assert.Equal(1, _fired);
            Assert.Equal("Next", SceneManager.GetActiveScene().name);
            Host.Run(0.5f);
            Assert.Equal(1, _fired);
        }
    }
}
