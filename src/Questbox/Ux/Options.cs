/*
 * Controls the settings window. It connects the view's toggles to the music and sound players and
 * offers a way back to the menu. Each time the window is shown, it sets the view's toggles from
 * the current volumes.
 */
using Acme.Gui;
using Common;
using Zenject;

namespace Questbox.Ux
{
   public sealed class Options : UxManager
   {
      public class Transitions
      {
         public readonly OpenSignal<Menu> Menu;

         [Inject]
         public Transitions(WindowManager window)
         {
            Menu = window.Window<Menu>();
         }
      }

      readonly Ui.Options _view;
      readonly Transitions _transitions;
      readonly AudioPlayer _audio;
      readonly MusicPlayer _music;

      public Options(Ui.Options view, Transitions transitions, AudioPlayer audio, MusicPlayer music) : base(view)
      {
         _view = view;
         _transitions = transitions;
         _audio = audio;
         _music = music;
      }

      public override void Listen()
      {
         // The first toggle controls music and the second controls sound, which is the reverse of
         // the order used in Set below.
         _view.Listen(_music.Toggle, _audio.Toggle, _transitions.Menu.Fire);
      }

      public override void Show()
      {
         base.Show();
         // This runs after base.Show, and any volume above zero counts as on. Example: sound
         // volume 0 and music volume 0.5 give Set(false, true).
         _view.Set(_audio.Volume > 0, _music.Volume > 0);
      }
   }
}
