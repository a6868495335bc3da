using System;
using System.IO;
using System.Linq;
using Questbox.Example;
using Questbox.Helpers;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Questbox.Game.Tests
{
    /// <summary>
    /// Each test starts the example's scene afresh with its own prefs file and plays it by name.
    /// </summary>
    public abstract class Playing : IDisposable
    {
        protected readonly string Prefs = Path.GetTempFileName();
        protected Player Game;

        protected Playing()
        {
            Game = new Player(Prefs);
        }

        public void Dispose()
        {
            Host.Reset();
            File.Delete(Prefs);
        }

        protected string[] Screens
        {
            get { return Game.Screens().Select(Player.Name).ToArray(); }
        }

        protected string Room
        {
            get { return Player.Name(Game.Scene.Controller.CurrentRoom.gameObject); }
        }

        protected void Tap(params string[] names)
        {
            foreach (var name in names)
            {
                Assert.True(Game.Tap(name), "nothing visible is named " + name);
            }
        }

        protected void Wait(float seconds)
        {
            Host.Run(seconds);
        }

        protected bool Visible(string name)
        {
            return Game.Find(name) != null;
        }

        /// <summary>
        /// A visible button as a look shows it, e.g. "Level3[003 locked]".
        /// </summary>
        protected string Shown(string name)
        {
            return Game.Screens().SelectMany(s => Game.Show(s).Buttons).Single(b => b == name || b.StartsWith(name + "["));
        }

        protected string[] Labels
        {
            get { return Game.Screens().SelectMany(s => Game.Show(s).Labels).ToArray(); }
        }

        /// <summary>
        /// Opens a room through the level select, every level unlocked, and lets its fade end.
        /// </summary>
        protected void EnterRoom(string room)
        {
            PlayerPrefs.SetInt(RoomController.MaxLevelKey, QuestboxScene.Rooms.Length - 1);
            var level = Array.FindIndex(QuestboxScene.Rooms, r => r.Name == room) + 1;
            Tap("Levels", "Level" + level);
            Wait(2);
            Assert.Equal(room, Room);
        }

        protected void Press(string keys)
        {
            Tap(keys.Select(k => "Key" + k).ToArray());
        }
    }
}
