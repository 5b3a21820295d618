/// <summary>
/// Grid cells are Default; a Holder cell registers itself as GameManager's HolderGridCell.
/// </summary>
public enum GridCellType
{
    Default,
    Holder
}
