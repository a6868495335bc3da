/*
 * Controls the main menu window. Listen hides the ad banners and gives the view three callbacks
 * that open the game, the level select and the settings windows.
 */
using Acme.Advertise;
using Acme.Gui;
using Common;
using Zenject;

namespace Questbox.Ux
{
   public sealed class Menu : UxManager
   {
      /// <summary>
      /// Open signals resolved from the WindowManager; Settings opens the Options window.
      /// </summary>
      public class Transitions
      {
         public readonly OpenSignal<Game> Game;
         public readonly OpenSignal<Options> Settings;
         public readonly OpenSignal<Levels> Levels;

         [Inject]
         public Transitions(WindowManager window)
         {
            Game = window.Window<Game>();
            Settings = window.Window<Options>();
            Levels = window.Window<Levels>();
         }
      }
      readonly Transitions _transitions;
      readonly Ui.Menu _view;
      readonly BannerController _banners;

      [Inject]
      public Menu(Transitions transitions, Ui.Menu view, BannerController banners, MusicPlayer player) : base(view)
      {
         _transitions = transitions;
         _view = view;
         _banners = banners;
      }

      public override void Listen()
      {
         // Banners are hidden here; the game window shows them again in its Listen.
         _banners.Hide();
         // The callbacks are given in the order game, levels, settings.
         _view.Listen(_transitions.Game.Fire, _transitions.Levels.Fire, _transitions.Settings.Fire);
      }
   }
}
