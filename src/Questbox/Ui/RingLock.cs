/*
 * A three-ring rotary lock in which clicking a ring turns it 90 degrees over one second. Only one
 * ring turns at a time. When a turn finishes, it checks whether all three rings sit at zero and,
 * if so, calls the match callback. Start records each ring's starting rotation so ResetRings can
 * restore it. MarkSolved freezes the rings.
 */
using System;
using Acme.Gui;
using Acme.Utils;
using DG.Tweening;
using UnityEngine;

namespace Questbox.Ui
{
   public class RingLock : Prefab
   {
      [SerializeField] GameObject _outerRing;
      /// <summary>
      /// This and the other start rotations are captured in Start and restored by ResetRings.
      /// </summary>
      Quaternion _startOuterRotation;
      [SerializeField] GameObject _middleRing;
      Quaternion _startMiddleRotation;
      [SerializeField] GameObject _innerRing;
      Quaternion _startInnerRotation;
      [SerializeField] GameObject _background;

      System.Action _onMatch;
      /// <summary>
      /// False while a ring tween runs, so clicks during an animation are dropped instead of
      /// queued.
      /// </summary>
      bool _ready = true;
      bool _solved;

      void Start()
      {
         _startInnerRotation = _innerRing.transform.rotation;
         _startMiddleRotation = _middleRing.transform.rotation;
         _startOuterRotation = _outerRing.transform.rotation;
      }

      /// <summary>
      /// Each ring's click hands its own transform to onRing, so one handler can route any ring to
      /// RotateRing. Only the last onMatch given is kept.
      /// </summary>
      public void Listen(System.Action<Transform> onRing, System.Action onMatch, System.Action onBack)
      {
         _outerRing.ListenClick(onRing, _outerRing.transform);
         _middleRing.ListenClick(onRing, _middleRing.transform);
         _innerRing.ListenClick(onRing, _innerRing.transform);
         _background.ListenClick(onBack);

         _onMatch = onMatch;
      }

      public void RotateRing(Transform ring)
      {
         // A solved lock ignores turns until MarkSolved(false).
         if (_solved)
         {
            return;
         }
         
         if (!_ready)
         {
            return;
         }

         _ready = false;
         // The target is the current z minus 90, so four clicks bring a ring back to its start
         // angle. SetReady runs when the tween ends.
         ring.DORotate(new Vector3(0, 0, ring.eulerAngles.z - 90), 1f).OnComplete(SetReady);
      }

      public void SetReady()
      {
         // The match is checked while _ready is still false, so no new turn can start during the
         // check.
         CheckMatch();
         _ready = true;
      }

      public override void Unlisten()
      {
         _outerRing.UnlistenClick();
         _middleRing.UnlistenClick();
         _innerRing.UnlistenClick();
      }

      public void MarkSolved(bool state)
      {
         _solved = state;
      }

      public void ResetRings()
      {
         _outerRing.transform.rotation = _startOuterRotation;
         _middleRing.transform.rotation = _startMiddleRotation;
         _innerRing.transform.rotation = _startInnerRotation;
      }

      /// <summary>
      /// All three rings must be within 0.1 degrees of zero. Example: 359.95 gives a remainder of
      /// -0.05, which passes. 90.0 gives 90 and fails.
      /// </summary>
      void CheckMatch()
      {
         // eulerAngles.z is in the range 0 to 360, so the remainder by 360 lets an angle of 359.95
         // count as aligned, like one of 0.05.
         if (Math.Abs(Math.IEEERemainder(_outerRing.transform.eulerAngles.z, 360)) < 0.1f)
         {
            if (Math.Abs(Math.IEEERemainder(_middleRing.transform.eulerAngles.z, 360)) < 0.1f)
            {
               if (Math.Abs(Math.IEEERemainder(_innerRing.transform.eulerAngles.z, 360)) < 0.1f)
               {
                  D.Log("Solved!");
                  _onMatch();
               }
            }
         }
      }
   }
}
