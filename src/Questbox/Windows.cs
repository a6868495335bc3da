/*
 * Serializable prefab set edited in the QuestboxSettings asset; QuestboxInstaller passes each
 * field to BindWindow. CodelockView is typed as CodelockBase, so any keypad variant can be
 * assigned.
 */
using System;
using UnityEngine;
using Questbox.Ui;
using Acme.Gui;
using Zenject;
using Questbox.Ui.Codelock;

namespace Questbox
{
    [Serializable]
    public class Windows
    {
        public Menu Menu;
        public Levels Levels;
        public Options Options;
        public Game Game;
        public LevelEnd LevelEnd;
        public Pause Pause;

        public CodelockBase CodelockView;
        public RingLock RingLock;
        public DoorLock DoorLock;
        public WiresLock WiresLock;
        public CompassLock CompassLock;
    }
}
