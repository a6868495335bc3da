using Acme.Gui;
using Questbox.Components;
using Questbox.Signals;
using Questbox.Ui;
using Zenject;
using static Questbox.Ui.WiresLock;

namespace Questbox.Ux
{
    public class WiresLockController : UxManager, IPuzzle
    {
        private readonly WiresLock _view;
        private readonly NavigationSignal.OnBack _onBack;
        private readonly QuestSignal.OpenLock _onOpen;
        private readonly QuestSignal.LevelStart _levelStart;

        private int _wires;
        private WireColor _selected;
        private bool _levelStartListened;

        public WiresLockController(WiresLock view, NavigationSignal.OnBack onBack, QuestSignal.OpenLock onOpen, QuestSignal.LevelStart levelStart): base(view)
        {
            _view = view;
            _onBack = onBack;
            _onOpen = onOpen;
            _levelStart = levelStart;
        }

        public override void Listen()
        {
            // Same guard as the ring lock, which keeps ResetPuzzle from being added twice.
            if (!_levelStartListened)
            {
                _levelStartListened = true;
                _levelStart.Listen(ResetPuzzle);
            }

            _view.Listen(EnableWire, SelectWire, _onBack.Fire);
        }

        /// <summary>
        /// Remembers the colour picked last; a wire is enabled only when the same colour is chosen
        /// next.
        /// </summary>
        public void SelectWire(WireColor color)
        {
            _selected = color;
        }

        /// <summary>
        /// A mismatched colour is ignored. Each match counts one wire and spends the selection, so
        /// a connected hole tapped again counts nothing; the lock opens on exactly the fourth.
        /// </summary>
        public void EnableWire(WireColor color)
        {
            if (color == _selected)
            {
                _view.EnableWire(_selected);
                _selected = WireColor.None;
                _wires++;

                if (_wires == 4)
                {
                    _onOpen.Fire("WiresLock");
                }
            }
        }

        /// <summary>
        /// The count is reset with the wires, so a lock met again opens on four new wires.
        /// </summary>
        public void ResetPuzzle()
        {
            _wires = 0;
            _view.ResetWires();
            _levelStartListened = false;
            _levelStart.Unlisten(ResetPuzzle);
        }
    }
}
