using DG.Tweening;
using Helpers;
using UnityEngine;

namespace Questbox.Gameplay
{
    public partial class HandheldLamp
    {
        /// <summary>
        /// Shows the screamer from clear to full over one second along its curve and plays the scare
        /// sound with it.
        /// </summary>
        private void AnimateScreamer()
        {
            GameObjectHelpers.Activate(_screamer.gameObject);
            _screamer.color = new Color(1f,1f,1f,0f);
            _screamer.DOColor(Color.white, 1f)
                .SetEase(_screamerAnimation);

            _source.PlayOneShot(_audioClip);
        }
    }
}
