using UnityEngine;

/// <summary>
/// Generic class for storing/caching constant values needed by some script
/// </summary>
public static class Constants
{
    /// <summary>
    /// Evaluated once at class initialization; layer names must match the project's layer settings
    /// or the masks miss them.
    /// </summary>
    public static int FoodAndGridLayerMask = LayerMask.GetMask("FoodItem", "Grid");
    public static int FoodItemLayerMask = LayerMask.GetMask("FoodItem");
    public static int FoodItemLayerIndex = LayerMask.NameToLayer("FoodItem");
    public static int GridLayerIndex = LayerMask.NameToLayer("Grid");
}
