using UnityEngine;

namespace Acme.NguiHelpers {
    /// <summary>
    /// Inspired by http://answers.unity3d.com/questions/419132/ngui-widget-with-anchors-use-full-screen-1080p.html
    /// Usage:
    ///   Place the script on a parent object
    ///   Right click the script
    ///   ContextMenu -> Record Anchors
    ///   Anchors will be recorded and saved to the scene
    ///   Each time the scene is loaded the Anchors will be re-enabled on Start
    /// </summary>
    public class SetupAnchors : MonoBehaviour {
        /// <summary>
        /// Recorded copies, saved with the scene but hidden in the inspector.
        /// </summary>
        [SerializeField, HideInInspector]
        private UIRect.AnchorPoint top;

        [SerializeField, HideInInspector]
        private UIRect.AnchorPoint bottom;

        [SerializeField, HideInInspector]
        private UIRect.AnchorPoint left;

        [SerializeField, HideInInspector]
        private UIRect.AnchorPoint right;

        /// <summary>
        /// Reapplies the recorded anchors every time the object starts.
        /// </summary>
        private void Start() {
            Load();
        }

        [ContextMenu( "Record Anchors" )]
        public void Save() {
            // Needs a UIRect on this same object.
            var rect = GetComponent<UIRect>();

            // Copies are taken so later edits to the live anchors don't change the record; the
            // anchor target is not recorded.
            top = Duplicate( rect.topAnchor );
            bottom = Duplicate( rect.bottomAnchor );
            left = Duplicate( rect.leftAnchor );
            right = Duplicate( rect.rightAnchor );

            Debug.Log( "Anchors have been recorded." );
        }

        [ContextMenu( "Load Anchors" )]
        public void Load() {
            var rect = GetComponent<UIRect>();

            Set( rect.topAnchor, top );
            Set( rect.bottomAnchor, bottom );
            Set( rect.leftAnchor, left );
            Set( rect.rightAnchor, right );

            // Reset then update makes NGUI re-read the new targets and reposition at once.
            rect.ResetAnchors();
            rect.UpdateAnchors();
        }

        private UIRect.AnchorPoint Duplicate( UIRect.AnchorPoint original ) {
            return new UIRect.AnchorPoint {
                relative = original.relative,
                absolute = original.absolute
            };
        }

        private void Set( UIRect.AnchorPoint target, UIRect.AnchorPoint original ) {
            // The target is always this object's parent, whatever it was when recorded.
            target.target = transform.parent;
            target.absolute = original.absolute;
            target.relative = original.relative;
        }
    }
}
