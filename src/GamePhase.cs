/// <summary>
/// Game phases; interfaces show or hide themselves as the current phase changes.
/// </summary>
public enum GamePhase
{
    None,
    Intro,
    FoodSelection,
    Gameplay,
    Finished
}
