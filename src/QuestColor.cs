/*
 * Tweens a sprite's colour from its starting colour to a target colour when triggered, optionally
 * after a delay at Start. It fires an event at the end and, if looping is enabled, waits _delay
 * seconds before tweening back and firing a second event.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(SpriteRenderer))]
public class QuestColor : MonoBehaviour
{
    [SerializeField] private Color _startColor;
    [SerializeField] private Color _endColor;

    [SerializeField] private AnimationCurve _curve;
    [SerializeField] private AnimationCurve _curveBackwards;
    
    [SerializeField] private float _duration;
    [SerializeField] private float _delay;
    [SerializeField] private bool _playAtStart;

    [SerializeField] private bool _loopBackwards;
    
    [SerializeField] private UnityEvent _event;
    [SerializeField] private UnityEvent _eventBackwards;

    private SpriteRenderer _renderer;
    
    // Use this for initialization
    void Start () {
        Initialize();
        if (!_playAtStart) return;
        Trigger();
    }

    private void Initialize()
    {
        _renderer = GetComponent<SpriteRenderer>();
        // Overwrites any inspector value with the sprite's current colour, so the backward tween
        // returns to how the sprite first looked.
        _startColor = _renderer.color;
    }

    public void Trigger()
    {
        D.Log("TriggerColor");
        // Snapping to the start colour first makes a repeated Trigger replay the whole transition.
        _renderer.color = _startColor;
        _renderer.DOColor(_endColor, _duration)
            .SetEase(_curve)
            .OnComplete(AtColorEnd);
    }

    public void AtColorEnd()
    {
        _event.Invoke();
        
        if (_loopBackwards)
        {
            // The backward tween reuses _duration; only the wait before it comes from _delay.
            DOVirtual.DelayedCall(_delay, PlayBackwards);
        }
    }

    void PlayBackwards()
    {
        _renderer.DOColor(_startColor, _duration)
            .SetEase(_curveBackwards)
            .OnComplete(_eventBackwards.Invoke);
    }
}
