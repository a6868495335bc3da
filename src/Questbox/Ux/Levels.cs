/*
 * Controls the level-select window. Picking a level loads it into the room controller and opens
 * the game window, and a back action returns to the menu.
 */
using Acme.Gui;
using Questbox.Helpers;
using Questbox.Ui;
using Zenject;

namespace Questbox.Ux
{
   public class Levels : UxManager
   {
      /// <summary>
      /// Open signals for the menu and game windows, resolved from the WindowManager.
      /// </summary>
      public class Transitions
      {
         public readonly OpenSignal<Menu> Menu;
         public readonly OpenSignal<Game> Game;

         [Inject]
         public Transitions(WindowManager window)
         {
            Menu = window.Window<Menu>();
            Game = window.Window<Game>();
         }
      }

      readonly Ui.Levels _view;
      readonly Transitions _transitions;
      readonly RoomController _roomController;

      public Levels(Ui.Levels view, Transitions transitions, RoomController roomController) : base(view)
      {
         _view = view;
         _transitions = transitions;
         _roomController = roomController;
      }

      public override void Listen()
      {
         // The view's selection reports a level index to OnSelect, and its back action opens the
         // menu.
         _view.Listen(OnSelect,_transitions.Menu.Fire);
      }

      /// <summary>
      /// The index is handed to LoadLevel as given, without a range check here.
      /// </summary>
      void OnSelect(int index)
      {
         D.Log("OnSelect", index);
         // The level loads before the game window opens, so Game.Listen finds it and loads no
         // other.
         _roomController.LoadLevel(index);
         _transitions.Game.Fire();
      }
   }
}
