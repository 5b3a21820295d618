/*
 * In-game HUD that shows the level name and season icon, shows the Back button during Gameplay,
 * and decides when Next Step can be pressed. Start wires the buttons and subscribes to GameManager
 * events. The holder grid cell arrives through HolderGridCellSet, and the handler then follows
 * that cell's placed food item. The phase handler and the cell handler both set
 * NextStepButton.interactable, so the later event wins.
 */
using UnityEngine;
using UnityEngine.UI;
using NaughtyAttributes;
using System;

public class GameUIInterface : FullInterfaceBase
{
    /// <summary>
    /// Null until HolderGridCellSet fires; the phase handler reads it.
    /// </summary>
    private GridCell _holderGridCell;

    [field: SerializeField, Tooltip("Reference to the text displaying the level name")]
    private TMPro.TMP_Text LevelNameText { get; set; }

    [field: SerializeField, Tooltip("The image that shows the season in which the level takes place")]
    private Image LevelSeasonImage { get; set; }

    /// <summary>
    /// Indexed by (int)season, so the array order has to follow the Season enum's numeric values.
    /// </summary>
    [field: SerializeField, Tooltip("Summer, Fall, Winter, Spring, None")]
    private Sprite[] SeasonSprites { get; set; }
    [field: SerializeField, Tooltip("The button used to advance to the next step")]
    private Button NextStepButton { get; set; }
    [field: SerializeField, Tooltip("Reference to the button used to return to the food selection menu")]
    private Button BackButton { get; set; }

    [field: SerializeField, Tooltip("Reference to the button used to return to the main menu")]
    private Button LeaveButton { get; set; }


    protected override void Start()
    {
        base.Start();
        NextStepButton.onClick.AddListener(NextStepButton_OnClick);
        // Hidden until the first change to GamePhase.Gameplay.
        BackButton.gameObject.SetActive(false);
        BackButton.onClick.AddListener(BackButton_OnClick);
        LeaveButton.onClick.AddListener(LeaveButton_OnClick);

        GameManager.Instance.HolderGridCellSet += GameManager_OnHolderGridCellSet;
        GameManager.Instance.CurrentPhaseChanged += GameManager_OnCurrentPhaseChanged;

        GameManager.Instance.CurrentLevelSet += GameManager_OnCurrentLevelSet;
    }

    private void LeaveButton_OnClick()
    {
        try
        {
            // Leaving reloads the whole game through BootstrapManager.
            BootstrapManager.Instance.ReloadGame();
        }
        catch (Exception e)
        {
            Debug.LogError($"<color=#AA0000>Event Exception:</color> {e}");
        }
    }

    private void GameManager_OnCurrentLevelSet(LevelData current_level)
    {
        try
        {
            LevelNameText.text = current_level.Name;
            SetSeasonIcon(current_level.LevelScriptableObject.CurrentSeason);
        }
        catch (Exception e)
        {
            Debug.LogError($"<color=#AA0000>Event Exception:</color> {e}");
        }
    }

    private void SetSeasonIcon(Season season)
    {
        LevelSeasonImage.sprite = SeasonSprites[(int)season];
    }

    private void BackButton_OnClick()
    {
        try
        {
            GameManager.Instance.GoBackToFoodSelection();
        }
        catch (Exception e)
        {
            Debug.LogError($"<color=#AA0000>Event Exception:</color> {e}");
        }
    }

    private void GameManager_OnCurrentPhaseChanged(GamePhase new_phase)
    {
        try
        {
            BackButton.gameObject.SetActive(new_phase == GamePhase.Gameplay);
            // Enabled when the holder cell is empty and the phase is Gameplay or Intro. Finished
            // then forces it on: Gameplay with an item on the holder gives false, and Finished
            // gives true either way.
            NextStepButton.interactable = !_holderGridCell.PlacedFoodItem && (new_phase == GamePhase.Gameplay || new_phase == GamePhase.Intro);
            if (new_phase == GamePhase.Finished) NextStepButton.interactable = true;
        }
        catch (Exception e)
        {
            Debug.LogError($"<color=#AA0000>Event Exception:</color> {e}");
        }
    }

    private void GameManager_OnHolderGridCellSet(GridCell holder_grid_cell)
    {
        try
        {
            _holderGridCell = holder_grid_cell;
            // A handler is added each time a cell is set, so the button follows the cell's content
            // as it changes.
            _holderGridCell.PlacedFoodItemChanged += HolderGridCell_OnPlacedFoodItemChanged;
        }
        catch (Exception e)
        {
            Debug.LogError($"<color=#AA0000>Event Exception:</color> {e}");
        }
    }

    private void HolderGridCell_OnPlacedFoodItemChanged(FoodItemCell placed_food_item)
    {
        try
        {
            // Unity's bool test on the item: no item or a destroyed one makes the button
            // pressable.
            NextStepButton.interactable = !placed_food_item;
        }
        catch (Exception e)
        {
            Debug.LogError($"<color=#AA0000>Event Exception:</color> {e}");
        }
    }

    private void NextStepButton_OnClick()
    {
        try
        {
            GamePhase game_phase = GameManager.Instance.CurrentPhase;
            // A press is ignored in None or Intro, even when the button is interactable, and while
            // a drag is in progress.
            if (game_phase == GamePhase.None || game_phase == GamePhase.Intro || DragAndDropControllerManager.Instance.IsGrabbing) return;
            GameManager.Instance.NextStep();
        }
        catch (Exception e)
        {
            Debug.LogError($"<color=#AA0000>Event Exception:</color> {e}");
        }
    }

    
}
