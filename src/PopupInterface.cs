/*
 * One popup: Start builds the localization terms Info/<tag>/Title and Info/<tag>/Description from
 * EntryLocalizationTag, for example Info/ContainerShip/Title. The close button asks PopupManager
 * to close the popup and plays a sound through AudioManager.
 */
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class PopupInterface : MonoBehaviour
{
    [field: SerializeField, Tooltip("The localize component containing the title of the popup")]
    private Localize TitleLocalize { get; set; }

    [field: SerializeField, Tooltip("The localize component containing the description of the popup")]
    private Localize DescriptionLocalize { get; set; }

    [field: SerializeField, Tooltip("e.g. \"ContainerShip\"")]
    public string EntryLocalizationTag { get; private set; }

    [field: SerializeField, Tooltip("Button used to close the popup")]
    private Button CloseButton { get; set; }

    [field: SerializeField, Tooltip("Audio played when closing the popup. It gets destroyed so the button doesn't have the time to play the sound by itself")]
    private AudioAsset_ScriptableObject CloseAudio { get; set; }

    private void Start()
    {
        CloseButton.onClick.AddListener(CloseButton_OnClick);
        // A Localize field left empty is skipped rather than given a term.
        if (TitleLocalize) TitleLocalize.Term = "Info/" + EntryLocalizationTag + "/Title";
        if (DescriptionLocalize) DescriptionLocalize.Term = "Info/" + EntryLocalizationTag + "/Description";
    }

    private void CloseButton_OnClick()
    {
        // Destroy only happens at the end of the frame, so the sound call after it still runs.
        PopupManager.Instance.CloseCurrentPopup();
        AudioManager.Instance.PlayOneShot(CloseAudio);
    }

    /// <summary>
    /// Builds the same path as the title term without needing Start to have run.
    /// </summary>
    public string GetTitleLocalizationPath()
    {
        return "Info/" + EntryLocalizationTag + "/Title";
    }
}
