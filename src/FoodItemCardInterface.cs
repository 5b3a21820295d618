/*
 * Fills one food choice card from a FoodItemData and routes its clicks. Initialize writes the
 * title, illustration, description and origin flag, hides the map, season and nutriscore panels,
 * then builds the detail content for the item's DataType from lookups on GameManager.Instance. It
 * also keeps the owning FoodSelectionInterface and subscribes to the two buttons and the link
 * handler. Clicking the card, or clicking text outside a link, selects the item through
 * GameManager, and clicking a link opens a popup named by its id. The details button asks the
 * owner to flip every card, and the owner then calls SetDetailsActive, which reads the
 * _foodItemData stored by Initialize.
 */
using NaughtyAttributes;
using System;
using UnityEngine;
using UnityEngine.UI;

public class FoodItemCardInterface : MonoBehaviour
{
    /// <summary>
    /// Set in Initialize; the details button goes through it so that all cards flip together rather
    /// than this one alone.
    /// </summary>
    private FoodSelectionInterface _foodSelectionInterface;
    private FoodItemData _foodItemData;

    [field: SerializeField, Tooltip("Title of the food item")]
    private TMPro.TMP_Text TitleText { get; set; }

    [field: SerializeField, Tooltip("Illustration of the food item")]
    private Image IllustrationImage { get; set; }

    [field: SerializeField, Tooltip("Description of the food item")]
    private TMPro.TMP_Text DescriptionText { get; set; }

    [field: SerializeField, Tooltip("Button to click to select this food item")]
    private Button LinkedButton { get; set; }

    [field: SerializeField, Tooltip("Reference to the flag image")]
    private Image FlagImage { get; set; }

    /// <summary>
    /// Image prefab cloned once per overlay; the map panel and the season panel both use it.
    /// </summary>
    [field: SerializeField, Tooltip("tooltip")]
    private Image OverlayPrefab { get; set; }

    [field: SerializeField, Tooltip("Button used to toggle the food details")]
    private Button FoodDetailsButton { get; set; }

    [field: SerializeField, Tooltip("tooltip")]
    private TMPLinkHandler LinkHandler {  get; set; }

    [field: Space, SerializeField, Tooltip("Reference to the map parent")]
    private GameObject MapParent { get; set; }

    [field: SerializeField, Tooltip("tooltip")]
    private Transform MapOverlayParent { get; set; }

    [field: Space, SerializeField, Tooltip("Reference to the season parent")]
    private GameObject SeasonParent { get; set; }

    [field: SerializeField, Tooltip("tooltip")]
    private Transform SeasonOverlayParent { get; set; }

    /// <summary>
    /// Rotated in Initialize in quarter turns to point at the level's current season.
    /// </summary>
    [field: SerializeField, Tooltip("tooltip")]
    private Image CurrentSeasonSelector { get; set; }

    [field: Space, SerializeField, Tooltip("Reference to the nutriscore parent")]
    private GameObject NutriscoreParent { get; set; }

    [field: SerializeField, Tooltip("Reference to the image displaying the nutriscore")]
    private Image NutriscoreImage { get; set; }

    [field: Space, SerializeField, Tooltip("Reference to the parent for 2 icons")]
    private GameObject DoubleIconParent { get; set; }

    [field: SerializeField, Tooltip("Reference to the image displaying the left icon")]
    private Image IconLeftImage { get; set; }

    [field: SerializeField, Tooltip("Reference to the image displaying the right icon")]
    private Image IconRightImage { get; set; }

