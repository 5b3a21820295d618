/*
 * Finds popups by name and shows them through the current popup interface, marking each shown
 * popup's entry as discovered in the save data.
 */
using System;
using NaughtyAttributes;
using UnityEngine;


public class PopupManager : Singleton<PopupManager>
{
    [field: SerializeField, Tooltip("List of all popups")]
    public PopupInterface[] Popups { get; private set; }

    public PopupManagerInterface CurrentPopupManagerInterface { get; set; }

    public void ShowPopup(string popup_name)
    {
        foreach (PopupInterface popup in Popups)
        {
            // Case-insensitive substring match, where the first popup in array order wins; "food"
            // would match "FoodPopup". With no match nothing happens.
            if (popup.name.Contains(popup_name, StringComparison.OrdinalIgnoreCase))
            {
                ShowPopup(popup);
                return;
            }
        }
    }

    public void ShowPopup(PopupInterface popup_prefab)
    {
        // CurrentPopupManagerInterface must be assigned before any popup is shown.
        CurrentPopupManagerInterface.ShowPopup(popup_prefab);

        SaveManager.Instance.SetPopupDiscovered(popup_prefab.EntryLocalizationTag, true);
    }

    public void CloseCurrentPopup()
    {
        CurrentPopupManagerInterface.CloseCurrentPopup();
    }

    public void SetAllEntriesDiscovered(bool is_discovered)
    {
        foreach (PopupInterface popup in Popups)
        {
            SaveManager.Instance.SetPopupDiscovered(popup.EntryLocalizationTag, is_discovered);
        }
    }
}
