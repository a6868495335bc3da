/*
 * Ties one lock, identified by a tag, to scene behaviour through quest signals. When
 * initialisation is signalled for its tag, it supplies its password. When the lock is reported
 * open, it invokes its event. Each handler unsubscribes after its first matching tag.
 */
using UnityEngine;
using UnityEngine.Events;
using Zenject;
using Questbox.Signals;

namespace Questbox.Components
{
    public class LockTrigger : MonoBehaviour
    {
        [SerializeField] private string _password;
        [SerializeField] private string _triggerTag;
        [SerializeField] private UnityEvent _event;

        [Inject] private QuestSignal.OpenLock _openLock;
        [Inject] private QuestSignal.SetPassword _setPass;
        [Inject] private QuestSignal.LockInitialization _init;
        
        private void Start()
        {
            D.Log("StartTrigger");
            _openLock.Listen(InvokeEvent);
            _init.Listen(InitializeCodelock);
        }

        public void InvokeEvent(string lockTag)
        {
            D.Log(lockTag, "Unlocked");
            // Every trigger hears every lock; mismatched tags are ignored and the trigger keeps
            // listening.
            if (lockTag != _triggerTag)
                return;
            _event.Invoke();
            _openLock.Unlisten(InvokeEvent);
        }

        public void InitializeCodelock(string lockTag)
        {
            if (lockTag != _triggerTag)
                return;
            D.Log("InitPass", _password);
            // Unsubscribing right after firing means each trigger supplies its password only once.
            _setPass.Fire(_password);
            _init.Unlisten(InitializeCodelock);
        }
    }
}
