/*
 * Groups the quest's Zenject signal types in one class. LevelStart and LevelEnd carry no payload,
 * while OpenLock, SetPassword and LockInitialization each carry one string.
 */
using Zenject;

namespace Questbox.Signals
{
    public class QuestSignal
    {
        public class LevelStart : Signal<QuestSignal.LevelStart>, IQuestSignal
        {
        }

        public class LevelEnd : Zenject.Signal<QuestSignal.LevelEnd>, IQuestSignal
        {
        }

        public class OpenLock: Zenject.Signal<string, QuestSignal.OpenLock>, IQuestSignal
        {
        }

        public class SetPassword: Zenject.Signal<string, QuestSignal.SetPassword>, IQuestSignal
        {
        }

        public class LockInitialization: Zenject.Signal<string, QuestSignal.LockInitialization>, IQuestSignal
        {
        }
    }
}
