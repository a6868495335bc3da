/*
 * On each enable, writes the sprite's current width into the label as text.
 */
using UnityEngine;

namespace Acme.NguiHelpers {
    public class RectView : MonoBehaviour {
        [SerializeField]
        private UISprite rect;

        [SerializeField]
        private UILabel label;

        private void OnEnable() {
            label.text = rect.width.ToString();
        }
    }
}
