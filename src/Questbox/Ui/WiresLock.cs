/*
 * A wire-plugging panel with four colored holes and four colored wires. Listen tags each clickable
 * object with its color, so one hole callback and one wire callback serve all four colors, and a
 * background click goes back. EnableWire swaps a color's off wire for its on wire, and ResetWires
 * returns all four to off. Which wire goes into which hole is decided by whoever handles the
 * callbacks.
 */
using System;
using Acme.Gui;
using Acme.Utils;
using DG.Tweening;
using Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Questbox.Ui
{
   public class WiresLock : Prefab
   {
      /// <summary>
      /// EnableWire treats None as a no-op. Any value outside these five names makes it throw.
      /// </summary>
      public enum WireColor
      {
         None,
         Red,
         Blue,
         Green,
         Yellow
      }

      /// <summary>
      /// A click here reports a back action.
      /// </summary>
      [SerializeField] GameObject _background;

      /// <summary>
      /// Each hole reports its own color through onHole.
      /// </summary>
      [Header("Holes")][SerializeField] GameObject _redHole;
      [SerializeField] GameObject _blueHole;
      [SerializeField] GameObject _greenHole;
      [SerializeField] GameObject _yellowHole;

      /// <summary>
      /// These are the unplugged wires; each reports its color through onWire.
      /// </summary>
      [Header("Off Wires")][SerializeField] GameObject _redWire;
      [SerializeField] GameObject _blueWire;
      [SerializeField] GameObject _greenWire;
      [SerializeField] GameObject _yellowWire;

      /// <summary>
      /// These are shown in place of the matching off wire once EnableWire runs for that color.
      /// </summary>
      [Header("On Wires")] [SerializeField] GameObject _redWireOn;
      [SerializeField] GameObject _blueWireOn;
      [SerializeField] GameObject _greenWireOn;
      [SerializeField] GameObject _yellowWireOn;

      public void Listen(Action<WireColor> onHole, Action<WireColor> onWire, Action onBack)
      {
         _redHole.ListenClick(onHole, WireColor.Red);
         _blueHole.ListenClick(onHole, WireColor.Blue);
         _greenHole.ListenClick(onHole, WireColor.Green);
         _yellowHole.ListenClick(onHole, WireColor.Yellow);

         _redWire.ListenClick(onWire, WireColor.Red);
         _blueWire.ListenClick(onWire, WireColor.Blue);
         _greenWire.ListenClick(onWire, WireColor.Green);
         _yellowWire.ListenClick(onWire, WireColor.Yellow);

         _background.ListenClick(onBack);
      }

      /// <summary>
      /// Removes every click listener that Listen adds, including the background's.
      /// </summary>
      public override void Unlisten()
      {
         _redHole.UnlistenClick();
         _blueHole.UnlistenClick();
         _greenHole.UnlistenClick();
         _yellowHole.UnlistenClick();
         
         _redWire.UnlistenClick();
         _blueWire.UnlistenClick();
         _greenWire.UnlistenClick();
         _yellowWire.UnlistenClick();
         
         _background.UnlistenClick();
      }

      /// <summary>
      /// Deactivates the off wire and activates the on wire of the given color; the other colors
      /// are untouched.
      /// </summary>
      public void EnableWire(WireColor color)
      {
         switch (color)
         {
            case WireColor.Red:
               _redWire.Deactivate();
               _redWireOn.Activate();
               break;
            case WireColor.Blue:
               _blueWire.Deactivate();
               _blueWireOn.Activate();
               break;
            case WireColor.Green:
               _greenWire.Deactivate();
               _greenWireOn.Activate();
               break;
            case WireColor.Yellow:
               _yellowWire.Deactivate();
               _yellowWireOn.Activate();
               break;
            case WireColor.None:
               break;
            default:
               // Only reachable with an integer cast to WireColor that names no member.
               throw new ArgumentOutOfRangeException(nameof(color), color, null);
         }
      }
      
      /// <summary>
      /// Sets all four colors back to the off state whether or not each one was enabled.
      /// </summary>
      public void ResetWires()
      {
         _redWire.Activate();
         _redWireOn.Deactivate();
         _blueWire.Activate();
         _blueWireOn.Deactivate();
         _greenWire.Activate();
         _greenWireOn.Deactivate();
         _yellowWire.Activate();
         _yellowWireOn.Deactivate();
      }
   }
}
