/*
 * Runs a pin door lock. The view moves pins on request and later reports the resulting pin
 * sequence as a string, which CheckQueue compares with the password from the SetPassword signal. A
 * match marks the view solved, drops the SetPassword subscription, fires OpenLock "DoorLock" and
 * navigates back. LevelStart triggers ResetPuzzle, which unsolves the view, resets the pins and
 * removes its own subscription.
 */
using Acme.Gui;
using Questbox.Signals;
using Questbox.Components;
using Zenject;
using NavigationSignal = Acme.Gui.NavigationSignal;

namespace Questbox.Ux
{
   public class DoorLockController : Acme.Gui.UxManager, IPuzzle
   {
      DoorLock _view;
      readonly NavigationSignal.OnBack _onBack;

      readonly QuestSignal.SetPassword _setPass;
      readonly QuestSignal.LockInitialization _codelockInitialization;
      readonly QuestSignal.OpenLock _openLock;
      readonly QuestSignal.LevelStart _levelStart;

      /// <summary>
      /// The password, set only by SetPassword.
      /// </summary>
      string _queue;
      bool _solved;
      bool _setPasswordListened;
      bool _levelStartListened;
      string _currentQueue = string.Empty;

      public DoorLockController(DoorLock view, QuestSignal.SetPassword setPassword, QuestSignal.LockInitialization lockInitialization,
         QuestSignal.OpenLock openLock, QuestSignal.LevelStart levelStart, NavigationSignal.OnBack onBack) : base(view)
      {
         _view = view;
         _setPass = setPassword;
         _codelockInitialization = lockInitialization;
         _openLock = openLock;
         _levelStart = levelStart;
         _onBack = onBack;
      }

      public override void Listen()
      {
         // After solving, Listen skips subscribing and initialization and only wires the view.
         if (!_solved)
         {
            if (!_setPasswordListened)
            {
               _setPasswordListened = true;
               _setPass.Listen(SetPassword);
            }
            if (!_levelStartListened)
            {
               _levelStartListened = true;
               _levelStart.Listen(ResetPuzzle);
            }
            _codelockInitialization.Fire("DoorLock");
         }
         _view.Listen(MovePin, _onBack.Fire, CheckQueue);
      }

      public void SetPassword(string queue)
      {
         _queue = queue;
      }

      /// <summary>
      /// Exact string equality is required; a mismatch changes nothing.
      /// </summary>
      public void CheckQueue(string queue)
      {
         D.Log("CheckPass");
         if (_queue == queue)
         {
            _solved = true;
            // The view is marked solved before the lock opens and the screen navigates back.
            _view.MarkSolved(true);
            _setPasswordListened = false;
            _setPass.Unlisten(SetPassword);
            _openLock.Fire("DoorLock");
            _onBack.Fire();
         }
      }

      /// <summary>
      /// The pin index from the view is passed straight back to the view.
      /// </summary>
      public void MovePin(int index)
      {
         _view.MovePin(index);
      }

      /// <summary>
      /// Clears the solved state in both the controller and the view, resets the pins and drops the
      /// LevelStart subscription until the next Listen.
      /// </summary>
      public void ResetPuzzle()
      {
         _solved = false;
         _view.MarkSolved(false);
         _view.ResetPins();
         _levelStartListened = false;
         _levelStart.Unlisten(ResetPuzzle);
      }
   }
}
