/*
 * Runs the same touch cases against TouchArea and UiTouchArea, which are passed in as the theory's
 * type. Area builds a UI rect much larger than the screen, adds an optional 2 x 2 box collider and
 * wires the Press, Drag, Release and Click callbacks to append lines to _log. Press and Host.Tap
 * drive the pointer one frame per step, and each test compares the log lines.
 */
using System;
using System.Collections.Generic;
using Ui;
using UnityEngine;
using Xunit;

namespace Components.Tests
{
    // TouchArea and UiTouchArea share their logic; each case runs on both.
    public class TouchAreaTests : SceneTest
    {
        /// <summary>
        /// The centre of the 1280 x 720 screen.
        /// </summary>
        static readonly Vector2 P = new Vector2(640, 360);
        readonly List<string> _log = new List<string>();

        // A UI rect under the whole screen (a screen point is a world point without a canvas camera).
        MonoBehaviour Area(Type type, bool collider, Collider region = null)
        {
            var go = new GameObject("Touch", typeof(RectTransform));
            ((RectTransform)go.transform).sizeDelta = new Vector2(4000, 4000);
            if (collider)
            {
                // The camera at z = -10 lets screen rays reach the collider, which sits around the
                // world origin.
                Cam(new Vector3(0, 0, -10));
                go.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
            }
            var area = (MonoBehaviour)go.AddComponent(type);
            foreach (var kind in new[] { "Press", "Drag", "Release", "Click" })
            {
                // Invariant "0.##" formatting drops trailing zeros, so a point logs as "640 360"
                // or "0.5 0" on any culture.
                Action<Vector2> log = p => _log.Add(FormattableString.Invariant($"{kind} {p.x:0.##} {p.y:0.##}"));
                Host.SetField(area, "On" + kind, log);
            }
            if (region != null)
            {
                Host.SetField(area, "_region", region);
            }
            // One frame runs so Start has run before the first press.
            Host.Frame();
            return area;
        }

        // Press at P, move right by each offset a frame apart (`then` after the first move), release.
        static void Press(Action then, params float[] moves)
        {
            Host.PointerDown(P);
            Host.Frame();
            foreach (var x in moves)
            {
                Host.PointerMove(P + new Vector2(x, 0));
                Host.Frame();
                // Runs `then` after the first move's frame only, because it is cleared straight
                // after.
                then?.Invoke();
                then = null;
            }
            Host.PointerUp();
            Host.Frame();
        }

        [Theory, InlineData(typeof(TouchArea)), InlineData(typeof(UiTouchArea))]
        public void ClickUnderDragDistanceDragPastIt(Type type)
        {
            Area(type, false);
            // An 8-pixel move stays a click, and release and click come at the press point.
            Press(null, 8);
            Assert.Equal(new[] { "Press 640 360", "Release 640 360", "Click 640 360" }, _log);
            _log.Clear();
            // The drag limit lies between 8 and 20 pixels. Drags log deltas: 20 from the press,
            // then 5 (25 - 20). No click follows a drag.
            Press(null, 8, 20, 25);
            Assert.Equal(new[] { "Press 640 360", "Drag 20 0", "Drag 5 0", "Release 640 360" }, _log);
        }

        // With SendDelta off the drag distance is measured in rect-local units from the press.
        [Theory, InlineData(typeof(TouchArea)), InlineData(typeof(UiTouchArea))]
        public void WithLocalPointsATapAwayFromTheOriginIsAClick(Type type)
        {
            var area = Area(type, false);
            // TouchArea names this field SendDelta and UiTouchArea names it _sendDelta.
            Host.SetField(area, type == typeof(TouchArea) ? "SendDelta" : "_sendDelta", false);
            area.transform.position = new Vector3(200, 100, 0);
            Press(null, 8);
            // Press comes in rect-local units: 640 - 200 and 360 - 100. Release and click still
            // log the screen point.
            Assert.Equal(new[] { "Press 440 260", "Release 640 360", "Click 640 360" }, _log);
        }

        // The lifted fingers still count in the release frame, so nothing follows the press.
        [Theory]
        [InlineData(typeof(TouchArea), false), InlineData(typeof(UiTouchArea), false)]
        [InlineData(typeof(TouchArea), true), InlineData(typeof(UiTouchArea), true)]
        public void SecondTouchBlocksDragAndClick(Type type, bool collider)
        {
            Area(type, collider);
            // The second touch appears after the first move's frame, with and without a collider.
            Press(() => Host.TouchCount = 2, 8, 30, 60);
            Assert.Equal(new[] { "Press" }, _log.ConvertAll(e => e.Split(' ')[0]));
        }

        [Theory, InlineData(typeof(TouchArea)), InlineData(typeof(UiTouchArea))]
        public void ColliderTakesOnlyPressesOnItAtHitPoint(Type type)
        {
            Area(type, true);
            // World (3, 0) misses the 2 x 2 box. The press is dropped, yet the release is still
            // logged.
            Host.Tap(W(3, 0));
            Assert.Equal(new[] { "Release" }, _log.ConvertAll(e => e.Split(' ')[0]));
            _log.Clear();
            // On the box, points are logged as the world hit point, (0.5, 0), not as screen
            // pixels.
            Host.Tap(W(0.5f, 0));
            Assert.Equal(new[] { "Press 0.5 0", "Release 0.5 0", "Click 0.5 0" }, _log);
        }

        // A collider set in the inspector on another object stays the region after Start.
        [Theory, InlineData(typeof(TouchArea)), InlineData(typeof(UiTouchArea))]
        public void AColliderSetOnAnotherObjectIsTheRegion(Type type)
        {
            var region = Make<BoxCollider>("Region");
            region.transform.position = new Vector3(3, 0, 0);
            // The region is a default 1 x 1 box at (3, 0). A tap there hits it even though Area
            // also put its own collider at the origin.
            Area(type, true, region);
            Host.Tap(W(3, 0));
            Assert.Equal(new[] { "Press 3 0", "Release 3 0", "Click 3 0" }, _log);
        }

        [Fact]
        public void ResetDraggingStopsDragTillNextPress()
        {
            var area = (UiTouchArea)Area(typeof(UiTouchArea), false);
            // ResetDragging runs after the drag to 20 is already logged. The move to 40 then logs
            // no drag and the release gives no click. The next tap is a plain click again.
            Press(area.ResetDragging, 20, 40);
            Host.Tap(P);
            Assert.Equal(new[] { "Press 640 360", "Drag 20 0", "Release 640 360", "Press 640 360", "Release 640 360", "Click 640 360" }, _log);
        }
    }
}
