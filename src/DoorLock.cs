/*
 * A pin lock view: clicking a pin asks the caller to move it, and each finished move reports every
 * pin's position joined into one string. MovePin starts a move only when no other move is running
 * and the lock is not marked solved. The pin's ChangePosition then calls SetReady, which rebuilds
 * Queue, passes it to the check callback set in Listen, and allows moves again.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Acme.Gui;
using Widgets;
using Acme.Utils;
using Questbox.Ui;

public class DoorLock : Prefab
{
    [SerializeField] private Pin[] _pins;
    [SerializeField] private GameObject _background;
    private Action<string> _onCheck;
    /// <summary>
    /// Cleared by MovePin and set again by SetReady, so at most one pin moves at a time.
    /// </summary>
    private bool _ready = true;
    private bool _solved = false;
    public string Queue { get; private set; }

    public void Listen(Action<int> onPin, Action onBack, Action<string> onCheck)
    {
        _background.ListenClick(onBack);
        _onCheck = onCheck;
        for (int i = 0; i < _pins.Length; i++)
        {
            _pins[i].gameObject.ListenClick(onPin, i);
        }
    }

    public override void Unlisten()
    {
        _background.UnlistenClick();

        foreach (Pin pin in _pins)
        {
            pin.gameObject.UnlistenClick();
        }
    }

    public void MovePin(int index)
    {
        if (_ready == false || _solved == true)
            return;

        _ready = false;

        _pins[index].ChangePosition(SetReady);
    }

    public void SetQueue()
    {
        // Pins at positions 1, 0 and 2 give "102".
        Queue = string.Empty;
        foreach (Pin pin in _pins)
        {
            Queue += pin.Position.ToString();
        }
    }

    public void MarkSolved(bool state)
    {
        _solved = state;
    }

    public void ResetPins()
    {
        foreach (Pin pin in _pins)
        {
            pin.ResetPosition();
        }
    }

    public void SetReady()
    {
        SetQueue();
        _onCheck.Invoke(Queue);
        _ready = true;        
    }
}
