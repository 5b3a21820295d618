/*
 * Covers the main menu and its panels: language switching of title art and level names, back
 * navigation through settings, credits, the educational page, level selection and glossary,
 * quitting, level tabs, the volume sliders and quality toggle with what they write to PlayerPrefs
 * and the mixer, resetting the save, star display of high scores, and locked or seen glossary
 * entries. Each test starts from a freshly booted main menu. It reads results from the "show"
 * dump, PlayerPrefs, QualitySettings and the host's recorded URL and quit request. MixerValue
 * reaches the audio mixer through a non-public property.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void Boot_OpensMainMenu_LanguageButtonsChangeTitleArtAndLevelNames()
    {
        Assert.True(Shows("LevelSelectionButton [button]"));
        // English is the language at boot.
        Assert.True(Shows("GameTitle [image GameTitleEnglish]"));

        Play("click FrenchButton");
        Assert.True(Shows("GameTitle [image GameTitleFrench]"));

        // The Flemish button selects the table's "Belgium" language.
        Play("click FlemishButton");
        string menu = Show();
        Assert.Contains("GameTitle [image GameTitleFlemish]", menu);
        // Only the chosen language carries the selected mark.
        Assert.Contains("FlemishSelected [image SelectedMark]", menu);
        Assert.DoesNotContain("FrenchSelected", menu);
        Assert.Equal(new Vector2(-240, 60), Find<RectTransform>("TitleStar").anchoredPosition);

        Play("click LevelSelectionButton");
        // Level names follow the chosen language too.
        Assert.True(Shows("Level1Name: Lentepicknick"));
    }

    [Fact]
    public void MenuButtons_OpenTheirPanel_BackReturnsThroughTheStack_QuitEnds()
    {
        Play("click SettingsButton");
        Assert.True(Shows("QualityButton [button]"));
        // A panel replaces the main menu instead of layering over it.
        Assert.False(Shows("LevelSelectionButton [button]"));

        Play("click SettingsBackButton", "click CreditsButton");
        Assert.Contains("CreditsText: A small game", Show());

        Play("click CreditsBackButton", "click EduDocButton", "click EduDocLinkButton");
        // The link is not opened directly; the host records the last URL it was asked to open.
        Assert.Equal("https://project-site.example/", Host.LastOpenedUrl);

        Play("click EduDocBackButton", "click LevelSelectionButton", "click GlossaryButton");
        Assert.Contains("GlossaryEntryTitle#2", Show());
        // The glossary is opened from level selection and hides its tabs.
        Assert.False(Shows("Tab1Button [button]"));

        Play("click GlossaryBackButton");
        // Each Back returns one level: glossary to level selection, then level selection to the
        // main menu.
        Assert.True(Shows("Tab1Button [button]"));

        Play("click LevelSelectionBackButton");
        Assert.True(Shows("LevelSelectionButton [button]"));

        Play("click QuitButton");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void LevelSelectionTabs_ShowOneContentAtATime()
    {
        Play("click LevelSelectionButton");
        Assert.True(Shows("Level1Button [button]"));
        // Only the open tab's content is shown; tab 1 is open at first.
        Assert.False(Shows("Level2Button [button]"));

        Play("click Tab2Button");
        Assert.True(Shows("Level2Button [button]"));
        Assert.False(Shows("Level1Button [button]"));
    }

    [Fact]
    public void VolumeSlider_StoresItsValueAndSetsTheMixer()
    {
        Play("click SettingsButton");
        Assert.True(Shows("MasterVolumeSlider [slider 0.75]"));
        // The mixer gets the slider value in decibels, 20·log10(v); the default 0.75 gives about
        // -2.50 dB.
        Assert.Equal(20 * Mathf.Log10(0.75f), MixerValue("MasterVolume"), 3);

        Play("slider MusicVolumeSlider 0.5");
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("musicVolume"));
        // 20·log10(0.5) = -6.0206, so the music parameter reads -6.02 dB.
        Assert.Equal(-6.02f, MixerValue("MusicVolume"), 2);

        // Zero is floored at -80 dB rather than minus infinity.
        Play("slider UIVolumeSlider 0");
        Assert.Equal(-80f, MixerValue("UIVolume"), 3);
    }

    [Fact]
    public void QualityButton_TogglesLevelAndLabel_AndSavesIt()
    {
        // Quality level 1 is active at boot, and the button toggles between levels 0 and 1.
        Assert.Equal(1, QualitySettings.GetQualityLevel());

        Play("click SettingsButton", "click QualityButton");
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.Equal("NormalQuality", QualitySettings.renderPipeline.name);
        Assert.True(Shows("QualityButtonText: Normal quality"));
        // The -1 default proves the level was written to PlayerPrefs, not just left unset.
        Assert.Equal(0, PlayerPrefs.GetInt("QualityLevel", -1));

        Play("click QualityButton");
        Assert.True(Shows("QualityButtonText: High quality"));
        Assert.Equal(1, PlayerPrefs.GetInt("QualityLevel", -1));
    }

    [Fact]
    public void ResetSave_ClearsHighScoresAndSeenPopups_RedrawsStarsAndGlossary()
    {
        PlayerPrefs.SetInt("level_1_high_score", 6);
        PlayerPrefs.SetInt("popup_discovered_Seasonality", 1);
        Play("click LevelSelectionButton");
        Assert.Contains("Level1HalfStar6 ", Show());
        Play("click GlossaryButton");
        Assert.True(Shows("GlossaryEntryTitle#1: Seasons"));

        Play("click GlossaryBackButton", "click LevelSelectionBackButton", "click SettingsButton", "click ResetSaveButton",
            "click SettingsBackButton", "click LevelSelectionButton");
        // Reading with a -1 default and getting 0 shows that reset writes 0 to these keys instead
        // of deleting them.
        Assert.Equal(0, PlayerPrefs.GetInt("level_1_high_score", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("popup_discovered_Seasonality", -1));
        // With a zero score, no half star of level 1 is drawn.
        Assert.DoesNotContain("Level1HalfStar", Show());

        // The entry is locked again: it shows "???" and its button opens nothing.
        Play("click GlossaryButton");
        Assert.True(Shows("GlossaryEntryTitle#1: ???"));
        Play("click GlossaryEntryButton#1");
        Assert.DoesNotContain("PopupTitle", Show());
    }

    [Fact]
    public void LevelItem_ShowsHalfStarsOfItsHighScore_ClickLoadsItsLevel()
    {
        PlayerPrefs.SetInt("level_1_high_score", 10);
        PlayerPrefs.SetInt("level_2_high_score", 3);
        // Leaving a level reopens the level selection, from which another level loads cleanly.
        StartLevel(1);
        Play("click LeaveButton");
        // A seeded 10 lights the stars background white.
        Assert.True(Find<Image>("Level1StarsBackground").color == Color.white, "a full score lights the background");

        Play("click Tab2Button");
        string shown = Show();
        Assert.Contains("Level2HalfStar3 ", shown);
        // A score of 3 draws the third half star but not the fourth, and leaves the background
        // unlit.
        Assert.DoesNotContain("Level2HalfStar4 ", shown);
        Assert.False(Find<Image>("Level2StarsBackground").color == Color.white);

        Play("click Level2Button");
        Assert.True(Shows("LevelNameText: Winter lunch"));
    }

    [Fact]
    public void GlossaryEntry_LockedShowsQuestionMarks_SeenOneOpensItsPopupUntilClosed()
    {
        // Only the Nutri-Score popup is marked seen, so entry 1 stays locked.
        PlayerPrefs.SetInt("popup_discovered_Nutriscore", 1);
        Play("click LevelSelectionButton", "click GlossaryButton");
        string shown = Show();
        Assert.Contains("GlossaryEntryTitle#1: ???", shown);
        Assert.Contains("GlossaryEntryTitle#2: Nutri-Score", shown);

        Play("click GlossaryEntryButton#1");
        Assert.DoesNotContain("PopupTitle", Show());

        Play("click GlossaryEntryButton#2");
        shown = Show();
        Assert.Contains("PopupTitle: Nutri-Score", shown);
        Assert.Contains("PopupDescription: A grade from A to E", shown);
        Assert.Contains("PopupBackground [image", shown);

        Play("click PopupCloseButton");
        // Closing removes every line containing "Popup", background included.
        Assert.DoesNotContain("Popup", Show());
    }

    private static float MixerValue(string parameter)
    {
        // Reads AudioManager's non-public instance property "Mixer" by reflection, then asks the
        // mixer for the named parameter's current value.
        PropertyInfo mixer = typeof(AudioManager).GetProperty("Mixer", BindingFlags.Instance | BindingFlags.NonPublic);
        ((AudioMixer)mixer.GetValue(AudioManager.Instance)).GetFloat(parameter, out float value);
        return value;
    }
}
