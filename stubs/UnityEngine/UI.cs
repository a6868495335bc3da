// Stand-in for Unity's UnityEngine.UI.Image and RectTransformUtility (screen-space overlay math).
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine
{
    // Without a camera a screen point is a world point (an overlay canvas); with one, the camera maps it.
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (rect == null) return false;
            var p = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            if (cam != null) p = cam.ScreenToWorldPoint(new Vector3(p.x, p.y, p.z - cam.transform.position.z));
            localPoint = rect.InverseTransformPoint(p);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
        {
            return ScreenPointToLocalPointInRectangle(rect, screenPoint, null, out var p) && rect.rect.Contains(p);
        }
    }
}
