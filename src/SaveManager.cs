/*
 * Keeps progress in PlayerPrefs: per-level high scores under level_{index}_high_score, and popup
 * discovery flags stored as 1 or 0. ResetSave clears popup discovery through PopupManager, zeroes
 * the scores for indices 0 to 15, and then raises SaveReset.
 */
using UnityEngine;

public class SaveManager : Singleton<SaveManager>
{
    public delegate void SaveResetHandler();
    public event SaveResetHandler SaveReset;

    public void ResetSave()
    {
        PopupManager.Instance.SetAllEntriesDiscovered(false);

        // 7 * 2 + 2 evaluates to 16, so indices 0 to 15 are reset. Bypassing the check lets 0
        // overwrite higher scores.
        for (int i = 0; i < 7 * 2 + 2; i++)
        {
            SetLevelHighScore(i, 0, true);
        }

        SaveReset?.Invoke();
    }

    public int GetLevelHighScore(int level_index)
    {
        return PlayerPrefs.GetInt($"level_{level_index}_high_score");
    }

    public void SetLevelHighScore(int level_index, int score, bool bypass_checks = false)
    {
        // Only a strictly higher score replaces the stored one. For example, with 40 stored, a
        // score of 40 is ignored and 41 is written.
        if (!bypass_checks && score <= GetLevelHighScore(level_index))
        {
            return;
        }

        PlayerPrefs.SetInt($"level_{level_index}_high_score", score);
    }

    public bool GetPopupDiscovered(string popup_name)
    {
        // A missing key or any stored value other than 1 reads as not discovered.
        return PlayerPrefs.GetInt($"popup_discovered_{popup_name}") == 1;
    }

    public void SetPopupDiscovered(string popup_name, bool is_discovered)
    {
        PlayerPrefs.SetInt($"popup_discovered_{popup_name}", is_discovered ? 1 : 0);
    }
}
