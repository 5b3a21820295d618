/// <summary>
/// Holds the food choices of one level step; GetLevelData always supplies three.
/// </summary>
public class LevelStepData
{
    public FoodItemData[] FoodItems { get; private set; }

    public LevelStepData(
        FoodItemData[] food_items
    )
    {
        FoodItems = food_items;
    }
}
