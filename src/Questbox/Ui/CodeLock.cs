/*
 * Keypad view for the code lock. Each number button reports its index in _nums as a string, and
 * the screen label shows whatever text SetQueue receives until Reset clears it.
 */
using Acme.Gui;
using UnityEngine;
using Questbox.Ui.Codelock;
using Acme.Utils;
using System;

namespace Questbox.Ui
{
    public class CodeLock : CodelockBase
    {
        [SerializeField] private GameObject _back;
        [SerializeField] private GameObject _reset;
        [SerializeField] private GameObject[] _nums;
        [SerializeField] private UILabel _screen;
        public override void Listen(Action<string> onNum, Action onReset, Action onBack)
        {
            _reset.ListenClick(onReset);
            _back.ListenClick(onBack);

            // Digits follow array order: the button at index 3 sends "3", so reordering _nums
            // changes the code entered.
            for (int i = 0; i < _nums.Length; i++)
            {
                _nums[i].ListenClick(onNum, i.ToString());
            }
        }

        public override void SetQueue(string password)
        {
            _screen.text = password;
        }

        public override void Reset()
        {
            _screen.text = string.Empty;
        }

        public override void Unlisten()
        {
            _reset.UnlistenClick();
            _back.UnlistenClick();

            for (int i = 0; i < _nums.Length; i++)
            {
                _nums[i].UnlistenClick();
            }
        }
    }
}
