/*
 * Controls the pause window. Listen hides the ad banners and wires the view to resume the game,
 * open the options or return to the menu.
 */
using Acme.Advertise;
using Acme.Gui;
using Questbox.Ui;
using Zenject;

namespace Questbox.Ux
{
   public class Pause : UxManager
   {
       public class Transitions
       {
           public readonly OpenSignal<Menu> Menu;
           public readonly OpenSignal<Game> Game;
           public readonly OpenSignal<Options> Options;

           [Inject]
           public Transitions(WindowManager window)
           {
               Menu = window.Window<Menu>();
               Game = window.Window<Game>();
               Options = window.Window<Options>();
           }
       }
       readonly Ui.Pause _view;
       readonly Transitions _transitions;
       readonly BannerController _banners;

        public Pause(Ui.Pause view, Transitions transitions, BannerController banners) : base(view)
        {
            _view = view;
            _transitions = transitions;
            _banners = banners;
        }

        public override void Listen()
        {
            // Banners are hidden while paused; the game window shows them again when it listens.
            _banners.Hide();
            // The actions are given in the order resume game, options, menu.
            _view.Listen(_transitions.Game.Fire, _transitions.Options.Fire, _transitions.Menu.Fire);
        }
   }
}
