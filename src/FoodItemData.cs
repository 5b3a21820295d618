/// <summary>
/// Carries one food choice of a level step: its asset, localized title, description and feedback
/// text, footprint size and orientation, origin flag, feedback emote, optional typed data and
/// score. Every property is set once by the constructor and has a private setter, so the values
/// stay fixed after construction. When Level_ScriptableObject.GetLevelData builds it, the score is
/// already doubled and rounded, and DataContent stays null when no data type is given.
/// </summary>
public class FoodItemData
{
    public FoodItem_ScriptableObject FoodItemScriptable { get; private set; }
    public string Title { get; private set; }
    public string Description { get; private set; }
    public string Feedback { get; private set; }
    public int SizeX { get; private set; }
    public int SizeY { get; private set; }
    public bool IsHorizontal { get; private set; }
    public OriginFlag Flag { get; private set; }
    public FeedbackEmote Emote { get; private set; }
    public DataType DataType { get; private set; }
    public string DataContent { get; private set; }
    public int Score { get; private set; }

    public FoodItemData(
        FoodItem_ScriptableObject food_item_scriptable,
        string title,
        string description,
        string feedback,
        int size_x,
        int size_y,
        bool is_horizontal,
        OriginFlag flag,
        FeedbackEmote emote,
        DataType data_type,
        string data_content,
        int score
    )
    {
        FoodItemScriptable = food_item_scriptable;
        Title = title;
        Description = description;
        Feedback = feedback;
        SizeX = size_x;
        SizeY = size_y;
        IsHorizontal = is_horizontal;
        Flag = flag;
        Emote = emote;
        DataType = data_type;
        DataContent = data_content;
        Score = score;
    }
}
