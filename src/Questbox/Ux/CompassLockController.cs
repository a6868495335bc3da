/*
 * Runs a compass lock in which a ball steps between neighbouring compass points. Each accepted
 * step appends that point's character to a sliding window of recent moves, and the lock opens as
 * soon as the window equals the password. Input stays locked from the start of a move until the
 * view calls SetReady. Once solved, that call also navigates back. SetPassword and LevelStart
 * subscriptions follow the same flag pairing as the other locks: solving drops SetPassword, and
 * ResetPuzzle drops LevelStart.
 */
using System;
using Acme.Gui;
using DG.Tweening;
using Questbox.Components;
using Questbox.Signals;
using Questbox.Ui;
using Zenject;
using NavigationSignal = Acme.Gui.NavigationSignal;

namespace Questbox.Ux
{
    public class CompassLockController : Acme.Gui.UxManager, IPuzzle
    {
        readonly CompassLock _view;
        readonly NavigationSignal.OnBack _onBack;
        readonly QuestSignal.LockInitialization _lockInitialization;
        readonly QuestSignal.OpenLock _openLock;
        readonly QuestSignal.SetPassword _setPassword;
        readonly QuestSignal.LevelStart _levelStart;
        
        /// <summary>
        /// Stays null until the first OnPoint or ResetPuzzle, and is then taken from the view's
        /// StartPoint.
        /// </summary>
        CompassPoint _currentPoint;
        string _currentCode = String.Empty;
        string _code;
        bool _solved;
        bool _setPasswordListened;
        bool _levelStartListened;
        /// <summary>
        /// Cleared when a move starts and set again only by SetReady.
        /// </summary>
        bool _ready = true;
        
        public CompassLockController(CompassLock view, NavigationSignal.OnBack onBack,
            QuestSignal.LockInitialization lockInitialization, QuestSignal.OpenLock openLock,
            QuestSignal.SetPassword setPassword, QuestSignal.LevelStart levelStart) : base(view)
        {
            _view = view;
            _onBack = onBack;
            _lockInitialization = lockInitialization;
            _openLock = openLock;
            _setPassword = setPassword;
            _levelStart = levelStart;
        }

        public override void Listen()
        {
            if (!_setPasswordListened)
            {
                _setPasswordListened = true;
                _setPassword.Listen(SetPassword);
            }
            if (!_levelStartListened)
            {
                _levelStartListened = true;
                _levelStart.Listen(ResetPuzzle);
            }
            // Fires on every Listen, solved or not.
            _lockInitialization.Fire("CompassLock");
            // SetReady is handed to the view, and it is the only thing that lets input through
            // again after a move.
            _view.Listen(OnPoint, _onBack.Fire, SetReady);
        }

        /// <summary>
        /// Only stores the password; the move history and the solved flag are left as they are.
        /// </summary>
        public void SetPassword(string password)
        {
            _code = password;
        }

        public void OnPoint(CompassPoint point)
        {
            // On the first tap the ball is treated as sitting on the view's start point.
            if (_currentPoint == null)
            {
                _currentPoint = _view.StartPoint;
            }

            if (_solved)
            {
                return;
            }

            // A tap on a non-neighbouring point is ignored and does not lock input.
            if (!_currentPoint.IsNeighbour(point))
            {
                return;
            }
            
            if (!_ready)
                return;
                
            // Input is locked before the ball moves, so taps during the 0.5-second move are
            // dropped until SetReady.
            _ready = false;
            
            AddDirection(point);

            _view.MoveBall(point.transform.localPosition, 0.5f);
            _currentPoint = point;

            // The window is compared whole, so any earlier path that ends in the password's
            // sequence solves it.
            if (_currentCode != _code)
            {
               return;
            }

            _solved = true;
            _openLock.Fire("CompassLock");
            // The flag is cleared with the unsubscribe so the next Listen can subscribe again.
            _setPasswordListened = false;
            _setPassword.Unlisten(SetPassword);
        }
        
        /// <summary>
        /// Called from OnPoint after the neighbour and ready checks, and ignored once solved.
        /// </summary>
        public void AddDirection(CompassPoint point)
        {
            var direction = point.Character;
            if (_solved)
            {
                return;
            }

            // A sliding window holds the most recent moves. For example, with password "NES" the
            // history "NNES" is cut to "NES", and a longer history left by a longer password is cut
            // the same way.
            if (_currentCode.Length >= _code.Length)
            {
                // The cut leaves Length - 1 characters, which makes room for exactly one new move.
                _currentCode = _currentCode.Remove(0, _currentCode.Length - _code.Length + 1);
            }
            
            _currentCode += direction;
        }

        /// <summary>
        /// The view calls this to unlock input. If the last move solved the lock, it also fires
        /// back.
        /// </summary>
        public void SetReady()
        {
            if (_solved)
            {
                _onBack.Fire();
            }

            _ready = true;
        }

        /// <summary>
        /// Puts the ball back on the start point, unsolves and clears the history, then drops the
        /// LevelStart subscription so the next Listen adds it again.
        /// </summary>
        public void ResetPuzzle()
        {
            _currentPoint = _view.StartPoint;
            _view.ResetBall();
            _solved = false;
            _currentCode = String.Empty;
            _levelStartListened = false;
            _levelStart.Unlisten(ResetPuzzle);
        }
    }
}
