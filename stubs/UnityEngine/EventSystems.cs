// Stand-in for Unity's UnityEngine.EventSystems: EventSystem raycasts over RectTransforms, pointer events.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { currentEventSystem = eventSystem; }

        public EventSystem currentEventSystem { get; }
        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : MonoBehaviour
    {
        private static EventSystem _current, _fallback;

        // The one set, else the scene's, else a default one that lives outside the scene.
        public static EventSystem current
        {
            // Unity's EventSystem.current is null when none is enabled; this one never gives null.
            get { return _current != null && _current.isActiveAndEnabled ? _current : FindObjectOfType<EventSystem>() ?? (_fallback ??= new EventSystem()); }
            set { _current = value; }
        }

        // Active scene objects with a RectTransform under the point, topmost (drawn last) first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            var hits = new List<GameObject>();
            foreach (var g in Host.Objects.ToArray())
                if (!g.Dead && g.transform.Parent == null) Walk(g.transform, eventData.position, hits);
            hits.Reverse();
            raycastResults.Clear();
            raycastResults.AddRange(hits.ConvertAll(g => new RaycastResult { gameObject = g }));
        }

        private static void Walk(Transform t, Vector2 point, List<GameObject> hits)
        {
            if (!t.gameObject.activeInHierarchy) return;
            if (t is RectTransform r && RectTransformUtility.RectangleContainsScreenPoint(r, point)) hits.Add(t.gameObject);
            foreach (var c in t.Children) Walk(c, point, hits);
        }
    }
}
