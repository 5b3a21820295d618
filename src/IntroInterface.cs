using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the level's intro text during the intro phase; its button moves on to the food selection.
/// </summary>
public class IntroInterface : FullInterfaceBase
{
    [field: SerializeField, Tooltip("The text showing the level's intro")]
    private TMP_Text IntroText { get; set; }

    [field: SerializeField, Tooltip("The button that ends the intro")]
    private Button StartButton { get; set; }

    /// <summary>
    /// Must be active at start to subscribe here; it then hides until the intro phase.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        Hide();

        StartButton.onClick.AddListener(StartButton_OnClick);
        GameManager.Instance.CurrentPhaseChanged += GameManager_OnCurrentPhaseChanged;
    }

    private void StartButton_OnClick()
    {
        try
        {
            GameManager.Instance.SkipIntro();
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
            if (new_phase != GamePhase.Intro)
            {
                Hide();
                return;
            }

            IntroText.text = GameManager.Instance.GetCurrentLevelIntro();
            Show();
        }
        catch (Exception e)
        {
            Debug.LogError($"<color=#AA0000>Event Exception:</color> {e}");
        }
    }
}
