/*
 * Ties a draggable food item to its data and to the grid cell it sits on. OnPickUp turns the
 * collider off so the item's own casts miss it while dragged. GetCurrentDropLocation casts along
 * +z to rank what lies beneath. OnDrop records that cell, marks it occupied and turns the collider
 * back on. FreePreviousGridCell clears the cell's link; destroying the item calls it too.
 */
using UnityEngine;

public class FoodItemCell : MonoBehaviour
{
    [field: SerializeField, Tooltip("tooltip")] public GameObject VisualsParent { get; private set; }

    public FoodItemData LinkedFoodItemData { get; set; }

    private Collider _collider;

    private GridCell _previousGridCell;

    //Initialize
    private void Awake()
    {
        _collider = GetComponent<Collider>();
    }

    private void OnDestroy()
    {
        FreePreviousGridCell();
    }

    public void Initialize(FoodItemData food_item_data)
    {
        LinkedFoodItemData = food_item_data;
        // Unity object truthiness: the visuals stay active only when the scriptable has no
        // illustration sprite.
        SetVisualsActive(!LinkedFoodItemData.FoodItemScriptable.IllustrationSprite);
    }

    public void SetVisualsActive(bool is_active)
    {
        VisualsParent.SetActive(is_active);
    }

    //Events
    public void OnPickUp()
    {
        _collider.enabled = false;
    }

    readonly RaycastHit[] _hits = new RaycastHit[2];

    public DropLocationType GetCurrentDropLocation()
    {
        // Starts 10 units behind the item and casts forward up to 99 units, keeping at most two
        // hits in the reused buffer.
        int hit_count = Physics.RaycastNonAlloc(transform.position - Vector3.forward * 10f, Vector3.forward, _hits, 99, Constants.FoodAndGridLayerMask);
        
        if (hit_count == 0)
        {
            return DropLocationType.None;
        }
        
        DropLocationType lowest_type = DropLocationType.None;
        // A food item hit returns at once; otherwise the last grid or holder hit checked sets the
        // result.
        for (int i = 0; i < hit_count; i++)
        {
            if (_hits[i].collider.gameObject.layer == Constants.FoodItemLayerIndex)
            {
                //Hit a food item
                //This is the highest prio
                return DropLocationType.FoodItem;
            }

            if (_hits[i].collider.gameObject.layer == Constants.GridLayerIndex)
            {
                //Hit either the grid or a holder
                var grid_cell = _hits[i].collider.GetComponent<GridCell>();
                if (grid_cell.CellType == GridCellType.Default)
                {
                    lowest_type = DropLocationType.Grid;
                }
                else if (grid_cell.CellType == GridCellType.Holder)
                {
                    lowest_type = DropLocationType.Holder;
                }
            }
        }

        return lowest_type;
    }

    public void FreePreviousGridCell()
    {
        // Unity's null check also treats a destroyed cell as absent.
        if (_previousGridCell)
        {
            _previousGridCell.PlacedFoodItem = null;
        }
    }
    
    public void OnDrop(GridCell grid_cell)
    {
        _previousGridCell = grid_cell;
        if (_previousGridCell)
        {
            _previousGridCell.PlacedFoodItem = this;
        }

        _collider.enabled = true;
    }

    public void OnDrop()
    {
        if (Physics.Raycast(transform.position - Vector3.forward * 10f, Vector3.forward, out var hit, 99, Constants.FoodAndGridLayerMask))
        {
            // The nearest hit may be a food item without a GridCell, leaving the item on no cell.
            _previousGridCell = hit.collider.GetComponent<GridCell>();
            if (_previousGridCell)
            {
                _previousGridCell.PlacedFoodItem = this;
            }
        }
        else
        {
            _previousGridCell = null;
        }

        _collider.enabled = true;
    }
}
