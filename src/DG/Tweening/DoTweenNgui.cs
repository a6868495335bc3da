/*
 * DOTween extensions that tween an NGUI widget's color. The widget is set as the tween target, so
 * DOTween's target-based calls such as killing by target apply to it.
 */
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening {
    public static class DoTweenNgui {
        public static Tweener DOColor( this UIWidget target, Color endValue, float duration ) {
            return DOTween.To( () => target.color, x => target.color = x, endValue, duration ).SetTarget( target );
        }

        public static Tweener DOAlpha( this UIWidget target, float endValue, float duration ) {
            // The end color keeps the RGB values present when the call is made. If something else
            // changes RGB during the tween, this tween pulls it back to those values.
            var endColor = target.color;
            endColor.a = endValue;

            return DOTween.To( () => target.color, x => target.color = x, endColor, duration ).SetTarget( target );
        }
    }
}
