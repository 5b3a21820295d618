/// <summary>
/// Where each cell of a dropped item lands when the click is released.
/// </summary>
public enum DropLocationType
{
    None,
    Grid,
    Holder,
    FoodItem
}
