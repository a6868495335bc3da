/*
 * Drives a keypad code lock identified as "CodeLock". The password arrives through the SetPassword
 * signal, and typed digits build up in _currentCode, which is shown on the view. A full-length
 * wrong entry shows "Error" and clears. A correct entry fires OpenLock, shows "Unlocked" and drops
 * the SetPassword subscription. A LevelStart signal resets the puzzle and drops its own
 * subscription. The next Listen subscribes again to whichever signal was dropped.
 */
using System;
using System.Timers;
using Acme.Gui;
using Questbox.Components;
using Questbox.Signals;
using Questbox.Ui.Codelock;
using Zenject;
using NavigationSignal = Acme.Gui.NavigationSignal;

namespace Questbox.Ux
{
   public class CodeLockController : Acme.Gui.UxManager, IPuzzle
   {
      readonly CodelockBase _view;
      readonly NavigationSignal.OnBack _onBack;
      readonly QuestSignal.OpenLock _openLock;
      readonly QuestSignal.SetPassword _setPass;
      readonly QuestSignal.LockInitialization _codelockInitialization;
      readonly QuestSignal.LevelStart _levelStart;
      
      /// <summary>
      /// Holds the digits typed since the last clear; it is never longer than _code.
      /// </summary>
      string _currentCode = String.Empty;
      /// <summary>
      /// Assigned only by SetPassword and compared in AddDigit.
      /// </summary>
      string _code;
      bool _solved;
      /// <summary>
      /// This flag and the next one record whether a handler is currently subscribed, so each
      /// Unlisten call pairs with exactly one Listen call.
      /// </summary>
      bool _setPasswordListened;
      bool _levelStartListened;
      
      [Inject]
      public CodeLockController(CodelockBase view, NavigationSignal.OnBack onBack, QuestSignal.OpenLock openLock,
          QuestSignal.SetPassword setPass, QuestSignal.LockInitialization codelockInitialization,
          QuestSignal.LevelStart levelStart) : base(view)
      {
         _onBack = onBack;
         _openLock = openLock;
         _setPass = setPass;
         _codelockInitialization = codelockInitialization;
         _levelStart = levelStart;
         _view = view;
      }

      public override void Listen()
      {
         // Each handler is subscribed once, so opening the screen again does not subscribe twice.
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
         // A solved lock does not ask to be initialized again when reopened.
         if (!_solved)
         {
            _codelockInitialization.Fire("CodeLock");
         }
         _view.Listen(AddDigit, ResetCode, _onBack.Fire);
      }

      /// <summary>
      /// A new password also unsolves the lock and clears both the typed digits and the display.
      /// </summary>
      public void SetPassword(string password)
      {
         _solved = false;
         _currentCode = string.Empty;
         _view.Reset();
         _code = password;
      }

      public void ResetCode()
      {
         // Clearing is refused after solving, so the view keeps showing "Unlocked".
         if(_solved)
            return;

         _currentCode = String.Empty;
         _view.Reset();
      }

      /// <summary>
      /// Runs on LevelStart. It unsolves and clears the lock, then unsubscribes and lowers the flag
      /// so the next Listen subscribes again.
      /// </summary>
      public void ResetPuzzle()
      {
         _solved = false;
         _currentCode = String.Empty;
         _view.Reset();
         _levelStartListened = false;
         _levelStart.Unlisten(ResetPuzzle);
      }

      public void AddDigit(string digit)
      {
         if (_solved)
         {
            return;
         }
         
         _currentCode += digit;
         
         // Example with code "1234": typing "1235" reaches length 4 without matching, so "Error"
         // shows and the entry clears. After "12" the view just shows "12".
         if (_currentCode.Length == _code.Length && _currentCode != _code)
         {
            _view.SetQueue("Error");
            _currentCode = String.Empty;
         }
         else
         {
            _view.SetQueue(_currentCode);
         }

         // After a mismatch the entry is empty, so the method stops here.
         if (_currentCode != _code)
            return;

         // The entry is cleared before the lock is marked solved and OpenLock fires.
         _currentCode = String.Empty;
         _solved = true;
         _openLock.Fire("CodeLock");
         _view.SetQueue("Unlocked");
         
         // While unsubscribed, a new password cannot unsolve the lock; Listen subscribes again on
         // the next open.
         if (_setPasswordListened)
         {
            _setPasswordListened = false;
            _setPass.Unlisten(SetPassword);
         }
      }
   }
}
