/*
 * Abstract keypad contract, so the Windows CodelockView field can hold any keypad lock variant
 * that implements these three members.
 */
using System;
using Acme.Gui;
using UnityEngine;

namespace Questbox.Ui.Codelock
{
    public abstract class CodelockBase : Prefab
    {
        public abstract void Listen(Action<string> onNum, Action onReset, Action onBack);
        public abstract void Reset();
        public abstract void SetQueue(string password);
    }
}