    /// <summary>
    /// Listeners are added here and not in Start, so the card reacts to clicks only after this has
    /// run.
    /// </summary>
    public void Initialize(FoodSelectionInterface food_selection_interface, FoodItemData food_item_data)
    {
        _foodItemData = food_item_data;
        TitleText.text = _foodItemData.Title;
        IllustrationImage.sprite = _foodItemData.FoodItemScriptable.IllustrationSprite;
        // Horizontal illustrations get a quarter turn, 90 degrees about Z.
        if (food_item_data.IsHorizontal) IllustrationImage.transform.rotation = Quaternion.Euler(0, 0, 90);
        DescriptionText.text = _foodItemData.Description;

        // The detail panels start hidden and SetDetailsActive reveals the one matching the
        // DataType.
        MapParent.SetActive(false);
        SeasonParent.SetActive(false);
        NutriscoreParent.SetActive(false);

        if (_foodItemData.Flag == OriginFlag.None)
        {
            FlagImage.gameObject.SetActive(false);
        }
        else
        {

            OriginSerializedData origin_data = GameManager.Instance.GetOriginData(_foodItemData.Flag);
            FlagImage.gameObject.SetActive(true);
            FlagImage.sprite = origin_data.FlagSprite;
        }
        // A DataType with no case here, such as None, builds no detail content, and the card keeps
        // just its description.
        switch (_foodItemData.DataType)
        {
            case DataType.Map:
                
                // Old overlays are cleared first so they do not pile up. Destroy takes effect at
                // the end of the frame, so the old children stay in the hierarchy beside the new
                // ones until then.
                foreach (Transform t in MapOverlayParent)
                {
                    Destroy(t.gameObject);
                }
                
                // One overlay image is stacked under MapOverlayParent for each continent returned
                // for DataContent.
                foreach (ContinentData c in GameManager.Instance.GetContinentsData(_foodItemData.DataContent))
                {
                    Image image_instance = Instantiate(OverlayPrefab, MapOverlayParent);
                    image_instance.sprite = c.ContinentOverlay;
                }


                break;
            // Logo falls through to Nutriscore: the same lookup, the same image and, in
            // SetDetailsActive, the same parent.
            case DataType.Nutriscore:
            case DataType.Logo:
                NutriscoreImage.sprite = GameManager.Instance.GetNutriscoreData(_foodItemData.DataContent).NutriscoreSprite;

                break;
            case DataType.DoubleIcon:
                // The same DataContent key is looked up twice, once for each side.
                IconLeftImage.sprite = GameManager.Instance.GetDoubleIconData(_foodItemData.DataContent).IconLeftSprite;
                IconRightImage.sprite = GameManager.Instance.GetDoubleIconData(_foodItemData.DataContent).IconRightSprite;
                break;
            case DataType.Season:
                foreach (Transform t in SeasonOverlayParent)
                {
                    Destroy(t.gameObject);
                }


                foreach (SeasonSerializedData s in GameManager.Instance.GetSeasonsData(_foodItemData.DataContent))
                {
                    Image image_instance = Instantiate(OverlayPrefab, SeasonOverlayParent);
                    image_instance.sprite = s.SeasonOverlay;
                }
                // Winter is 0, Fall 90, Summer 180 and Spring 270 degrees, so each season is a
                // quarter turn from the next. Any other season leaves the rotation as it was.
                switch (GameManager.Instance.CurrentLevel.LevelScriptableObject.CurrentSeason)
                {
                    
                    case Season.Summer:
                        CurrentSeasonSelector.transform.rotation = Quaternion.Euler(0, 0, 180);
                        break;
                    case Season.Fall:
                        CurrentSeasonSelector.transform.rotation = Quaternion.Euler(0, 0, 90);
                        break;
                    case Season.Winter:
                        CurrentSeasonSelector.transform.rotation = Quaternion.Euler(0, 0, 0);
                        break;
                    case Season.Spring:
                        CurrentSeasonSelector.transform.rotation = Quaternion.Euler(0, 0, 270);
                        break;
                    default: break;
                }
                

                break;
        }

        _foodSelectionInterface = food_selection_interface;

        LinkedButton.onClick.AddListener(LinkedButton_OnClick);
        FoodDetailsButton.onClick.AddListener(FoodDetailsButton_OnClick);

        // LinkedClicked and NothingClicked split a click on the description text into a link hit
        // or a miss.
        LinkHandler.LinkClicked += TMPLinkHandler_OnLinkClicked;
        LinkHandler.NothingClicked += TMPLinkHandler_OnNothingClicked;
    }

    /// <summary>
    /// The link id goes straight to PopupManager; any exception is logged so that it does not
    /// escape the event.
    /// </summary>
    private void TMPLinkHandler_OnLinkClicked(string link_id)
    {
        try
        {
            PopupManager.Instance.ShowPopup(link_id);
        }
        catch (Exception e)
        {
            Debug.LogError($"<color=#AA0000>Event Exception:</color> {e}");
        }
    }

    /// <summary>
    /// A click on the text that hits no link selects the card, as the card button does.
    /// </summary>
    private void TMPLinkHandler_OnNothingClicked()
    {
        try
        {
            Select();
        }
        catch (Exception e)
        {
            Debug.LogError($"<color=#AA0000>Event Exception:</color> {e}");
        }
    }

    /// <summary>
    /// Delegates to the owner so the flip is staggered across every card and guarded in one place.
    /// </summary>
    private void FoodDetailsButton_OnClick()
    {
        try
        {
            _foodSelectionInterface.ToggleDetails();
        }
        catch (Exception e)
        {
            Debug.LogError($"<color=#AA0000>Event Exception:</color> {e}");
        }
    }
    private void LinkedButton_OnClick()
    {
        try
        {
            Select();
        }
        catch (Exception e)
        {
            Debug.LogError($"<color=#AA0000>Event Exception:</color> {e}\nStackTrace:\n{e.StackTrace}");
        }
    }

    private void Select()
    {
        GameManager.Instance.SelectFoodItem(_foodItemData);
    }

    /// <summary>
    /// The description shows exactly when the details do not. For example, true on a Map card hides
    /// the description and shows MapParent. For a DataType with no case here, true hides the
    /// description and shows no panel.
    /// </summary>
    public void SetDetailsActive(bool is_active)
    {
        DescriptionText.gameObject.SetActive(!is_active);
        switch (_foodItemData.DataType)
        {
            case DataType.Map:
                MapParent.SetActive(is_active);
                break;
            case DataType.Nutriscore:
            case DataType.Logo:
                NutriscoreParent.SetActive(is_active);
                break;
            case DataType.DoubleIcon:
                DoubleIconParent.SetActive(is_active);
                break;
            case DataType.Season:
                SeasonParent.SetActive(is_active);
                break;
        }
    }
}
