// Stand-in for the UI event system: hit-tests the pointer against UI images laid out in screen pixels.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; internal set; }

        private void OnEnable() => current = this;
        private void OnDisable() { if (ReferenceEquals(current, this)) current = null; }
        private void OnDestroy() { if (ReferenceEquals(current, this)) current = null; }

        // Topmost (last in hierarchy order) first. An image hits when its rect, position +- sizeDelta/2, holds the point.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            var images = Object.FindObjectsOfType<Image>();
            for (int i = images.Length - 1; i >= 0; i--)
            {
                var image = images[i];
                if (!image.enabled || !image.raycastTarget || !(image.transform is RectTransform rect)) continue;
                var center = rect.position;
                // The rect is centred on the position and sized by sizeDelta alone; pivot,
                // anchors, scale and rotation play no part, unlike the engine.
                var half = rect.sizeDelta * 0.5f;
                var point = eventData.position;
                if (point.x < center.x - half.x || point.x > center.x + half.x || point.y < center.y - half.y || point.y > center.y + half.y) continue;
                var module = FindModule(image.transform);
                if (module != null) raycastResults.Add(new RaycastResult { gameObject = image.gameObject, module = module });
            }
        }

        // Null when a parent CanvasGroup blocks raycasts, or the nearest Canvas has no enabled raycaster.
        private static BaseRaycaster FindModule(Transform start)
        {
            // Every CanvasGroup up to the root counts; the engine stops at one with
            // ignoreParentGroups set.
            for (var t = start; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && !group.blocksRaycasts) return null;
            }
            for (var t = start; t != null; t = t.parent)
            {
                if (t.GetComponent<Canvas>() == null) continue;
                var raycaster = t.GetComponent<BaseRaycaster>();
                return raycaster != null && raycaster.enabled ? raycaster : null;
            }
            return null;
        }
    }

    public abstract class BaseRaycaster : MonoBehaviour
    {
    }

    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;

        /// <summary>
        /// The argument is ignored; the engine's event data keeps it.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public BaseRaycaster module;
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
