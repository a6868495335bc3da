/*
 * Controls the main gameplay window. Listen shows banners, gives the view the cell container, and
 * wires pause, cell selection and a tick callback. If no room is loaded yet, it asks the room
 * controller for the next level. Each tick then drives the input controller and the game room
 * while the level is not complete. Unlisten hides the banners again.
 */
using Acme.Advertise;
using Acme.Gui;
using Backpack;
using Cola;
using Questbox.Gameplay;
using Questbox.Helpers;
using Questbox.Signals;
using Questbox.Ui;
using Zenject;

namespace Questbox.Ux
{
   public class Game : UxManager
   {
      /// <summary>
      /// Holds the open signal for the Pause window, resolved from the WindowManager at injection.
      /// </summary>
      public class Transitions
      {
         public readonly OpenSignal<Pause> Pause;

         [Inject]
         public Transitions(WindowManager window)
         {
            Pause = window.Window<Pause>();
         }
      }

      readonly Ui.Game _view;
      readonly GameRoom _game;
      readonly Transitions _transitions;
      readonly CellContainer _container;
      readonly InputController _input;
      readonly QuestSignal.LevelStart _levelStart;
      readonly RoomController _roomController;
      readonly BannerController _banners;

      int _previous = -1;
      bool _isComplete;

      [Inject]
      public Game(Ui.Game view, GameRoom gameRoom, Transitions transitions, CellContainer container,
         InputController input, QuestSignal.LevelStart levelStart, RoomController roomController,
         BannerController banners)
         : base(view)
      {
         _view = view;
         _game = gameRoom;
         _transitions = transitions;
         _container = container;
         _input = input;
         _levelStart = levelStart;
         _roomController = roomController;
         _banners = banners;
      }

      /// <summary>
      /// The view gets three callbacks: pause, cell and tick.
      /// </summary>
      public override void Listen()
      {
         _banners.Show();
         _view.Set(_container.Container);
         _view.Listen(_transitions.Pause.Fire, OnCell, Tick);
         // A room already loaded, for example one picked on the level screen, is kept. Only an
         // empty slot triggers GetNextLevel.
         if (_roomController.CurrentRoom == null)
         {
            _roomController.GetNextLevel();
         }
      }

      public override void Unlisten()
      {
         _banners.Hide();
         base.Unlisten();
      }

      /// <summary>
      /// The current selection is cleared before the new cell is selected.
      /// </summary>
      void OnCell(int cell)
      {
         _container.Deselect();
         _container.Select(cell);
      }

      /// <summary>
      /// Input is ticked before the room on each tick.
      /// </summary>
      void Tick()
      {
         if (_isComplete == false)
         {
            _input.Tick();
            _game.Tick();
         }
      }
   }
}
