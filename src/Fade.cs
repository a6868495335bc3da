/*
 * Drives a full-screen black sprite for screen transitions. FadeIn clears it from black and then
 * hides it. FadeOut darkens it to black and leaves it active so the screen stays covered. Both
 * rely on Start having cached the renderer first.
 */
using System;
using DG.Tweening;
using Helpers;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class Fade : MonoBehaviour
{
    private SpriteRenderer _renderer;
    
    private void Start()
    {
        _renderer = GetComponent<SpriteRenderer>();
        
        _renderer.color = Color.black;
    }

    public void FadeIn(Action callback)
    {
        // The object may have been hidden by a previous FadeIn, so it is reactivated before
        // tweening.
        GameObjectHelpers.Activate(_renderer.gameObject);
        _renderer.color = Color.black;

        _renderer.DOColor(new Color(0, 0, 0, 0), 1.5f)
            .SetEase(Ease.OutSine)
            .OnComplete(() => { DeactivateFade(callback); });
    }

    public void FadeOut(Action callback)
    {
        GameObjectHelpers.Activate(_renderer.gameObject);
        _renderer.color = new Color(0, 0, 0, 0);

        // Unlike FadeIn, completion does not deactivate the sprite, which keeps the screen black
        // until the next FadeIn.
        _renderer.DOColor(Color.black, 0.5f)
            .SetEase(Ease.InSine)
            .OnComplete(() => { callback.Invoke(); });
    }

    private void DeactivateFade(Action action)
    {
        // The callback runs before the sprite is hidden, so it can set up the scene while the
        // screen is still covered.
        action.Invoke();
        GameObjectHelpers.Deactivate(_renderer.gameObject);
    }
}
