/*
 * Works through each room's lock in turn, from the keypads through the curbstone, door pins,
 * compass and wires to the rings. Most tests enter their room through EnterRoom, which unlocks
 * every level. They then tap, press digits and let the host run; a solved lock is expected to
 * change the room after about 0.6 s. Some tests leave a lock half done or meet it again and check
 * that it still opens.
 */
using Questbox.Helpers;
using Xunit;

namespace Questbox.Game.Tests
{
    public class LockTests : Playing
    {
        [Fact]
        public void TheKeypadShowsDigitsClearsAndOpensIntoTheNextRoom()
        {
            Tap("Play");
            // Waits out the entry fade, which the flow tests show ends within 2 s, before tapping
            // into the room.
            Wait(2);
            Tap("Keypad");
            Assert.Equal(new[] { "Game", "CodeLock" }, Screens);
            // Press taps Key2 then Key5, and the label shows the digits entered so far.
            Press("25");
            Assert.Equal(new[] { "25" }, Labels);
            Tap("Reset");
            Assert.Empty(Labels);
            Game.Sounds();
            Press("2580");
            // The full code shows Unlocked and plays swap; 0.6 s later the room is Safe and the
            // fade is running again.
            Assert.Equal(new[] { "Unlocked" }, Labels);
            Assert.Contains("swap", Game.Sounds());
            Wait(0.6f);
            Assert.Equal("Safe", Room);
            Assert.True(Game.Scene.Fade.gameObject.activeSelf);
            Tap("Back");
            Assert.Equal(new[] { "Game" }, Screens);
        }

        [Fact]
        public void AWrongCodeShowsErrorAndStartsOver()
        {
            Tap("Play");
            Tap("Keypad");
            // 2581 differs only in its last digit. Error is shown, and the next key starts a fresh
            // entry in the same room.
            Press("2581");
            Assert.Equal(new[] { "Error" }, Labels);
            Press("2");
            Assert.Equal(new[] { "2" }, Labels);
            Assert.Equal("Keypad", Room);
        }

        [Fact]
        public void TheOtherKeypadOpensOnItsCode()
        {
            EnterRoom("Safe");
            Tap("Safe");
            Press("7391");
            Assert.Equal(new[] { "Unlocked" }, Labels);
            Wait(0.6f);
            Assert.Equal("Curbstone", Room);
        }

        [Fact]
        public void TheCurbstoneComparesItsLastDigits()
        {
            EnterRoom("Curbstone");
            // After three stones the room is unchanged; the fourth completes the entry and moves
            // to Door.
            Tap("Stone9", "Stone3", "Stone1");
            Wait(0.6f);
            Assert.Equal("Curbstone", Room);
            Tap("Stone4");
            Wait(0.6f);
            Assert.Equal("Door", Room);
        }

        [Fact]
        public void TheDoorOpensOnItsPinPositionsAndCloses()
        {
            EnterRoom("Door");
            Tap("Door", "Pin1");
            Wait(0.6f);
            Assert.Equal("Pin1[at 1]", Shown("Pin1"));
            // One tap on Pin2 leaves the lock open. A second tap solves it: the DoorLock screen
            // closes after 0.6 s and the room changes after another 0.6 s.
            Tap("Pin2");
            Wait(0.6f);
            Assert.Equal(new[] { "Game", "DoorLock" }, Screens);
            Tap("Pin2");
            Wait(0.6f);
            Assert.Equal(new[] { "Game" }, Screens);
            Wait(0.6f);
            Assert.Equal("Compass", Room);
        }

        // The door lock left unsolved first still leaves the compass its own password.
        [Fact]
        public void TheCompassOpensOnItsPathAndClosesOnceTheBallArrives()
        {
            EnterRoom("Door");
            Tap("Door", "Back", "Pause", "Menu");
            EnterRoom("Compass");
            Tap("Compass");
            Assert.Equal("Center[ball]", Shown("Center"));
            Tap("N");
            Wait(0.6f);
            Tap("E");
            Wait(0.6f);
            Assert.Equal("E[ball]", Shown("E"));
            // The move to S completes the path. The CompassLock screen stays until the ball
            // arrives, then closes, and the room changes 0.6 s later.
            Tap("S");
            Assert.Equal(new[] { "Game", "CompassLock" }, Screens);
            Wait(0.6f);
            Assert.Equal(new[] { "Game" }, Screens);
            Wait(0.6f);
            Assert.Equal("Wires", Room);
        }

