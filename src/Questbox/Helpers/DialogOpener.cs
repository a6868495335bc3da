/*
 * A scene component that opens one dialog chosen in the inspector. OpenDialog, typically wired
 * from a UnityEvent, maps the enum value to one prebuilt open signal and fires it. The signals
 * live in Transitions, which Zenject constructs from the WindowManager. Six of them are pop-ups
 * for lock controllers and one is a full window for the menu.
 */
using System;
using UnityEngine;
using Zenject;
using Acme.Gui;
using Questbox.Ux;

namespace Questbox.Helpers
{
    public class DialogOpener : MonoBehaviour
    {
        /// <summary>
        /// Each value corresponds to exactly one signal in Transitions; adding a value needs a
        /// matching field and switch case.
        /// </summary>
        public enum Dialogs
        {
            Codelock,
            CodelockOther,
            Compass,
            Wires,
            Ring,
            DoorLock,
            Menu
        }

        /// <summary>
        /// Injected shared Transitions, so signals are created in its constructor rather than per
        /// opener.
        /// </summary>
        [Inject] private Transitions _transitions;
        
        /// <summary>
        /// Set per instance in the inspector to pick which dialog this opener shows.
        /// </summary>
        [SerializeField] private Dialogs _dialogs;

        private OpenSignal<CodeLockController> _codelock;

        public void OpenDialog()
        {
            switch (_dialogs)
            {
                case Dialogs.Codelock:
                    _transitions.Codelock.Fire();
                    break;
                case Dialogs.CodelockOther:
                    _transitions.CodelockOther.Fire();
                    break;
                // The Compass value fires the CompassLock signal; the enum and field names differ
                // here and for Wires.
                case Dialogs.Compass:
                    _transitions.CompassLock.Fire();
                    break;
                case Dialogs.Wires:
                    _transitions.WiresLock.Fire();
                    break;
                case Dialogs.Ring:
                    _transitions.Ring.Fire();
                    break;
                case Dialogs.DoorLock:
                    _transitions.DoorLock.Fire();
                    break;
                case Dialogs.Menu:
                    _transitions.Menu.Fire();
                    break;
                default:
                    // Reached only by an enum value outside the declared set, such as a cast
                    // integer.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Builds one open signal per dialog type when Zenject constructs it with the
        /// WindowManager.
        /// </summary>
        public class Transitions
        {
            public readonly OpenSignal<CodeLockController> Codelock;
            public readonly OpenSignal<CodeLockControllerOther> CodelockOther;
            public readonly OpenSignal<RingLockController> Ring;
            public readonly OpenSignal<DoorLockController> DoorLock;
            public readonly OpenSignal<WiresLockController> WiresLock;
            public readonly OpenSignal<CompassLockController> CompassLock;
            public readonly OpenSignal<Menu> Menu;

            [Inject]
            public Transitions(WindowManager window)
            {
                // The lock controllers open as pop-ups through PopUp.
                Codelock = window.PopUp<CodeLockController>();
                CodelockOther = window.PopUp<CodeLockControllerOther>();
                Ring = window.PopUp<RingLockController>();
                DoorLock = window.PopUp<DoorLockController>();
                WiresLock = window.PopUp<WiresLockController>();
                CompassLock = window.PopUp<CompassLockController>();
                // The menu is opened through Window rather than PopUp.
                Menu = window.Window<Menu>();
            }
        }
    }
}
