using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Moves food items with the cursor during gameplay, snapped to the grid, and keeps a drop only
/// when every cell lands on the grid or every cell on the holder.
/// </summary>
public class DragAndDropControllerManager : Singleton<DragAndDropControllerManager>
{
    public bool IsGrabbing => _grabbedFoodItem;

    private FoodItem _grabbedFoodItem;

    // From the cursor's world point to the item's corner, so the item keeps the spot it was taken by.
    private Vector3 _grabOffset;

    private Vector3 _grabPosition;

    private void Start()
    {
        InputManager.Instance.Clicked += InputManager_OnClicked;
        InputManager.Instance.CursorMoved += InputManager_OnCursorMoved;
        InputManager.Instance.ClickCanceled += InputManager_OnClickCanceled;
    }

    private void InputManager_OnClicked()
    {
        try
        {
            Vector2 cursor_position = InputManager.Instance.CurrentCursorPosition;

            if (IsGrabbing || GameManager.Instance.CurrentPhase != GamePhase.Gameplay ||
                EventSystemHelper.IsScreenPositionOnBlockingCursorUI(cursor_position))
            {
                return;
            }

            // The world point lies on the camera's plane, so the ray along +z crosses the items.
            Vector3 world_position = CameraManager.Instance.MainCamera.ScreenToWorldPoint(cursor_position);

            if (!Physics.Raycast(world_position, Vector3.forward, out RaycastHit hit, 1000f, Constants.FoodItemLayerMask))
            {
                return;
            }

            _grabbedFoodItem = hit.collider.GetComponentInParent<FoodItem>();
            _grabPosition = _grabbedFoodItem.transform.position;
            _grabOffset = _grabPosition - (Vector3)(Vector2)world_position;

            foreach (FoodItemCell cell in _grabbedFoodItem.Cells)
            {
                cell.OnPickUp();
                cell.FreePreviousGridCell();
            }

            GameManager.Instance.InvokeFoodItemPickedUp();
        }
        catch (Exception e)
        {
            Debug.LogError($"<color=#AA0000>Event Exception:</color> {e}");
        }
    }

    private void InputManager_OnCursorMoved(Vector2 world_position)
    {
        try
        {
            if (IsGrabbing)
            {
                _grabbedFoodItem.transform.position = GridManager.Instance.GetSnappedPosition((Vector3)world_position + _grabOffset);
            }
        }
        catch (Exception e)
        {
            Debug.LogError($"<color=#AA0000>Event Exception:</color> {e}");
        }
    }

    private void InputManager_OnClickCanceled()
    {
        try
        {
            if (!IsGrabbing)
            {
                return;
            }

            FoodItem food_item = _grabbedFoodItem;
            _grabbedFoodItem = null;

            DropLocationType[] drop_locations = food_item.Cells.Select(cell => cell.GetCurrentDropLocation()).ToArray();

            //An item stays only fully in the grid or fully on the holder
            if (!drop_locations.All(location => location == DropLocationType.Grid) &&
                !drop_locations.All(location => location == DropLocationType.Holder))
            {
                food_item.transform.position = _grabPosition;
            }

            foreach (FoodItemCell cell in food_item.Cells)
            {
                cell.OnDrop();
            }

            GameManager.Instance.InvokeFoodItemDropped();
        }
        catch (Exception e)
        {
            Debug.LogError($"<color=#AA0000>Event Exception:</color> {e}");
        }
    }
}
