/*
 * Runs a keypad lock under the id "CodeOther". It waits for its password on the SetPassword
 * signal, collects digits one at a time and mirrors them on the view. Once the entry reaches the
 * password's length it either opens the lock or shows "Error" and starts over. Solving fires
 * OpenLock and unsubscribes from SetPassword. LevelStart makes ResetPuzzle clear everything and
 * unsubscribe itself, and Listen later restores whichever subscriptions are missing.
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
   public class CodeLockControllerOther : Acme.Gui.UxManager, IPuzzle
   {
      readonly CodelockBase _view;
      readonly NavigationSignal.OnBack _onBack;
      readonly QuestSignal.OpenLock _openLock;
      readonly QuestSignal.SetPassword _setPass;
      readonly QuestSignal.LockInitialization _codelockInitialization;
      readonly QuestSignal.LevelStart _levelStart;
      
      /// <summary>
      /// The partial entry, emptied on a mismatch, a reset, a new password or a solve.
      /// </summary>
      string _currentCode = String.Empty;
      /// <summary>
      /// The target entry, supplied only through SetPassword.
      /// </summary>
      string _code;
      bool _solved;
      /// <summary>
      /// This flag and _levelStartListened mirror the live subscriptions so that Listen and the
      /// unsubscribe paths stay balanced.
      /// </summary>
      bool _setPasswordListened;
      bool _levelStartListened;
      
      [Inject]
      public CodeLockControllerOther(CodelockBase view, NavigationSignal.OnBack onBack, QuestSignal.OpenLock openLock,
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
         // Each handler is subscribed once, so opening the screen again does not subscribe twice,
         // whatever other locks listen to the same signals.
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
         // Initialization is requested only while the lock is unsolved.
         if (!_solved)
         {
            _codelockInitialization.Fire("CodeOther");
         }
         _view.Listen(AddDigit, ResetCode, _onBack.Fire);
      }

      /// <summary>
      /// Receiving a password reopens the lock, wipes any partial entry and resets the view.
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
         // After solving, a reset press is ignored and the "Unlocked" display stays.
         if(_solved)
            return;

         _currentCode = String.Empty;
         _view.Reset();
      }

      /// <summary>
      /// Unsolves and clears on level start, then removes its own LevelStart subscription and
      /// clears the flag so the next Listen restores it.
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
         
         // Example with password "907": "90" only updates the display. "905" has length 3 but
         // differs, so the view shows "Error" and the entry empties.
         if (_currentCode.Length == _code.Length && _currentCode != _code)
         {
            _view.SetQueue("Error");
            _currentCode = String.Empty;
         }
         else
         {
            _view.SetQueue(_currentCode);
         }

         // Any entry other than an exact match stops here, including the empty entry left by a
         // mismatch.
         if (_currentCode != _code)
            return;

         _currentCode = String.Empty;
         _solved = true;
         _openLock.Fire("CodeOther");
         _view.SetQueue("Unlocked");
         
         // SetPassword is dropped once solved, and the next Listen takes it up again.
         if (_setPasswordListened)
         {
            _setPasswordListened = false;
            _setPass.Unlisten(SetPassword);
         }
      }
   }
}
