/*
 * Plays the example game end to end through its named buttons and screens. Each test starts at the
 * menu, taps by name, lets the host run for a given time, then checks the open screens, the room,
 * button looks, the banner, sounds and saved prefs. The last test makes a new Player on the same
 * prefs file to see what survives a restart.
 */
using Backpack;
using Common;
using Questbox.Example;
using Questbox.Helpers;
using UnityEngine;
using Xunit;

namespace Questbox.Game.Tests
{
    public class GameFlowTests : Playing
    {
        [Fact]
        public void StartsAtTheMenuWithItsMusic()
        {
            Assert.Equal(new[] { "Menu" }, Screens);
            Assert.Equal("Play", Shown("Play"));
            Assert.True(Game.Scene.Controller.CurrentRoom == null);
            Assert.False(Game.BannerUp);
            Assert.Equal(new[] { "music" }, Game.Sounds());
        }

        [Fact]
        public void PlayOpensTheGameWithTheFirstRoomItsBackgroundTheFadeAndTheBanner()
        {
            Tap("Play");
            Assert.Equal(new[] { "Game" }, Screens);
            Assert.Equal("Keypad", Room);
            Assert.Equal("wall_0", Game.Scene.Wall.sprite.name);
            Assert.True(Game.BannerUp);
            var fade = Game.Scene.Fade.GetComponent<SpriteRenderer>();
            // The fade is checked half way through, with alpha strictly inside 0.05 to 0.95, and
            // again at 2 s in total, when its object is off.
            Wait(0.5f);
            Assert.InRange(fade.color.a, 0.05f, 0.95f);
            Wait(1.5f);
            Assert.False(fade.gameObject.activeSelf);
        }

        [Fact]
        public void LevelsOpensOnlyTheLevelsUpToTheSavedMaximum()
        {
            // The saved maximum is a zero-based room index, while level names count from one. With
            // 1 saved, Level2 (index 1) is open and Level3 (index 2) is locked, as in EnterRoom,
            // which saves Rooms.Length - 1 to open them all.
            PlayerPrefs.SetInt(RoomController.MaxLevelKey, 1);
            Tap("Levels");
            Assert.Equal("Level2[002]", Shown("Level2"));
            Assert.Equal("Level3[003 locked]", Shown("Level3"));
            // A locked level does nothing, and the Levels screen stays open.
            Tap("Level3");
            Assert.Equal(new[] { "Levels" }, Screens);
            Tap("Back");
            Assert.Equal(new[] { "Menu" }, Screens);
            Tap("Levels", "Level2");
            Assert.Equal(new[] { "Game" }, Screens);
            Assert.Equal("Safe", Room);
        }

        [Fact]
        public void OptionsShowAndFlipTheSoundAndTheMusic()
        {
            Tap("Options");
            Wait(0.5f);
            Assert.Equal("Sound", Shown("Sound"));
            Tap("Sound");
            Wait(0.5f);
            Assert.Equal("Sound[off]", Shown("Sound"));
            // Turning sound off sets the volume of the scene's AudioPlayer to zero.
            Assert.Equal(0, Game.Scene.Context.Container.Resolve<AudioPlayer>().Volume);
            Assert.Equal("Music", Shown("Music"));
            Tap("Music");
            Wait(0.5f);
            Assert.Equal("Music[off]", Shown("Music"));
            Assert.Equal(0, Game.Scene.Context.Container.Resolve<MusicPlayer>().Volume);
            // Leaving Options and opening it again must still show Music off.
            Tap("Back", "Options");
            Wait(0.5f);
            Assert.Equal("Music[off]", Shown("Music"));
        }

        [Fact]
        public void PauseResumesTheSameRoomOpensOptionsAndLeavesToTheMenu()
        {
            Tap("Play");
            // Kept so Assert.Same can check that Resume returns to the very same room object.
            var room = Game.Scene.Controller.CurrentRoom;
            Tap("Pause");
            Assert.Equal(new[] { "Pause" }, Screens);
            Assert.False(Game.BannerUp);
            Tap("Resume");
            Assert.Equal(new[] { "Game" }, Screens);
            Assert.Same(room, Game.Scene.Controller.CurrentRoom);
            Assert.True(Game.BannerUp);
            Tap("Pause", "Options");
            Assert.Equal(new[] { "Options" }, Screens);
            Tap("Back", "Play", "Pause", "Menu");
            Assert.Equal(new[] { "Menu" }, Screens);
            Assert.False(Game.BannerUp);
        }

        [Fact]
        public void ACellTapSelectsOnlyThatCell()
        {
            Tap("Play");
            var cells = Game.Scene.Context.Container.Resolve<StackContainer>().Container.Cells;
            // Cells are indexed from zero while their names count from one, so cells[0] shows as
            // Cell1.
            cells[0].Thing = new Thing("key");
            cells[1].Thing = new Thing("note");
            Wait(0.1f);
            // Cell3 holds nothing and is not found as visible.
            Assert.False(Visible("Cell3"));
            Tap("Cell2");
            Assert.Equal("Cell2[note selected]", Shown("Cell2"));
            Tap("Cell1");
            Assert.Equal("Cell1[key selected]", Shown("Cell1"));
            Assert.Equal("Cell2[note]", Shown("Cell2"));

            // A wide icon is capped on its larger side, within a frame.
            var icon = Game.Find("Icon").GetComponent<UISprite>();
            icon.width = 400;
            icon.height = 200;
            Host.Frame();
            // A 400 by 200 icon is brought to 120 by 60: the larger side is capped at 120 and the
            // 2:1 ratio is kept.
            Assert.Equal((120, 60), (icon.width, icon.height));
        }

        [Fact]
        public void TheReachedLevelIsStillOpenAfterARestart()
        {
            Tap("Play");
            Wait(2);
            Tap("Keypad");
            // 2580 is the code the lock tests use to open the first keypad into the Safe room.
            Press("2580");
            Wait(1);
            // The new Player reads the same prefs file, so the level reached before stays open:
            // Level2 is open and Level3 is still locked.
            Game = new Player(Prefs);
            Tap("Levels");
            Assert.Equal("Level2[002]", Shown("Level2"));
            Assert.Equal("Level3[003 locked]", Shown("Level3"));
        }
    }
}
