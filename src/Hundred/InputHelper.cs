using UnityEngine;

namespace Hundred
{
    /// <summary>
    /// Pointer input in the terms the game uses: a press this frame, and where it is in the world.
    /// </summary>
    public class InputHelper
    {
        /// <summary>
        /// True only in the frame the button went down.
        /// </summary>
        public bool Click(int button)
        {
            return Input.GetMouseButtonDown(button);
        }

        /// <summary>
        /// The pointer mapped through the main camera, on the camera's plane.
        /// </summary>
        public Vector3 CursorPosition()
        {
            return Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
    }
}
