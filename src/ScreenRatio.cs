/*
 * Sizes the attached UI image from the screen width, keeps its sprite's aspect ratio, and resizes
 * only when the computed scale changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenRatio : MonoBehaviour
{
    private RectTransform _anchor;
    private Image _image;
    private Vector2 _size;

    private float _scale = -1;

    void Start()
    {
        _anchor = GetComponent<RectTransform>();
        _image = GetComponent<Image>();

        _size = new Vector2(
            Mathf.Abs(_image.sprite.rect.width),
            Mathf.Abs(_image.sprite.rect.height)
        );
    }

    void Update()
    {
        // A 1000-pixel-wide sprite on a 1760-pixel screen gives 1760 / 1000 / 1.76 * 0.95 = 0.95;
        // _scale starting at -1 forces the first resize.
        var ratio = Screen.width / _size.x / 1.76f * 0.95f;

        if (ratio != _scale)
        {
            _anchor.sizeDelta = _size * ratio;
            _scale = ratio;
        }
    }
}
