using DG.Tweening;
using UnityEngine;

namespace Lickster.Effects
{
    /// <summary>
    /// Hit effect shown over a gesture: the good or bad sprite, turned to the gesture's angle,
    /// grows and then hides itself, which frees it for its pool.
    /// </summary>
    [RequireComponent(typeof(UISprite))]
    public sealed class GestureView : MonoBehaviour
    {
        [SerializeField] private string _good = "gesture_good";
        [SerializeField] private string _bad = "gesture_bad";
        [SerializeField] private float _scale = 1.5f;
        [SerializeField] private float _duration = 0.5f;

        public void Good(float angle)
        {
            Show(_good, angle);
        }

        public void Bad(float angle)
        {
            Show(_bad, angle);
        }

        private void Show(string sprite, float angle)
        {
            GetComponent<UISprite>().spriteName = sprite;

            transform.eulerAngles = new Vector3(0f, 0f, angle);
            transform.DOKill();
            transform.localScale = new Vector3(1f, 1f, 1f);
            transform.DOScale(_scale, _duration).OnComplete(() => gameObject.SetActive(false));
        }
    }
}
