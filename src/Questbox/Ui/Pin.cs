/*
 * Moves a UI element between three vertical slots with a half-second tween, stepping down and
 * wrapping back to the top, and exposes the current slot through Position.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Questbox.Ui
{
   public class Pin : MonoBehaviour
   {
      int _currentPosition;
      System.Action<int> _onChange;

      public int Position => _currentPosition + 1;

      void Start ()
      {
         ResetPosition();
      }

      public void ChangePosition(System.Action setReady)
      {
         // The slot goes 1, 0, -1 and then wraps to 1, so local y cycles 80, 0, -80, and Position
         // reads 2, 1, 0.
         _currentPosition = _currentPosition - 1 == -2 ? 1 : _currentPosition - 1;
         // Only y changes; setReady runs when the tween completes, not when it starts.
         this.transform.DOLocalMove(new Vector2(transform.localPosition.x, 80 * _currentPosition), 0.5f)
             .OnComplete(setReady.Invoke);
      }

      public void ResetPosition()
      {
         _currentPosition = 1;
         this.transform.localPosition = new Vector2(transform.localPosition.x, 80);
      }
   }
}
