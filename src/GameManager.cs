/*
 * Holds the state of one level run: the loaded level, the current step, the game phase, the score
 * and the food items the player has chosen, and raises an event each time the level, phase, score
 * or holder cell is assigned. Start turns the inspector arrays into lookup dictionaries and
 * subscribes to the bootstrap level-load event. A finalized load stores the level, then switches
 * the phase to Intro once the transition time has passed. Choosing a food item creates an
 * instance, moves to Gameplay and recomputes the score, while going back removes the last choice
 * and returns to FoodSelection. NextStep walks the level's steps, FinishLevel saves the high score
 * and plays end-of-level audio, and one more NextStep after that reloads the game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NaughtyAttributes;
using UnityEngine;


/// <summary>
/// Pairs an origin flag with its sprite; Start keys these by FlagType.
/// </summary>
[Serializable]
public class OriginSerializedData
{
    [field: SerializeField, Tooltip("tooltip")]
    public OriginFlag FlagType { get; private set; }

    [field: SerializeField, Tooltip("tooltip")]
    public Sprite FlagSprite { get; private set; }
}

/// <summary>
/// Start keys these by ContinentName, and GetContinentsData matches them by substring.
/// </summary>
[Serializable]
public class ContinentData
{
    [field: SerializeField, Tooltip("tooltip")]
    public string ContinentName { get; private set; }

    [field: SerializeField, Tooltip("tooltip")]
    public Sprite ContinentOverlay { get; private set; }
}

/// <summary>
/// Start keys these by SeasonName, and GetSeasonsData matches them by substring.
/// </summary>
[Serializable]
public class SeasonSerializedData
{
    [field: SerializeField, Tooltip("tooltip")]
    public string SeasonName { get; private set; }

    [field: SerializeField, Tooltip("tooltip")]
    public Sprite SeasonOverlay { get; private set; }
}

/// <summary>
/// GetNutriscoreData finds these by an exact, case-sensitive match on NutriscoreType.
/// </summary>
[Serializable]
public class NutriscoreData
{
    [field: SerializeField, Tooltip("A, B, C, D, E, Fairtrade, etc...")]
    public string NutriscoreType { get; private set; }

    [field: SerializeField, Tooltip("tooltip")]
    public Sprite NutriscoreSprite { get; private set; }
}

/// <summary>
/// GetDoubleIconData finds these by an exact, case-sensitive match on IconsName.
/// </summary>
[Serializable]
public class DoubleIconData
{
    [field: SerializeField, Tooltip("For two icons side by side")]
    public string IconsName { get; private set; }

    [field: SerializeField, Tooltip("displayed on the left")]
    public Sprite IconLeftSprite { get; private set; }

    [field: SerializeField, Tooltip("displayed on the right")]
    public Sprite IconRightSprite { get; private set; }
}

public class GameManager : Singleton<GameManager>
{
    public delegate void CurrentLevelSetHandler(LevelData current_level);

    public delegate void CurrentPhaseChangedHandler(GamePhase new_phase);

    public delegate void CurrentScoreChangedHandler(int new_score, int previous_score);

    public delegate void FoodItemDroppedHandler();

    public delegate void FoodItemPickedUpHandler();

    public delegate void HolderGridCellSetHandler(GridCell holder_grid_cell);

    /// <summary>
    /// Filled in Start and keyed by LocalizationKey.
    /// </summary>
    public Dictionary<string, FoodItem_ScriptableObject> FoodItemScriptableObjectsMap { get; } = new();

    private readonly Dictionary<OriginFlag, OriginSerializedData> _originMap = new();

    private readonly Dictionary<string, SeasonSerializedData> _seasonMap = new();
    private readonly Dictionary<string, ContinentData> _continentMap = new();

    [field: SerializeField, Tooltip("The prefab of a food item")]
    private FoodItem FoodItemPrefab { get; set; }

    [field: SerializeField, Tooltip("tooltip")]
    private FoodItem_ScriptableObject[] FoodItemScriptableObjects { get; set; }

    [field: SerializeField, Tooltip("tooltip")]
    private OriginSerializedData[] OriginFlags { get; set; }

    [field: SerializeField, Tooltip("tooltip")]
    private ContinentData[] Continents { get; set; }

    [field: SerializeField, Tooltip("tooltip")]
    private SeasonSerializedData[] Seasons { get; set; }

    [field: SerializeField, Tooltip("tooltip")]
    private NutriscoreData[] Nutriscores { get; set; }

    [field: SerializeField, Tooltip("tooltip")]
    private DoubleIconData[] DoubleIcons { get; set; }

    [field: SerializeField, Tooltip("tooltip")]
    private AudioAsset_ScriptableObject EndLevelJingleAudio { get; set; }

    [field: SerializeField, Tooltip("tooltip")]
    private AudioAsset_ScriptableObject EndLevelMusicLoop { get; set; }

    /// <summary>
    /// Index into CurrentLevel.Steps. Only NextStep changes it, and it checks the bound first, so
    /// the index never goes past Steps.Length - 1.
    /// </summary>
    public int CurrentStepIndex { get; private set; }

    /// <summary>
    /// The field is stored before the event is raised, so handlers that read CurrentLevel see the
    /// new level.
    /// </summary>
    public LevelData CurrentLevel
    {
        get => _currentLevel;
        private set
        {
            _currentLevel = value;

            CurrentLevelSet?.Invoke(_currentLevel);
        }
    }

    /// <summary>
    /// The setter is public, and the event fires on every assignment, even when the same cell is
    /// assigned again.
    /// </summary>
    public GridCell HolderGridCell
    {
        get => _holderGridCell;
        set
        {
            _holderGridCell = value;

            HolderGridCellSet?.Invoke(_holderGridCell);
        }
    }

    /// <summary>
    /// The event fires on every assignment, including a repeat of the current phase.
    /// </summary>
    public GamePhase CurrentPhase
    {
        get => _currentPhase;
        private set
        {
            _currentPhase = value;

            CurrentPhaseChanged?.Invoke(_currentPhase);
        }
    }

    /// <summary>
    /// Handlers get the new score and then the old one; going from 10 to 15 calls them with (15,
    /// 10). The event also fires when the value does not change.
    /// </summary>
    public int CurrentScore
    {
        get => _currentScore;
        private set
        {
            int previous_score = _currentScore;

            _currentScore = value;

            CurrentScoreChanged?.Invoke(_currentScore, previous_score);
        }
    }

    /// <summary>
    ///     Used for feedback when going back to food selection from grid
    /// </summary>
    public bool WentBackToFoodSelection { get; private set; }
    
    private LevelData _currentLevel;

    private GridCell _holderGridCell;

    private GamePhase _currentPhase;

    private int _currentScore;

    public event FoodItemDroppedHandler FoodItemDropped;

    public event FoodItemPickedUpHandler FoodItemPickedUp;

    public event CurrentLevelSetHandler CurrentLevelSet;

    public event CurrentScoreChangedHandler CurrentScoreChanged;

    public event CurrentPhaseChangedHandler CurrentPhaseChanged;

    public event HolderGridCellSetHandler HolderGridCellSet;

    private void Start()
    {
        // Dictionary.Add throws on a duplicate key, so a repeated key in any of these arrays ends
        // Start early and skips the subscription at its end.
        foreach (FoodItem_ScriptableObject food_item_so in FoodItemScriptableObjects)
        {
            FoodItemScriptableObjectsMap.Add(food_item_so.LocalizationKey, food_item_so);
        }

        foreach (OriginSerializedData origin_data in OriginFlags)
        {
            _originMap.Add(origin_data.FlagType, origin_data);
        }

        foreach (SeasonSerializedData season_data in Seasons)
        {
            _seasonMap.Add(season_data.SeasonName, season_data);
        }

        foreach (ContinentData continent_data in Continents)
        {
            _continentMap.Add(continent_data.ContinentName, continent_data);
        }

        // Subscribed in Start, so a level finalized before this Start runs is never seen here; the
        // persistent BootstrapManager outlives this scene, hence the unsubscription in OnDestroy.
        BootstrapManager.Instance.LoadLevelFinalized += BootstrapManager_OnLoadLevelFinalized;
    }

    private void OnDestroy()
    {
        BootstrapManager.Instance.LoadLevelFinalized -= BootstrapManager_OnLoadLevelFinalized;
    }

    public void InvokeFoodItemDropped()
    {
        FoodItemDropped?.Invoke();
    }

    public void InvokeFoodItemPickedUp()
    {
        FoodItemPickedUp?.Invoke();
    }

    /// <summary>
    /// OriginFlag.None gives null without logging. A flag missing from the map logs an error and
    /// falls back to the first OriginFlags entry.
    /// </summary>
    public OriginSerializedData GetOriginData(OriginFlag origin_flag)
    {
        if (origin_flag == OriginFlag.None)
        {
            return null;
        }

        if (_originMap.TryGetValue(origin_flag, out OriginSerializedData origin_data_found))
        {
            return origin_data_found;
        }

        Debug.LogError($"Could not find sprite for origin flag: {origin_flag}");

        return OriginFlags[0];
    }

    /// <summary>
    /// Matching is by substring, so one string can name several continents: "Europe, Asia" returns
    /// both entries. A name that sits inside a longer name also matches. When nothing matches, an
    /// error is logged and the empty list is still returned.
    /// </summary>
    public List<ContinentData> GetContinentsData(string continents_string)
    {
        List<ContinentData> continents_found_list = new();

        foreach (KeyValuePair<string, ContinentData> continent_data in _continentMap)
        {
            if (continents_string.Contains(continent_data.Key))
            {
                continents_found_list.Add(continent_data.Value);
            }
        }

        if (continents_found_list.Count == 0)
        {
            Debug.LogError("Could not find any continent data for: " + continents_string);
        }

        return continents_found_list;
    }

    /// <summary>
    /// Uses the same substring matching as GetContinentsData and returns an empty list, after
    /// logging, when nothing matches.
    /// </summary>
    public List<SeasonSerializedData> GetSeasonsData(string seasons_name)
    {
        List<SeasonSerializedData> seasons_found_list = new();

        foreach (KeyValuePair<string, SeasonSerializedData> season_data in _seasonMap)
        {
            if (seasons_name.Contains(season_data.Key))
            {
                seasons_found_list.Add(season_data.Value);
            }
        }

        if (seasons_found_list.Count == 0)
        {
            Debug.LogError("Could not find any season data for: " + seasons_name);
        }

        return seasons_found_list;
    }

    /// <summary>
    /// When nothing matches, an error is logged and the first entry is returned as a fallback.
    /// </summary>
    public NutriscoreData GetNutriscoreData(string nutriscore_type)
    {
        foreach (NutriscoreData nutriscore_data in Nutriscores)
        {
            if (nutriscore_type == nutriscore_data.NutriscoreType)
            {
                return nutriscore_data;
            }
        }

        Debug.LogError("Could not find any nutriscore data for: " + nutriscore_type);
        return Nutriscores[0];
    }

    /// <summary>
    /// When nothing matches, an error is logged and the first entry is returned as a fallback.
    /// </summary>
    public DoubleIconData GetDoubleIconData(string icons_name)
    {
        foreach (DoubleIconData double_icon_data in DoubleIcons)
        {
            if (icons_name == double_icon_data.IconsName)
            {
                return double_icon_data;
            }
        }

        Debug.LogError("Could not find any nutriscore data for: " + icons_name);
        return DoubleIcons[0];
    }

    /// <summary>
    /// The try block covers the CurrentLevelSet handlers run by the setter, so an error in one of
    /// them is logged and does not reach the bootstrap event's caller. If the setter throws, the
    /// intro coroutine never starts.
    /// </summary>
    private void BootstrapManager_OnLoadLevelFinalized(LevelData level_data)
    {
        try
        {
            CurrentLevel = level_data;
            StartCoroutine(WaitToStartIntro());
        }
        catch (Exception ex)
        {
            Debug.LogError($"<color=#AA0000>Event Exception:</color> {ex}");
        }
    }

    private IEnumerator WaitToStartIntro()
    {
        // The transition duration is read once, when the coroutine starts, so Intro begins only
        // after the scene transition has had time to finish.
        yield return new WaitForSeconds(TransitionManager.Instance.TransitionDurationComputed);

        CurrentPhase = GamePhase.Intro;
    }

    public void SkipIntro()
    {
        // Only acts while in Intro, so calls made during other phases do not move the game back to
        // FoodSelection.
        if (CurrentPhase == GamePhase.Intro)
        {
            CurrentPhase = GamePhase.FoodSelection;
        }
    }

    public FoodItemData[] GetCurrentStepFoodItems()
    {
        // Needs a loaded level; CurrentLevel is null until the first finalized load.
        return CurrentLevel.Steps[CurrentStepIndex].FoodItems;
    }

    public string GetCurrentLevelIntro()
    {
        return CurrentLevel.Intro;
    }

    public string GetSelectedFoodFeedback()
    {
        //Displays last selected item
        return _selectedFoodItems[^1].FoodItemData.Feedback;
    }

    public FeedbackEmote GetSelectedFoodEmoteFeedback()
    {
        return _selectedFoodItems[^1].FoodItemData.Emote;
    }

    /// <summary>
    /// The new item is added and WentBackToFoodSelection is cleared before the phase changes, so
    /// Gameplay handlers see both. The score is updated last, so CurrentScoreChanged fires after
    /// CurrentPhaseChanged.
    /// </summary>
    public void SelectFoodItem(FoodItemData food_item_data)
    {
        FoodItem selected_food_item_clone = Instantiate(FoodItemPrefab);
        selected_food_item_clone.Initialize(food_item_data);

        _selectedFoodItems.Add(selected_food_item_clone);
        WentBackToFoodSelection = false;

        CurrentPhase = GamePhase.Gameplay;

        UpdateCurrentScore();
    }

    /// <summary>
    /// Holds one item per confirmed choice across all steps of the level, which makes the score add
    /// up over the whole level.
    /// </summary>
    private readonly List<FoodItem> _selectedFoodItems = new();

    public FoodItem GetLastSelectedFoodItem()
    {
        return _selectedFoodItems[^1];
    }

    private void UpdateCurrentScore()
    {
        // Summed again from the full list each time, so removing an item is reflected too; items
        // scoring 3, 5 and -2 give 6.
        CurrentScore = _selectedFoodItems.Sum(item => item.FoodItemData.Score);
    }

    public void GoBackToFoodSelection()
    {
        // Needs at least one chosen item. DestroyImmediate removes the object at once rather than
        // at the end of the frame.
        FoodItem food_item_to_destroy = _selectedFoodItems[^1];
        _selectedFoodItems.Remove(food_item_to_destroy);
        DestroyImmediate(food_item_to_destroy.gameObject);

        UpdateCurrentScore();

        // Set before the phase change so FoodSelection handlers can tell that this is a return
        // from the grid.
        WentBackToFoodSelection = true;

        CurrentPhase = GamePhase.FoodSelection;
    }

    /// <summary>
    /// With three steps, calls move the index from 0 to 1, then 1 to 2, then the next call finishes
    /// the level, and one call after that reloads.
    /// </summary>
    public void NextStep()
    {
        if (CurrentPhase == GamePhase.Finished)
        {
            NextLevel();
            return;
        }

        if (CurrentStepIndex < CurrentLevel.Steps.Length - 1)
        {
            CurrentStepIndex++;

            CurrentPhase = GamePhase.FoodSelection;
            return;
        }

        FinishLevel();
    }

    private void FinishLevel()
    {
        // The phase is set first, so Finished handlers run before the high score is saved and the
        // audio starts.
        CurrentPhase = GamePhase.Finished;
        
        SaveManager.Instance.SetLevelHighScore(
            CurrentLevel.LevelScriptableObject.LevelIndex, 
            CurrentScore,
            false);

        // Current music stops, the jingle plays once, and the end-level loop starts.
        AudioManager.Instance.StopMusic();
        AudioManager.Instance.PlayOneShot(EndLevelJingleAudio);
        AudioManager.Instance.PlayMusic(EndLevelMusicLoop);
    }
    
    public void NextLevel()
    {
        // Nothing in this class is reset here; the reload is left entirely to BootstrapManager.
        BootstrapManager.Instance.ReloadGame();
    }
}
