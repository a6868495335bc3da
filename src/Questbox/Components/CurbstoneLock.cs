/*
 * Adapts a code-lock UI to a controller built through Zenject method injection from navigation and
 * quest signals. Start tells the controller to listen. Digits reach the controller only through
 * SendNumber, which forwards them to the callback stored by Listen.
 */
using UnityEngine;

namespace Questbox.Components
{
    public class CurbstoneLock : Questbox.Ui.Codelock.CodelockBase
    {
        private System.Action<string> _onNum;
        private Questbox.Ux.CurbstoneLockController _codeLockController;
        
        [Zenject.Inject]
        public void ConstructController(Acme.Gui.NavigationSignal.OnBack onBack,
            Questbox.Signals.QuestSignal.OpenLock openLock,
            Questbox.Signals.QuestSignal.SetPassword setPass,
            Questbox.Signals.QuestSignal.LockInitialization lockInitialization,
            Questbox.Signals.QuestSignal.LevelStart levelStart
        )
        {
            _codeLockController = new Ux.CurbstoneLockController(
                this,
                onBack,
                openLock,
                setPass,
                lockInitialization,
                levelStart);
        }
        
        void Start()
        {
            _codeLockController.Listen();
        }

        public override void Listen(System.Action<string> onNum, System.Action onReset, System.Action onBack)
        {
            // Only the digit callback is kept; the reset and back callbacks are dropped.
            _onNum = onNum;
        }

        public override void Unlisten()
        {
            
        }

        public override void Reset()
        {
            SetQueue(string.Empty);
        }

        public override void SetQueue(string password)
        {
            
        }
        
        public void SendNumber(string number)
        {
            // Requires Listen to have run first, otherwise _onNum is null.
            _onNum.Invoke(number);
        }
    }
}
