/*
 * Controls the level-end window. Its view gets a continue handler and a handler that opens the
 * menu window.
 */
using Acme.Gui;
using Questbox.Ui;
using Zenject;

namespace Questbox.Ux
{
   public class LevelEnd : UxManager
   {
      /// <summary>
      /// Menu's open signal is resolved from the WindowManager at injection.
      /// </summary>
      public class Transitions
      {
         public readonly OpenSignal<Menu> Menu;

         [Inject]
         public Transitions(WindowManager window)
         {
            Menu = window.Window<Menu>();
         }
      }
      readonly Ui.LevelEnd _view;
      readonly Transitions _transitions;

      public LevelEnd(Ui.LevelEnd view, Transitions transitions) : base(view)
      {
         _view = view;
         _transitions = transitions;
      }

      public override void Listen()
      {
         _view.Listen(OnContinue, _transitions.Menu.Fire);
      }

      void OnContinue()
      {
      }
   }
}
