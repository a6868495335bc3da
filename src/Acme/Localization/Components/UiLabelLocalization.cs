/*
 * Bridges TextLocalization to an NGUI UILabel. On enable it registers Refresh with the sibling
 * TextLocalization, and Refresh writes each localized string it receives into the label's text.
 */
using Acme.Localization;
using UnityEngine;

namespace Acme.Localization.Components {
    [RequireComponent( typeof( UILabel ) )]
    [RequireComponent( typeof( TextLocalization ) )]
    public sealed class UiLabelLocalization : MonoBehaviour {
        private UILabel _label;

        private void OnEnable() {
            _label = GetComponent<UILabel>();
            GetComponent<TextLocalization>().Listen( Refresh );
        }

        private void Refresh( string value ) {
            _label.text = value;
        }
    }
}
