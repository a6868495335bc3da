/*
 * Inventory slot view tied to one Backpack.Cell and its index through Set. Update polls that cell
 * every frame: an empty cell hides the button, icon and mark; otherwise the thing's icon is shown
 * and sized, and the mark follows the cell's selection. A click reports the slot index to the
 * callback given in Listen, so both Listen and Set must run before clicks.
 */
using UnityEngine;
using Widgets;
using System;
using Backpack;


namespace Questbox.Ui
{
    public class Cell : MonoBehaviour
    {
        [SerializeField] private UISprite _mark;
        [SerializeField] private UISprite _icon;
        [SerializeField] private PushButton _button;

        /// <summary>
        /// Set only by Listen; Click invokes it with _id.
        /// </summary>
        [SerializeField] private Action<int> _onClick;

        private Backpack.Cell _cell;
        private int _id;

        public void Listen(Action<int> onClick)
        {
            _onClick = onClick;
            _button.Listen(Click);
        }

        private void Click()
        {
            _onClick.Invoke(_id);
        }

        public void Unlisten()
        {
            _button.Unlisten();
        }

        public void Set(int index, Backpack.Cell cell)
        {
            // Until Set runs, _cell is null and Update leaves the slot as it is.
            _id = index;
            _cell = cell;
        }

        public void SetComponentsActive(bool state)
        {
            _button.gameObject.SetActive(state);
            _icon.gameObject.SetActive(state);
            _mark.gameObject.SetActive(state);
        }

        /// <summary>
        /// Caps the icon so its larger side is at most 120, and derives the other side via the
        /// aspect ratio. Example: a 200x100 sprite with aspect 2 becomes 120x60. The rect is
        /// centred on the cell in every branch.
        /// </summary>
        private void ResizeIcon()
        {
            float aspectRatio = _icon.aspectRatio;

            if (_icon.height > 120 && _icon.height >= _icon.width)
            {
                _icon.width = (int)(120 * aspectRatio);
                _icon.height = 120;
                _icon.SetRect(-_icon.width / 2, -_icon.height / 2, _icon.width, _icon.height);
            }
            else if (_icon.width > 120)
            {
                _icon.width = 120;
                _icon.height = (int)(120 / aspectRatio);
                _icon.SetRect(-_icon.width / 2, -_icon.height / 2, _icon.width, _icon.height);
            }
            else
            {
                _icon.SetRect(-_icon.width / 2, -_icon.height / 2, _icon.width, _icon.height);
            }
        }

        private void Update()
        {
            if (_cell != null)
            {
                if (_cell.IsEmpty() == true)
                {
                    SetComponentsActive(false);
                } else
                {
                    SetComponentsActive(true);
                    _icon.spriteName = _cell.Thing.Icon;
                    _icon.color = new Color(1, 1, 1, 1);
                    // Resets the sprite to its pixel size every frame, so ResizeIcon always starts
                    // from the native dimensions.
                    _icon.MakePixelPerfect();
                    ResizeIcon();

                    // SetComponentsActive(true) has just activated the mark, so in an active
                    // hierarchy this reads true, and the mark is switched off again unless the
                    // cell is selected.
                    bool selectedStatus = _mark.gameObject.activeInHierarchy;
                    if (_cell.Selected == true && selectedStatus == false)
                    {
                        _mark.gameObject.SetActive(true);
                    }
                    else if (_cell.Selected == false && selectedStatus == true)
                    {
                        _mark.gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
