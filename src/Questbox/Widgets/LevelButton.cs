/*
 * Level-select button that shows a padded number; clicks run the callback only while enabled.
 */
using UnityEngine;
using Widgets;

namespace Questbox.Widgets
{
    public class LevelButton : Button
    {
        [SerializeField] private UILabel _label;
        [SerializeField] private GameObject _disabled;

        private bool _isEnabled;

        public void Set(int index, bool isEnabled)
        {
            _isEnabled = isEnabled;
            // One zero always leads, and a second is added below 10: index 7 shows "007", 42 shows
            // "042" and 100 shows "0100".
            _label.text = "0" + (index < 10 ? "0" + index : index.ToString());
            _disabled.SetActive(!isEnabled);
        }

        protected override void Click()
        {
            if (_isEnabled)
            {
                OnComplete();
            }
        }
    }
}
