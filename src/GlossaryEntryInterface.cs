using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class GlossaryEntryInterface : MonoBehaviour
{
	private void OnDestroy()
	{
		// Unsubscribes so a reset save does not call into a destroyed entry.
		SaveManager.Instance.SaveReset -= SaveManager_OnSaveReset;
	}

	/// <summary>
	/// Can be called again after a save reset, so it first removes any listener and subscription it
	/// added before.
	/// </summary>
	public void Initialize(PopupInterface popup_interface_prefab)
	{
		_linkedPopup = popup_interface_prefab;
		_isUnlocked = SaveManager.Instance.GetPopupDiscovered(popup_interface_prefab.EntryLocalizationTag);
		// Prevents a duplicate click listener on re-initialization; a locked entry ends with no
		// listener.
		LinkedButton.onClick.RemoveListener(LinkedButton_OnClick);
		if (_isUnlocked)
		{
			EntryTitleLocalize.Term = popup_interface_prefab.GetTitleLocalizationPath();
			LinkedButton.onClick.AddListener(LinkedButton_OnClick);
		}
		else
		{
			// Locked entries show "???" and cannot be clicked; the term is cleared so that a reset
			// entry is not translated back to its title when shown again.
			EntryTitleLocalize.Term = string.Empty;
			EntryTitleLocalize.GetComponent<TMPro.TMP_Text>().text = "???";
		}

		// Remove then add keeps exactly one SaveReset subscription however often this runs.
		SaveManager.Instance.SaveReset -= SaveManager_OnSaveReset;
		SaveManager.Instance.SaveReset += SaveManager_OnSaveReset;
	}

	private void LinkedButton_OnClick()
	{
		PopupManager.Instance.ShowPopup(_linkedPopup);
	}

	private void SaveManager_OnSaveReset()
	{
		Initialize(_linkedPopup);
	}

	// Visuals
	[field: SerializeField, Tooltip("tooltip")]
	private Localize EntryTitleLocalize { get; set; }

	[field: SerializeField, Tooltip("tooltip")]
	private Button LinkedButton { get; set; }

	// Data
	private bool _isUnlocked;
	private PopupInterface _linkedPopup;
}
