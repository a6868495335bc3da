using DG.Tweening;
using UnityEngine;

namespace Lickster.Effects
{
    /// <summary>
    /// "+N" label that rises from its parent's origin and then hides itself, which frees it for its
    /// pool.
    /// </summary>
    [RequireComponent(typeof(UILabel))]
    public sealed class ScorePlusEffect : MonoBehaviour
    {
        [SerializeField] private float _rise = 60f;
        [SerializeField] private float _duration = 0.75f;

        public void Show(int value)
        {
            GetComponent<UILabel>().text = "+" + value;

            transform.DOKill();
            transform.localPosition = new Vector3();
            transform.DOLocalMove(new Vector3(0f, _rise, 0f), _duration).OnComplete(() => gameObject.SetActive(false));
        }
    }
}
