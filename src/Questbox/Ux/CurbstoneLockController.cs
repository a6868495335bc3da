/*
 * Runs a keypad lock called "CurbstoneLock" that has no wrong answer. It keeps a rolling window of
 * the last digits, as many as the password has, and opens as soon as that window equals the
 * password. The password comes from the SetPassword signal, which also unsolves and clears the
 * lock. Solving fires OpenLock, shows "Unlocked" and drops the SetPassword subscription.
 * LevelStart resets everything through ResetPuzzle, which removes its own subscription until the
 * next Listen.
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
   public class CurbstoneLockController : Acme.Gui.UxManager, IPuzzle
   {
      readonly CodelockBase _view;
      readonly NavigationSignal.OnBack _onBack;
      readonly QuestSignal.OpenLock _openLock;
      readonly QuestSignal.SetPassword _setPass;
      readonly QuestSignal.LockInitialization _codelockInitialization;
      readonly QuestSignal.LevelStart _levelStart;
      
      /// <summary>
      /// The rolling window of recent digits; it holds at most as many digits as _code.
      /// </summary>
      string _currentCode = String.Empty;
      string _code;
      /// <summary>
      /// Once true, AddDigit and ResetCode do nothing until SetPassword or ResetPuzzle clears it.
      /// </summary>
      bool _solved;
      /// <summary>
      /// This flag and the next one track live subscriptions so each signal is subscribed at most
      /// once.
      /// </summary>
      bool _setPasswordListened;
      bool _levelStartListened;
      
      [Inject]
      public CurbstoneLockController(CodelockBase view, NavigationSignal.OnBack onBack, QuestSignal.OpenLock openLock,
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
         D.Log("Listen");
         // Each handler is subscribed once, so reopening does not subscribe twice.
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
         // A solved lock is not initialized again on reopening.
         if (!_solved)
         {
            _codelockInitialization.Fire("CurbstoneLock");
         }
         _view.Listen(AddDigit, ResetCode, _onBack.Fire);
      }

      /// <summary>
      /// A password arriving also unsolves the lock and clears the window and the display.
      /// </summary>
      public void SetPassword(string password)
      {
         D.Log("SET PASSWORD", password);
         _solved = false;
         _currentCode = string.Empty;
         _view.Reset();
         _code = password;
      }

      public void ResetCode()
      {
         if(_solved)
            return;

         _currentCode = String.Empty;
         _view.Reset();
      }

      /// <summary>
      /// Runs on LevelStart. It unsolves and clears, then unsubscribes and lowers the flag so the
      /// next Listen subscribes again.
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
         
         // Example with password "123" and key presses 9, 1, 2, 3: the window goes "9", "91",
         // "912", then the oldest digit drops and becomes "123", which matches.
         if (_currentCode.Length == _code.Length)
         {
            _currentCode = _currentCode.Remove(0, 1);
         }
         
         _currentCode += digit;
         // The view shows the window with the new digit.
         _view.SetQueue(_currentCode);
         D.Log("currentQueue", _currentCode);   
         D.Log("currentPass", _code);   
         // A non-matching window simply stays; no error is shown.
         if (_currentCode != _code)
            return;

         _solved = true;
         _openLock.Fire("CurbstoneLock");
         _view.SetQueue("Unlocked");
         
         // Dropping the SetPassword subscription keeps a new password from unsolving the lock
         // until Listen subscribes again.
         if (_setPasswordListened)
         {
            _setPasswordListened = false;
            _setPass.Unlisten(SetPassword);
         }
      }
   }
}
