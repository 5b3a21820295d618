/*
 * Builds a level's runtime data from I2 Localization terms whose keys are formed from the level
 * index. GetLevelData reads up to seven steps and stops at the first step whose option A has no
 * title. For each step it reads the three options A, B and C. Each option's extra properties come
 * from the same term read through additional language columns such as Illustration, IsHorizontal,
 * Flag, DataType and Score. The illustration name selects the food asset from GameManager's map
 * and also names the product term that holds the footprint size. GetHighScore reads the best score
 * through SaveManager.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

[CreateAssetMenu(
    fileName = "level_",
    menuName = "Perfect Lunch/Level"
)]
public class Level_ScriptableObject : ScriptableObject
{
    /// <summary>
    /// The enum names form the option letter in each key, so index 0 gives "A_".
    /// </summary>
    enum Option { A = 0, B = 1, C = 2 }

    /// <summary>
    /// This is the upper bound on steps read; fewer are returned when a step's option A title is
    /// missing.
    /// </summary>
    private const int StepCount = 7;

    [field: SerializeField, Tooltip("The index of the level")]
    public int LevelIndex { get; private set; }

    [field: SerializeField, Tooltip("The key used to identify the level\neg: Lvl1")]
    public string LocalizationKey { get; private set; }
    [field: SerializeField, Tooltip("tooltip")]
    public Season CurrentSeason { get; private set; }

    /// <summary>
    /// This is the same term that GetTranslatedName looks up and that GetLevelData uses for the
    /// level name.
    /// </summary>
    public string GetNameTerm() => $"Content/Lvl{LevelIndex}/Name";
    public string GetTranslatedName() => I2.Loc.LocalizationManager.GetTranslation($"Content/Lvl{LevelIndex}/Name");

    public LevelData GetLevelData()
    {
        string root_l10n_key = $"Content/Lvl{LevelIndex}/";

        // This is only the initial capacity; the list still grows if all seven steps are present.
        System.Collections.Generic.List<LevelStepData> level_steps = new(StepCount - 1);
        for (int i = 0; i < StepCount; i++)
        {
            // For example, LevelIndex 2 and i 0 give the prefix Content/Lvl2/Step1_.
            string root_l10n_step_key = $"{root_l10n_key}Step{i + 1}_";
            // A missing option-A title ends the level, so later steps are not read even if they
            // exist. The title value itself is not used afterwards.
            if (!I2.Loc.LocalizationManager.TryGetTranslation(root_l10n_step_key + "A_Title", out string title_a))
            {
                break;
            }

            FoodItemData[] food_items = new FoodItemData[3];
            for (int j = 0; j < food_items.Length; j++)
            {
                // For example, j = 1 extends the step prefix to Content/Lvl2/Step1_B_.
                string root_l10n_fooditem_key = $"{root_l10n_step_key}{(Option)j}_";

                // First find illustration name then the food item scriptable object
                string food_item_illustration = I2.Loc.LocalizationManager.GetTranslation(root_l10n_fooditem_key + "Desc", overrideLanguage: "Illustration");

                // An empty or unknown illustration logs an error and falls back to the map's first
                // entry, so the option still gets an asset and a product size. First throws if the
                // map is empty.
                if (string.IsNullOrEmpty(food_item_illustration)
                    || !GameManager.Instance.FoodItemScriptableObjectsMap.TryGetValue(food_item_illustration, out FoodItem_ScriptableObject food_item_scriptable))
                {
                    Debug.LogError($"No food item found for illustration {food_item_illustration}");
                    food_item_illustration = GameManager.Instance.FoodItemScriptableObjectsMap.First().Key;
                    food_item_scriptable = GameManager.Instance.FoodItemScriptableObjectsMap.First().Value;
                }

                // Get food item data
                string food_item_title = I2.Loc.LocalizationManager.GetTranslation(root_l10n_fooditem_key + "Title");
                string food_item_description = I2.Loc.LocalizationManager.GetTranslation(root_l10n_fooditem_key + "Desc");
                string food_item_feedback = I2.Loc.LocalizationManager.GetTranslation(root_l10n_fooditem_key + "Fb");

                // The size is read from the product term named after the illustration, under the
                // Length and Height columns. Parsing uses invariant culture, so non-integer text
                // throws FormatException.
                int food_item_length = int.Parse(I2.Loc.LocalizationManager.GetTranslation("Products/" + food_item_illustration, overrideLanguage: "Length"), CultureInfo.InvariantCulture);
                int food_item_height = int.Parse(I2.Loc.LocalizationManager.GetTranslation("Products/" + food_item_illustration, overrideLanguage: "Height"), CultureInfo.InvariantCulture);

                // bool.Parse accepts only "true" or "false" (case-insensitive) and throws on
                // anything else.
                bool food_item_is_horizontal = bool.Parse(I2.Loc.LocalizationManager.GetTranslation(root_l10n_fooditem_key + "Desc", overrideLanguage: "IsHorizontal"));
                // Unparseable flag text falls back to OriginFlag.None. The emote below is
                // different: Enum.Parse throws on bad text.
                if (!Enum.TryParse(I2.Loc.LocalizationManager.GetTranslation(root_l10n_fooditem_key + "Desc", overrideLanguage: "Flag"), out OriginFlag food_item_flag))
                {
                    food_item_flag = OriginFlag.None;
                }

                FeedbackEmote food_item_feedback_emote = Enum.Parse<FeedbackEmote>(I2.Loc.LocalizationManager.GetTranslation(root_l10n_fooditem_key + "Fb", overrideLanguage: "Emote"));

                // The data type stays None and the content stays null unless the DataType column
                // holds non-blank text.
                DataType food_item_data_type = DataType.None;
                string food_item_data_type_text = I2.Loc.LocalizationManager.GetTranslation(root_l10n_fooditem_key + "Desc", overrideLanguage: "DataType");
                string food_item_data_content = null;

                // If the DataType is not empty, enum it and also get the data content
                if (!string.IsNullOrWhiteSpace(food_item_data_type_text))
                {
                    food_item_data_type = Enum.Parse<DataType>(food_item_data_type_text);
                    food_item_data_content = I2.Loc.LocalizationManager.GetTranslation(root_l10n_fooditem_key + "Desc", overrideLanguage: "DataContent");
                }

                float temp_food_item_score = float.Parse(I2.Loc.LocalizationManager.GetTranslation(root_l10n_fooditem_key + "Desc", overrideLanguage: "Score"), CultureInfo.InvariantCulture);
                // Doubles the score, keeping its sign, and rounds to the nearest integer. For
                // example, 1.5 becomes 3 and -2 becomes -4.
                int food_item_score = Mathf.RoundToInt(Mathf.Sign(temp_food_item_score) * (Mathf.Abs(temp_food_item_score) * 2));

                // Ready to add food item!
                food_items[j] = new(
                    food_item_scriptable: food_item_scriptable,
                    title: food_item_title,
                    description: food_item_description,
                    feedback: food_item_feedback,
                    size_x: food_item_length,
                    size_y: food_item_height,
                    is_horizontal: food_item_is_horizontal,
                    flag: food_item_flag,
                    emote: food_item_feedback_emote,
                    data_type: food_item_data_type,
                    data_content: food_item_data_content,
                    score: food_item_score
                );
            }

            // Ready to add step!
            level_steps.Add(new(food_items));
        }


        // The name and intro are read from the level root even when no step was found; in that
        // case Steps is empty.
        return new(
            level_scriptable_object: this,
            name: I2.Loc.LocalizationManager.GetTranslation(root_l10n_key + "Name"),
            intro: I2.Loc.LocalizationManager.GetTranslation(root_l10n_key + "Intro"),
            steps: level_steps.ToArray()
        );
    }

    public int GetHighScore()
    {
        // Gives 0 when no score has been stored, since PlayerPrefs.GetInt defaults to 0.
        return SaveManager.Instance.GetLevelHighScore(LevelIndex);
    }
}
