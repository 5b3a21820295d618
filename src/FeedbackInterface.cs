using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the feedback text and emote of the last selected food item during the gameplay phase.
/// </summary>
public class FeedbackInterface : FullInterfaceBase
{
    [field: SerializeField, Tooltip("The text showing the selected item's feedback")]
    private TMP_Text FeedbackText { get; set; }

    [field: SerializeField, Tooltip("The image showing the selected item's emote")]
    private Image EmoteImage { get; set; }

    [field: SerializeField, Tooltip("Happy, Neutral, Sad")]
    private Sprite[] EmoteSprites { get; set; }

    /// <summary>
    /// Must be active at start to subscribe here; it then hides until the gameplay phase.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        Hide();

        GameManager.Instance.CurrentPhaseChanged += GameManager_OnCurrentPhaseChanged;
    }

    private void GameManager_OnCurrentPhaseChanged(GamePhase new_phase)
    {
        try
        {
            if (new_phase != GamePhase.Gameplay)
            {
                Hide();
                return;
            }

            FeedbackText.text = GameManager.Instance.GetSelectedFoodFeedback();
            EmoteImage.sprite = EmoteSprites[(int)GameManager.Instance.GetSelectedFoodEmoteFeedback()];
            Show();
        }
        catch (Exception e)
        {
            Debug.LogError($"<color=#AA0000>Event Exception:</color> {e}");
        }
    }
}