        [Fact]
        public void TheCompassBallGoesOnlyToANeighbour()
        {
            EnterRoom("Compass");
            Tap("Compass", "N");
            Wait(0.6f);
            // S is not a neighbour of N, so the ball stays where it is.
            Tap("S");
            Wait(0.6f);
            Assert.Equal("N[ball]", Shown("N"));
        }

        [Fact]
        public void BackDuringABallMoveLeavesTheCompassTakingMoves()
        {
            EnterRoom("Compass");
            // Back is tapped while the ball is still moving to N; after reopening, the move to E
            // must still be taken.
            Tap("Compass", "N", "Back");
            Wait(0.6f);
            Tap("Compass", "E");
            Wait(0.6f);
            Assert.Equal("E[ball]", Shown("E"));
        }

        [Fact]
        public void FourWiresOpenTheLockAlsoWhenItIsMetAgain()
        {
            EnterRoom("Wires");
            ConnectWires();
            Wait(0.6f);
            Assert.Equal("Rings", Room);
            Tap("Back", "Pause", "Menu");
            EnterRoom("Wires");
            ConnectWires();
            Wait(0.6f);
            Assert.Equal("Rings", Room);
        }

        void ConnectWires()
        {
            Tap("Wires");
            foreach (var colour in new[] { "Red", "Blue", "Green", "Yellow" })
            {
                Tap(colour + "Wire", colour + "Hole");
            }
            Assert.Equal(new[] { "red connected", "blue connected", "green connected", "yellow connected" }, Labels);
        }

        [Fact]
        public void AWireIntoAnotherColoursHoleStaysOffAndAConnectedHoleCountsNothingMore()
        {
            EnterRoom("Wires");
            Tap("Wires", "RedWire", "BlueHole");
            Assert.Empty(Labels);
            Assert.True(Visible("RedWire"));
            // Extra taps on a connected hole add nothing: the room stays until the other three
            // colours are done.
            Tap("RedWire", "RedHole", "RedHole", "RedHole", "RedHole");
            Wait(0.6f);
            Assert.Equal("Wires", Room);
            Tap("BlueWire", "BlueHole", "GreenWire", "GreenHole", "YellowWire", "YellowHole");
            Wait(0.6f);
            Assert.Equal("Rings", Room);
        }

        // A second lock in the room, opened first, leaves the rings their reset on the next start.
        [Fact]
        public void TheRingsOpenAtZeroAndTheLastRoomReturnsToTheMenu()
        {
            EnterRoom("Rings");
            Game.Scene.Context.Container.Resolve<DialogOpener.Transitions>().DoorLock.Fire();
            Tap("Back", "Rings");
            Assert.Equal("Middle[@180]", Shown("Middle"));
            // Outer turns once, Middle twice and Inner three times. Each 1.1 s wait lets a turn
            // finish, since a tap during a turn is ignored.
            foreach (var (ring, turns) in new[] { ("Outer", 1), ("Middle", 2), ("Inner", 3) })
            {
                for (int i = 0; i < turns; i++)
                {
                    Tap(ring);
                    Wait(1.1f);
                }
            }
            Assert.Equal(new[] { "Menu" }, Screens);
            Assert.True(Game.Scene.Controller.CurrentRoom == null);
            Assert.False(Game.BannerUp);
            Tap("Play");
            Wait(2);
            Tap("Rings");
            // When the rings are met again, Middle is back at 180.
            Assert.Equal("Middle[@180]", Shown("Middle"));
        }

        [Fact]
        public void ATapDuringARingTurnIsIgnored()
        {
            EnterRoom("Rings");
            // Middle is tapped while Outer is still turning, and it keeps its 180.
            Tap("Rings", "Outer", "Middle");
            Wait(1.1f);
            Assert.Equal("Outer", Shown("Outer"));
            Assert.Equal("Middle[@180]", Shown("Middle"));
        }
    }
}
