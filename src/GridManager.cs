/*
 * Places the child GridCell components into a row-by-column array, snaps world positions to cell
 * centres, and draws separator objects between neighbouring cells whose placed items have
 * different LinkedFoodItemData. Awake builds the array and offsets. Start subscribes to
 * GameManager, so separators are rebuilt on entering FoodSelection and after every drop or
 * pick-up.
 */
using System.Collections.Generic;
using NaughtyAttributes;
using UnityEngine;


public class GridManager : Singleton<GridManager>
{
    [field: SerializeField, Tooltip("tooltip")]
    private Vector2Int GridDimensions { get; set; }

    [field: SerializeField, Tooltip("The dimension of a cell in the grid")]
    public float CellSize { get; private set; }

    [field: SerializeField, Tooltip("tooltip")]
    private GameObject HorizontalSeparation { get; set; }

    [field: SerializeField, Tooltip("tooltip")]
    private GameObject VerticalSeparation { get; set; }

    /// <summary>
    /// Half a cell right and half a cell down; with a cell size of 2 this is (1, -1, 0).
    /// </summary>
    public Vector3 HalfCellOffset { get; private set; }
    
    /// <summary>
    /// Indexed as [row, column].
    /// </summary>
    private GridCell[,] _grid;

    private Vector3 _gridOffset;
    private readonly List<GameObject> _separations = new();

    protected override void Awake()
    {
        base.Awake();

        // The remainder of the grid's position divided by the cell size, so snapped points line up
        // with this grid and not with world zero; x 3.3 with a cell size of 1 gives 0.3.
        _gridOffset = new Vector3(transform.position.x % CellSize, transform.position.y % CellSize, 0);
        
        HalfCellOffset = new Vector3(CellSize * 0.5f, -CellSize * 0.5f, 0);

        // Cells are taken in hierarchy order and filled row by row, so the children must be laid
        // out left to right, one row at a time, with exactly width × height cells. With a width of
        // 4, child 5 goes to row 1, column 1.
        var grid_cells = GetComponentsInChildren<GridCell>();

        _grid = new GridCell[GridDimensions.y, GridDimensions.x];

        for (int i = 0; i < grid_cells.Length; i++)
        {
            
            int grid_index_y = i / GridDimensions.x;
            int grid_index_x = i % GridDimensions.x;

            _grid[grid_index_y, grid_index_x] = grid_cells[i];
            
            // Cells receive (column, row), the reverse of the array's index order.
            grid_cells[i].Initialize(new Vector2Int(i % GridDimensions.x, i / GridDimensions.x));
        }
    }

    private void Start()
    {
        GameManager.Instance.FoodItemDropped += GameManager_OnFoodItemDropped;
        GameManager.Instance.FoodItemPickedUp += GameManager_OnFoodItemPickedUp;

        GameManager.Instance.CurrentPhaseChanged += GameManager_OnCurrentPhaseChanged;
    }

    private void GameManager_OnCurrentPhaseChanged(GamePhase new_phase)
    {
        // Catching here stops an error from rising into GameManager's multicast invoke, where it
        // would skip the subscribers after this one.
        try
        {
            if (new_phase == GamePhase.FoodSelection)
            {
                UpdateSeparationVisuals();
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError($"<color=#AA0000>Event Exception:</color> {ex}");
        }
    }

    private void GameManager_OnFoodItemDropped()
    {
        try
        {
            UpdateSeparationVisuals();
        }
        catch (System.Exception ex)
        {
            Debug.LogError($"<color=#AA0000>Event Exception:</color> {ex}");
        }
    }

    private void GameManager_OnFoodItemPickedUp()
    {
        try
        {
            UpdateSeparationVisuals();
        }
        catch (System.Exception ex)
        {
            Debug.LogError($"<color=#AA0000>Event Exception:</color> {ex}");
        }
    }
    
    public Vector3 GetSnappedPosition(Vector3 position)
    {
        // With a cell size of 1 and no grid offset, (2.2, 3.7) shifts to (2.7, 3.2) and rounds to
        // (3, 3); z is kept unchanged.
        position += HalfCellOffset;
        
        return new Vector3(Mathf.Round(position.x / CellSize) * CellSize,
            Mathf.Round(position.y / CellSize) * CellSize,
            position.z) + _gridOffset;
    }

    [Button]
    private void UpdateSeparationVisuals()
    {
        foreach (GameObject separation in _separations)
        {
            Destroy(separation);
        }
        _separations.Clear();
        
        Vector3 vertical_offset = new (0, -CellSize * 0.5f, 0);
        Vector3 horizontal_offset = new (CellSize * 0.5f, 0, 0);
        
        for (int i = 0; i < _grid.GetLength(0); i++)
        {
            for (int j = 0; j < _grid.GetLength(1); j++)
            {
                //can compare grid cell over vertical axis
                if (i < _grid.GetLength(0) - 1)
                {
                    //different food item linked datas => display separation
                    if (_grid[i, j].PlacedFoodItem?.LinkedFoodItemData != _grid[i + 1, j].PlacedFoodItem?.LinkedFoodItemData)
                    {
                        // Placed half a cell below the cell's position and parented to the grid;
                        // the prefab's own scale is multiplied by CellSize.
                        GameObject new_separation = Instantiate(HorizontalSeparation, _grid[i, j].transform.position + vertical_offset, Quaternion.identity, transform);
                        new_separation.transform.localScale *= CellSize;
                        _separations.Add(new_separation);
                    }
                }
                
                //can compare grid cell over horizontal axis
                if (j < _grid.GetLength(1) - 1)
                {
                    //different food item linked datas => display separation
                    if (_grid[i, j].PlacedFoodItem?.LinkedFoodItemData != _grid[i, j + 1].PlacedFoodItem?.LinkedFoodItemData)
                    {
                        // Placed half a cell to the right of the cell's position, so it sits on
                        // the shared edge with the next column.
                        GameObject new_separation = Instantiate(VerticalSeparation, _grid[i, j].transform.position + horizontal_offset, Quaternion.identity, transform);
                        new_separation.transform.localScale *= CellSize;
                        _separations.Add(new_separation);
                    }
                }
            }
        }
    }
}
