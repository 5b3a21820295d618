using UnityEngine;

/// <summary>
/// One cell of the lunch box, or the holder beside it where a chosen item first appears; it
/// records the food item cell placed on it.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class GridCell : MonoBehaviour
{
    public delegate void PlacedFoodItemChangedHandler(FoodItemCell placed_food_item);

    [field: SerializeField, Tooltip("Default for the cells of the grid, Holder for the cell beside it")]
    public GridCellType CellType { get; private set; }

    public Vector2Int GridPosition { get; private set; }

    public FoodItemCell PlacedFoodItem
    {
        get => _placedFoodItem;
        set
        {
            _placedFoodItem = value;

            PlacedFoodItemChanged?.Invoke(_placedFoodItem);
        }
    }

    private FoodItemCell _placedFoodItem;

    public event PlacedFoodItemChangedHandler PlacedFoodItemChanged;

    /// <summary>
    /// Listeners of HolderGridCellSet must have subscribed in an earlier Start.
    /// </summary>
    private void Start()
    {
        if (CellType == GridCellType.Holder)
        {
            GameManager.Instance.HolderGridCell = this;
        }
    }

    public void Initialize(Vector2Int grid_position)
    {
        GridPosition = grid_position;
    }
}
