/*
 * Tests a conveyor view of gestures built by an example scene, made afresh for each test. Add
 * places a gesture at the negative of its distance on y, with its rotation. Remove, Good and Bad
 * take the oldest gesture, and Good and Bad leave an effect in its place. The score calls drive a
 * label and a rising plus effect, while the host records sounds in Played and advances time with
 * Run.
 */
using System;
using System.IO;
using System.Linq;
using Lickster;
using Lickster.Effects;
using LicksterExample;
using UnityEngine;
using Xunit;

namespace Libraries.Tests
{
    public class LicksterTests
    {
        private readonly LicksterScene _scene;
        private readonly PlayModeView _view;

        public LicksterTests()
        {
            // Reset first, so the sounds and timing a test sees come only from that test.
            Host.Reset();
            _scene = new LicksterScene();
            _view = _scene.View;
            _view.Create();
        }

        private float[] GestureYs()
        {
            return _scene.Gestures().Select(x => x.localPosition.y).ToArray();
        }

        private GestureView Effect()
        {
            return _scene.Conveyor.GetComponentsInChildren<GestureView>().Single();
        }

        [Fact]
        public void CreateResetsTheConveyorScoreAndPools()
        {
            _view.Add(100f, 0f);
            _view.Add(200f, 0f);
            _view.Good();
            _view.AddScore(5);
            _view.SetScore(7);
            _view.Refresh(300f);

            // Calling Create again must undo all of the above: no gestures or effects remain, the
            // conveyor is at y 0 despite the Refresh, the score is 0, and there are 16 + 3
            // sprites, counting inactive ones.
            _view.Create();

            Assert.Empty(_scene.Gestures());
            Assert.Empty(_scene.Conveyor.GetComponentsInChildren<GestureView>());
            Assert.Empty(_scene.ScoreBonus.GetComponentsInChildren<ScorePlusEffect>());
            Assert.Equal(16 + 3, _scene.Conveyor.GetComponentsInChildren<UISprite>(true).Length);
            Assert.Equal(0f, _scene.Conveyor.localPosition.y);
            Assert.Equal("0", _scene.Score.text);
            // With no gesture left, Bad throws ArgumentOutOfRangeException, so it is called only
            // while a gesture is out.
            Assert.Throws<ArgumentOutOfRangeException>(() => _view.Bad());
        }

        [Fact]
        public void GesturesLeaveInTheOrderAdded()
        {
            _view.Add(100f, 0f);
            _view.Add(200f, 0f);
            _view.Add(300f, 0f);

            _view.Remove();
            // The gesture at 100 left first, then Bad took the one at 200.
            Assert.Equal(new[] { -200f, -300f }, GestureYs());
            _view.Bad();
            Assert.Equal(new[] { -300f }, GestureYs());
        }

        [Fact]
        public void GesturePoolGrowsWhenEveryGestureIsOut()
        {
            for (var i = 0; i < 17; i++)
            {
                _view.Add(i * 10f, 0f);
            }

            Assert.Equal(17, _scene.Gestures().Length);
        }

        [Fact]
        public void GoodPlaysALickAndShowsTheEffectWhereTheOldestGestureWas()
        {
            _view.Add(100f, 30f);
            _view.Add(250f, 0f);

            _view.Good();

            Assert.Contains(Host.Played.Single(), _scene.Settings.LickingSounds);
            Assert.Equal("gesture_good", Effect().GetComponent<UISprite>().spriteName);
            // The effect sits where the oldest gesture was, at y -100 and rotation 30, while the
            // gesture at 250 stays; a second later the effect is gone.
            Assert.Equal(-100f, Effect().transform.localPosition.y);
            Assert.Equal(30f, Effect().transform.localEulerAngles.z, 3);
            Assert.Equal(new[] { -250f }, GestureYs());
            Host.Run(1f);
            Assert.Empty(_scene.Conveyor.GetComponentsInChildren<GestureView>());
        }

        [Fact]
        public void BadShowsTheBadEffectSilently()
        {
            _view.Add(100f, -45f);

            _view.Bad();

            Assert.Empty(Host.Played);
            Assert.Equal("gesture_bad", Effect().GetComponent<UISprite>().spriteName);
            // A rotation of -45 reads back as 315, since Unity reports euler angles in the range 0
            // to 360.
            Assert.Equal(315f, Effect().transform.localEulerAngles.z, 3);
            Assert.Empty(_scene.Gestures());
        }

        [Fact]
        public void AddScoreShowsAPlusEffectThatRisesAndHides()
        {
            _view.AddScore(5);
            var effect = _scene.ScoreBonus.GetComponentsInChildren<UILabel>().Single();
            Assert.Equal("+5", effect.text);

            Host.Run(0.3f);
            // After 0.3 s the label has risen above 0, and by 1.3 s in total it is hidden.
            Assert.True(effect.transform.localPosition.y > 0f);
            Host.Run(1f);
            Assert.False(effect.gameObject.activeSelf);
        }

        [Fact]
        public void SetScoreRewritesTheLabelOnlyOnChange()
        {
            _view.SetScore(10);
            _scene.Score.text = "edited";

            // The same value leaves the edited text alone; only the change to 11 rewrites it.
            _view.SetScore(10);
            Assert.Equal("edited", _scene.Score.text);
            _view.SetScore(11);
            Assert.Equal("11", _scene.Score.text);
        }

        [Fact]
        public void SetGoalSlidesTheMarker()
        {
            _view.SetGoal(0.5f);
            Host.Run(0.1f);
            // At 0.1 s the marker is strictly between -99 and -1, so it slides rather than jumps;
            // by 0.3 s it has reached -100.
            Assert.InRange(_scene.Goal.localPosition.x, -99f, -1f);
            Host.Run(0.2f);

            Assert.Equal(-100f, _scene.Goal.localPosition.x, 3);
        }

        [Fact]
        public void YeahAndOhPlayFromTheirLists()
        {
            _view.Yeah();
            _view.Oh();

            // Played keeps call order: Yeah's sound comes first, then Oh's.
            Assert.Contains(Host.Played[0], _scene.Settings.OhYeah);
            Assert.Contains(Host.Played[1], _scene.Settings.Oh);
        }
    }
}
