/*
 * Controls a ring lock puzzle. Listen wires the view's rotate, match and back callbacks, and
 * registers ResetPuzzle on the level-start signal unless it is already registered. A match marks
 * the view solved and fires the open-lock signal with the name "RingLock". ResetPuzzle restores
 * the view and then unregisters itself, so the following Listen registers it anew.
 */
using Acme.Gui;
using Questbox.Components;
using Questbox.Signals;
using Questbox.Ui;
using Zenject;

namespace Questbox.Ux
{
    public class RingLockController : UxManager, IPuzzle
    {
        private readonly RingLock _view;
        private readonly NavigationSignal.OnBack _onBack;
        private readonly QuestSignal.OpenLock _openLock;
        private readonly QuestSignal.LevelStart _levelStart;

        private bool _solved;
        private bool _levelStartListened;

        [Inject]
        public RingLockController(RingLock view, NavigationSignal.OnBack onBack, QuestSignal.OpenLock openLock, QuestSignal.LevelStart levelStart): base(view)
        {
            _view = view;
            _onBack = onBack;
            _openLock = openLock;
            _levelStart = levelStart;
        }

        public override void Listen()
        {
            // ResetPuzzle is registered only when this lock has not registered it yet, so reopening
            // does not stack duplicates, whatever other puzzles listen to the same signal.
            if (!_levelStartListened)
            {
                _levelStartListened = true;
                _levelStart.Listen(ResetPuzzle);
            }

            _view.Listen(RotateRing, OnMatch, _onBack.Fire);
        }

        /// <summary>
        /// Ring transforms pass straight to the view, which performs the rotation.
        /// </summary>
        public void RotateRing(UnityEngine.Transform ring)
        {
            _view.RotateRing(ring);
        }

        /// <summary>
        /// Called by the view on a match; the fixed name passed to the signal tells listeners which
        /// lock opened.
        /// </summary>
        public void OnMatch()
        {
            _solved = true;
            _view.MarkSolved(true);
            _openLock.Fire("RingLock");
        }

        public void ResetPuzzle()
        {
            _view.MarkSolved(false);
            _view.ResetRings();            
            // The flag is cleared together with the unlisten, so a level start resets the lock
            // once and the next Listen re-arms it.
            _levelStartListened = false;
            _levelStart.Unlisten(ResetPuzzle);
        }
    }
}
