using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A chosen food on the board: one cell per grid unit it covers. Its position is its top-left
/// corner, so snapping that corner puts every cell on a grid cell.
/// </summary>
public class FoodItem : MonoBehaviour
{
    [field: SerializeField, Tooltip("The prefab of one grid unit of the item")]
    private FoodItemCell FoodItemCellPrefab { get; set; }

    [field: SerializeField, Tooltip("Shows the item's illustration over its cells")]
    private SpriteRenderer IllustrationRenderer { get; set; }

    public FoodItemData FoodItemData { get; private set; }

    public List<FoodItemCell> Cells { get; } = new();

    /// <summary>
    /// Builds the cells, then puts the item on the holder cell, which it claims until moved.
    /// </summary>
    public void Initialize(FoodItemData food_item_data)
    {
        FoodItemData = food_item_data;

        GridManager grid_manager = GridManager.Instance;
        float cell_size = grid_manager.CellSize;

        for (int i = 0; i < food_item_data.SizeX; i++)
        {
            for (int j = 0; j < food_item_data.SizeY; j++)
            {
                FoodItemCell cell = Instantiate(FoodItemCellPrefab, transform);
                cell.transform.localPosition = grid_manager.HalfCellOffset + new Vector3(i * cell_size, -j * cell_size, 0);
                cell.Initialize(food_item_data);
                Cells.Add(cell);
            }
        }

        IllustrationRenderer.sprite = food_item_data.FoodItemScriptable.IllustrationSprite;
        // Centred on the cells, for a sprite with a centred pivot.
        IllustrationRenderer.transform.localPosition = new Vector3(food_item_data.SizeX, -food_item_data.SizeY, 0) * (cell_size * 0.5f);

        GridCell holder_grid_cell = GameManager.Instance.HolderGridCell;
        transform.position = holder_grid_cell.transform.position - grid_manager.HalfCellOffset;

        foreach (FoodItemCell cell in Cells)
        {
            cell.OnDrop(holder_grid_cell);
        }
    }

    public Vector3 GetCenter()
    {
        return MathHelper.AverageOfPoints(Cells.Select(cell => cell.transform.position));
    }
}
