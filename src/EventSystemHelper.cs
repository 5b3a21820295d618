/*
 * Raycasts every UI raycaster at a screen position and judges only the topmost hit. A hit on a
 * screen-space overlay canvas always blocks; a hit on another kind of canvas blocks only when it
 * lies under a button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Helper API to determine if the pointer is on a UI element
/// </summary>
public static class EventSystemHelper
{
    public static bool IsScreenPositionOnBlockingCursorUI(Vector2 position)
    {
        var pointer_event_data = new PointerEventData(EventSystem.current);
        pointer_event_data.position = position;

        var raycast_results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pointer_event_data, raycast_results);

        if (raycast_results.Count == 0)
        {
            return false;
        }
        
        if(raycast_results[0].module.GetComponent<Canvas>().renderMode == RenderMode.ScreenSpaceOverlay)
        {
            return true;
        }
        
        // The Button converts to bool, so this is true when the hit object or one of its parents
        // has a Button.
        return raycast_results[0].gameObject.GetComponentInParent<Button>();
    }
}
