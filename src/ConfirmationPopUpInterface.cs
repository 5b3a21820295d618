using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The interface script for showing pop ups needing confirmation when trying to perform certain actions
/// </summary>
public class ConfirmationPopUpInterface : MonoBehaviour
{
    public enum PopUpType
    {
        CancelAllTasks
    }

    public Button yesButton;
    public Button noButton;

    private PopUpType _currentPopUpType;
    private object _data;

    public void Start()
    {
        // Hidden on Start, so a Display call before Start would be undone by it.
        gameObject.SetActive(false);

        yesButton.onClick.AddListener(YesButton_OnClick);
        noButton.onClick.AddListener(NoButton_OnClick);
    }

    /// <summary>
    /// Callback function for when the user accepted the confirmation popup
    /// </summary>
    private void YesButton_OnClick()
    {
        gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Callback function for when the user declined the confirmation popup
    /// </summary>
    private void NoButton_OnClick()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Stores the type and payload, then shows the popup; both buttons currently only close it.
    /// </summary>
    public void Display(PopUpType type, object data)
    {
        _currentPopUpType = type;
        _data = data;

        gameObject.SetActive(true);
    }
}
