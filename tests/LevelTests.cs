/*
 * Drives a level through typed commands and direct button invokes: the fade and loading screen,
 * the intro, the shuffled cards and their flip, choosing an item onto the holder, dragging it onto
 * the grid, Back, scoring, the saved high score and the F1 cheat panel. Each test starts at the
 * main menu and mostly reaches play through StartLevel. It then reads state back from the "show"
 * and "grid" text dumps, from PlayerPrefs and from live scene objects. Cards are looked up by
 * title, not position, because their order is shuffled.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelLoad_FadesThenShowsTheIntroFromTheTable_StartOpensTheCards()
    {
        Play("click LevelSelectionButton");
        Find<Button>("Level1Button").onClick.Invoke();
        // Half a second after the click, the transition overlay must already be partly opaque
        // (alpha above 0.3).
        Host.Run(0.5f);
        Assert.True(TransitionManager.Instance.TransitionCanvasGroup.alpha > 0.3f, "fading to black");
        float loading_alpha = 0;
        // Keeps the highest loading-screen alpha seen over 150 steps, so the check holds if the
        // screen reached full opacity at any frame, not just at the last one.
        for (int frame = 0; frame < 150; frame++, Host.Step())
        {
            loading_alpha = Math.Max(loading_alpha, TransitionManager.Instance.LoadingScreenCanvasGroup.alpha);
        }
        Assert.Equal(1, loading_alpha);

        Play("wait 5");
        Assert.Equal(0, TransitionManager.Instance.TransitionCanvasGroup.alpha);
        Assert.Equal(0, TransitionManager.Instance.LoadingScreenCanvasGroup.alpha);
        string intro = Show();
        Assert.Contains("LevelNameText: Spring picnic", intro);
        Assert.Contains("LevelSeasonImage [image SeasonSpring]", intro);
        Assert.Contains("IntroText: Pack a lunch box", intro);
        // During the intro no card is built yet.
        Assert.DoesNotContain("CardTitle", intro);

        // Next is ignored during the intro.
        Play("click NextButton");
        Assert.Contains("IntroText", Show());

        Play("click StartButton");
        string cards = Show();
        Assert.DoesNotContain("IntroText", cards);
        // The "#" suffix matches only the title parts of the cards, so this counts exactly three
        // cards.
        Assert.Equal(3, Regex.Matches(cards, "CardTitle#").Count);
    }

    [Fact]
    public void Cards_ShowTheStepWithFlagAndTheDetailsOfTheirDataType()
    {
        StartLevel(1);
        string salad = CardView("Green salad");
        Assert.Contains("[image FlagBelgium]", salad);
        Assert.Contains("SeasonWheel", salad);
        Assert.Contains("[image SeasonSummer]", salad);
        Assert.Contains("[image SeasonSpring]", salad);
        // The salad's data type brings the season wheel and no world map, while the sandwich below
        // brings the Europe map instead.
        Assert.DoesNotContain("WorldMap", salad);
        Assert.True(Find<Image>("SeasonSelector").transform.rotation == Quaternion.Euler(0, 0, 270), "points at spring");

        string sandwich = CardView("Ham sandwich");
        Assert.Contains("[image FlagFrance]", sandwich);
        Assert.Contains("[image MapEurope]", sandwich);
        // The illustration is found by its sprite name among all images; the sprite check skips
        // images without a sprite.
        Image illustration = Object.FindObjectsOfType<Image>().First(i => i.sprite && i.sprite.name == "Sandwich");
        Assert.True(illustration.transform.rotation == Quaternion.Euler(0, 0, 90), "a horizontal item is turned");

        string apple = CardView("Apple");
        // A card without that data shows neither the flag nor the overlay.
        Assert.DoesNotContain("CardFlag", apple);
        Assert.DoesNotContain("Overlay", apple);
    }

    [Fact]
    public void DetailsButton_FlipsAllCards_IgnoringAClickMidFlip()
    {
        StartLevel(1);
        Play("click DetailsButton#1");
        string shown = Show();
        // After one flip, all three cards show their description and hide both detail views.
        Assert.Equal(3, Regex.Matches(shown, "CardDescription").Count);
        Assert.DoesNotContain("WorldMap", shown);
        Assert.DoesNotContain("SeasonWheel", shown);

        Button details = Find<Button>("DetailsButton");
        // The second click comes one step into the flip and is ignored, so after the wait the
        // cards are back on the map side instead of flipping twice more.
        details.onClick.Invoke();
        Host.Step();
        details.onClick.Invoke();
        Play("wait 2");
        shown = Show();
        Assert.DoesNotContain("CardDescription", shown);
        Assert.Contains("WorldMap", shown);
        // Every card ends at x scale 1, so none is left part-way through turning.
        Assert.All(Object.FindObjectsOfType<FoodItemCardInterface>(), card => Assert.Equal(1f, card.transform.localScale.x));

        // A choice made mid-flip hides the cards; back on them, the button flips them again.
        details.onClick.Invoke();
        Object.FindObjectsOfType<Button>().First(button => button.name == "SelectButton").onClick.Invoke();
        Play("click BackButton", "wait 1", "click DetailsButton#1");
        Assert.Contains("WorldMap", Show());
    }

    [Fact]
    public void DescriptionLink_OpensItsPopupAndMarksItSeen_AClickBesideChoosesTheCard()
    {
        StartLevel(1);
        Play("click DetailsButton#1");
        int salad = Card("Green salad");
        // "A fresh salad, best in its " is 27 characters, then the link.
        Play($"clicktext CardDescription#{salad} 28");
        Assert.True(Shows("PopupTitle: Seasons"));
        // The seen flag is stored as "popup_discovered_" plus the popup's key, which is not its
        // shown title.
        Assert.Equal(1, PlayerPrefs.GetInt("popup_discovered_Seasonality"));

        // Character 3 falls before the link, so this click counts as a click on the card and
        // chooses it.
        Play("click PopupCloseButton", $"clicktext CardDescription#{salad} 3");
        // Index 4 of GridRows is the holder line after the four grid rows.
        Assert.Equal("holder: Salad", GridRows()[4]);
    }

    [Fact]
    public void ChosenItem_ShowsOnHolderWithFeedbackAndScore_DragOntoGridClaimsCells()
    {
        StartLevel(1);
        Choose("Ham sandwich");
        Assert.Equal("holder: Sandwich", GridRows()[4]);
        string shown = Show();
        Assert.Contains("FeedbackText: Filling, and its wheat did not travel far.", shown);
        Assert.Contains("EmoteImage [image EmoteHappy]", shown);
        Assert.Contains("NextButton [button, disabled]", shown);
        // The sandwich scores three half stars, and Next stays disabled until the item is on the
        // grid.
        Assert.Equal(3, ScoreStars());

        DragFromHolder(0, 0);
        string[] rows = GridRows();
        // Dropped at (0, 0), the sandwich fills two cells of the first row and leaves the holder
        // empty.
        Assert.Equal("Sandwich Sandwich . .", rows[0]);
        Assert.Equal("holder: .", rows[4]);
        Assert.Equal(2, Separations("HorizontalSeparation"));
        Assert.Equal(1, Separations("VerticalSeparation"));
        Assert.True(Shows("NextButton [button]"));
    }

    [Fact]
    public void InvalidDrop_HalfOffTheGridOrOntoAnotherItem_ReturnsTheItem()
    {
        StartLevel(1);
        Choose("Ham sandwich");
        // Column 3 is the last of four, so a two-cell item's second cell would fall off the grid;
        // the drop is refused and the item goes back to the holder.
        DragFromHolder(3, 0);
        Assert.Equal(". . . .", GridRows()[0]);
        Assert.Equal("holder: Sandwich", GridRows()[4]);

        DragFromHolder(0, 0);
        Play("click NextButton");
        Choose("Yogurt");
        // With the sandwich on cells 0 and 1, a drop at column 1 overlaps it and is refused.
        DragFromHolder(1, 0);
        string[] rows = GridRows();
        Assert.Equal("Sandwich Sandwich . .", rows[0]);
        Assert.Equal("holder: Yogurt", rows[4]);
    }

    [Fact]
    public void BackButton_UndoesTheChoiceAndItsScore_KeepingTheCards()
    {
        StartLevel(1);
        // The card objects are captured before choosing so that, after Back, the same instances
        // can be compared and shown not to have been rebuilt.
        FoodItemCardInterface[] cards = Object.FindObjectsOfType<FoodItemCardInterface>();
        Choose("Green salad");
        Assert.Equal(5, ScoreStars());

        Play("click BackButton", "wait 1");
        Assert.Equal(0, ScoreStars());
        Assert.Equal("holder: .", GridRows()[4]);
        Assert.Equal(cards, Object.FindObjectsOfType<FoodItemCardInterface>());
        // Back is no longer offered once the choice is undone.
        Assert.False(Shows("BackButton [button]"));
    }

    [Fact]
    public void LastStep_SavesTheHighScoreAndPlaysEndMusic_NextReturnsToLevelSelection()
    {
        StartLevel(1);
        Choose("Green salad");
        DragFromHolder(0, 0);
        Play("click NextButton");
        // The second step's cards show their label images, checked per card title.
        Assert.Contains("[image NutriscoreA]", CardView("Yogurt"));
        Assert.Contains("[image Local]", CardView("Carrots"));
        Assert.Contains("[image Organic]", CardView("Carrots"));
        Assert.Contains("[image NutriscoreFairtrade]", CardView("Cheese"));

        Choose("Carrots");
        DragFromHolder(2, 0);
        Play("click NextButton");
        // After the last step's Next, the level score of 10 is written to level_1_high_score.
        Assert.Equal(10, PlayerPrefs.GetInt("level_1_high_score"));
        Assert.Contains(Object.FindObjectsOfType<AudioSource>(), source => source.clip.name == "EndLevelMusic" && source.isPlaying);

        Play("click NextButton");
        string shown = Show();
        Assert.Contains("Tab1Button [button]", shown);
        // The trailing space makes the match exact, so "Level1HalfStar10" cannot match a longer
        // name.
        Assert.Contains("Level1HalfStar10 ", shown);
    }

    [Fact]
    public void HighScore_IsKeptWhenTheNewScoreIsLower()
    {
        // A stored 4 that this run's score does not beat must survive the save.
        PlayerPrefs.SetInt("level_2_high_score", 4);
        StartLevel(2);
        Choose("Ham sandwich");
        DragFromHolder(0, 0);
        Play("click NextButton");
        Assert.Equal(4, PlayerPrefs.GetInt("level_2_high_score"));
    }

    [Fact]
    public void CheatPanel_ShowsOnlyWhileF1IsHeldAlone()
    {
        StartLevel(1);
        Assert.False(Shows("CheatText: Cheats (F1)"));
        Play("key f1 down");
        Assert.True(Shows("CheatText: Cheats (F1)"));
        // Holding Alt together with F1 hides the panel, and releasing Alt brings it back.
        Play("key alt down");
        Assert.False(Shows("CheatText: Cheats (F1)"));
        Play("key alt up");
        Assert.True(Shows("CheatText: Cheats (F1)"));
        Play("key f1 up");
        Assert.False(Shows("CheatText: Cheats (F1)"));
    }

    /// <summary>
    /// Counts every Transform in the scene whose name starts with the prefix, clones included.
    /// </summary>
    private static int Separations(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith(name));
}
