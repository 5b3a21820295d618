/*
 * Builds every scene's objects in code and registers one builder per scene name with Host. Each
 * builder creates GameObjects, adds components, and fills their serialized members through Set,
 * which passes a member name string to Host.SetSerialized, so those strings must match the
 * component fields exactly. Objects that are cloned later are built without a parent and passed to
 * Host.MakePrefab; these include the pooled audio source, popups, glossary entry, food card, food
 * item and cell, overlay and grid separations. Creation order inside the Bootstrap and Game
 * builders matters, as their comments state. UI helpers place everything by local position under a
 * parent at the origin.
 */
using System;
using System.Linq;
using System.Reflection;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;
using UnityEngine.VFX;

/// <summary>
/// Builds the three scenes in code, as the engine would load them from scene files: the real
/// components of src/ with their serialized members set, prefabs as prefab assets, and blank
/// placeholder sprites named after what they show. UI positions are screen pixels.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These names must agree with the LoadScene call in Game.Boot and with the scene names
        // stored on BootstrapManager below.
        Host.RegisterScene("Bootstrap", BuildBootstrap);
        Host.RegisterScene("MainMenu", BuildMainMenu);
        Host.RegisterScene("Game", BuildGame);
    }

    private static void BuildBootstrap()
    {
        // One root kept across loads; BootstrapManager comes last so the other managers have
        // started before it loads the main menu.
        var root = new GameObject("Managers");
        // Every manager is parented under this root so they share its lifetime across scene loads.
        root.AddComponent<DontDestroyOnLoadManager>();
        Add<SaveManager>("SaveManager", root.transform);
        Add<LocalizationCustomManager>("LocalizationCustomManager", root.transform);

        var quality = Add<QualityManager>("QualityManager", root.transform);
        // Each quality level pairs a pipeline asset with the localization path of its label.
        quality.normalQualityLevel = new RenderPipelineAsset("NormalQuality");
        quality.normalQualityLevelLocalizationPath = "Settings/QualityNormal";
        quality.highQualityLevel = new RenderPipelineAsset("HighQuality");
        quality.highQualityLevelLocalizationPath = "Settings/QualityHigh";

        // The pooled audio source is built once, outside the root. It is given to the pooling
        // manager with an initial count of 8 and to AudioManager as its PoolableAudioSource
        // component.
        var source_prefab = new GameObject("PooledAudioSource");
        source_prefab.AddComponent<AudioSource>();
        var poolable_source = source_prefab.AddComponent<PoolableAudioSource>();
        Host.MakePrefab(source_prefab);
        Add<ObjectPoolingManager>("ObjectPoolingManager", root.transform).poolablePrefab =
            new[] { new PoolableDescription { poolablePrefab = source_prefab, initialCount = 8 } };

        var audio = Add<AudioManager>("AudioManager", root.transform);
        Set(audio, "Mixer", new AudioMixer("Mixer"));
        // One mixer group per name, in the order Master, Music, Gameplay, UI.
        Set(audio, "MixerGroups", new[] { "Master", "Music", "Gameplay", "UI" }.Select(n => new AudioMixerGroup(n)).ToArray());
        Set(audio, "AudioSourcePrefab", poolable_source);
        Set(audio, "LinkClickAudioAsset", Sound("LinkClick", 0.3f, AudioMixerGroupType.UI));

        // Two popup prefabs, each carrying its tag as EntryLocalizationTag.
        Set(Add<PopupManager>("PopupManager", root.transform), "Popups", new[] { PopupPrefab("Seasonality"), PopupPrefab("Nutriscore") });

        var transition = Add<TransitionManager>("TransitionManager", root.transform);
        var canvas = Canvas("TransitionCanvas", transition.transform);
        // The canvas groups on these two images are what Game.IsTransitioning reads to decide
        // whether a load is still showing.
        var black = Image("TransitionScreen", canvas, 960, 540, "Black").gameObject.AddComponent<CanvasGroup>();
        var loading = Image("LoadingScreen", canvas, 960, 540, "LoadingScreen").gameObject.AddComponent<CanvasGroup>();
        // The loading text sits under the loading screen, so its canvas group fades the text too.
        Text("LoadingText", loading.transform, 960, 540, "Loading...");
        Set(transition, "TransitionCanvasGroup", black);
        Set(transition, "LoadingScreenCanvasGroup", loading);

        // Under the root, the EventSystem persists across loads; Game.ClickText builds its pointer
        // events from EventSystem.current.
        Add<EventSystem>("EventSystem", root.transform);

        var bootstrap = Add<BootstrapManager>("BootstrapManager", root.transform);
        Set(bootstrap, "MainMenuSceneName", "MainMenu");
        Set(bootstrap, "GameSceneName", "Game");
    }

    private static void BuildMainMenu()
    {
        var canvas = Canvas("MainMenuCanvas", null);
        // All main menu panels are children of this manager object at the canvas origin.
        var manager = Ui("MainMenuInterfaceManager", canvas, 0, 0).AddComponent<MainMenuInterfaceManager>().transform;

        // The main menu is the only panel shown at start; every other panel below is created
        // hidden.
        var menu = Panel<MainMenuInterface>("MainMenuInterface", manager, true);
        // Menu buttons share x = 960 and step 80 pixels down from y = 620 to y = 300.
        Set(menu, "LevelSelectionButton", Button("LevelSelectionButton", menu.transform, 960, 620));
        Set(menu, "SettingsButton", Button("SettingsButton", menu.transform, 960, 540));
        Set(menu, "CreditsButton", Button("CreditsButton", menu.transform, 960, 460));
        Set(menu, "EduDocButton", Button("EduDocButton", menu.transform, 960, 380));
        Set(menu, "QuitButton", Button("QuitButton", menu.transform, 960, 300));
        BuildLanguage(menu.transform);

        var level_selection = Panel<LevelSelectionInterface>("LevelSelectionInterface", manager, false);
        // Two levels, each with an index, a localization key and a season; the index also drives
        // tab naming and placement.
        var levels = new[] { Level(1, "Lvl1", Season.Spring), Level(2, "Lvl2", Season.Winter) };
        Set(level_selection, "Tabs", levels.Select(level => Tab(level, level_selection.transform)).ToArray());
        Set(level_selection, "GlossaryButton", Button("GlossaryButton", level_selection.transform, 1700, 100));
        // The back button is a component on the panel itself, with its button at the top-left
        // corner (100, 1000).
        Back(level_selection.gameObject, "LevelSelectionBackButton");

        var settings = Panel<SettingsInterface>("SettingsInterface", manager, false);
        Set(settings, "BackButton", Button("SettingsBackButton", settings.transform, 100, 1000));
        Set(settings, "ResetSaveButton", Button("ResetSaveButton", settings.transform, 960, 200));
        var quality_button = Button("QualityButton", settings.transform, 960, 350);
        // The quality button is wired here to the settings handler, and its child text becomes the
        // label that settings updates.
        quality_button.onClick.AddListener(settings.OnQualityButtonClicked);
        settings.qualityButtonText = Text("QualityButtonText", quality_button.transform, 960, 350, "Quality");
        // Volume sliders share x = 960, fixed by the Slider helper, and step 100 pixels down from
        // y = 800.
        settings.masterVolumeSlider = Slider("MasterVolumeSlider", settings.transform, 800);
        settings.musicVolumeSlider = Slider("MusicVolumeSlider", settings.transform, 700);
        settings.gameplayVolumeSlider = Slider("GameplayVolumeSlider", settings.transform, 600);
        settings.uiVolumeSlider = Slider("UIVolumeSlider", settings.transform, 500);

        var credits = Panel<CreditsInterface>("CreditsInterface", manager, false);
        Text("CreditsText", credits.transform, 700, 540, "A small game about a balanced lunch box.");
        Set(credits, "BackButton", Button("CreditsBackButton", credits.transform, 100, 1000));

        // The educational document panel uses the same component type as credits, with its own
        // text and back button.
        var edu_doc = Panel<CreditsInterface>("EduDocInterface", manager, false);
        Text("EduDocText", edu_doc.transform, 700, 540, "The educational document is online.");
        Set(edu_doc, "BackButton", Button("EduDocBackButton", edu_doc.transform, 100, 1000));
        var link_button = Button("EduDocLinkButton", edu_doc.transform, 960, 400);
        // The link button gets an OpenLinkButton on its own object, whose handler is the click
        // listener.
        link_button.onClick.AddListener(link_button.gameObject.AddComponent<OpenLinkButton>().OnOpenLinkButton);

        var glossary = Panel<GlossaryInterface>("GlossaryInterface", manager, false);
        var scroll = Ui("GlossaryScroll", glossary.transform, 960, 540).AddComponent<ScrollRect>();
        Set(glossary, "ScrollRectReference", scroll);
        // Glossary entries are created under this content object, which is a child of the scroll
        // rect.
        Set(glossary, "ContentParent", Ui("GlossaryContent", scroll.transform, 960, 700).transform);
        Set(glossary, "GlossaryEntryPrefab", GlossaryEntryPrefab());
        Back(glossary.gameObject, "GlossaryBackButton");

        // Cross-panel references are assigned only after every panel exists, since the menu refers
        // to panels built after it.
        Set(menu, "SettingsPanel", settings);
        Set(menu, "CreditsPanel", credits);
        Set(menu, "EduDocPanel", edu_doc);
        Set(menu, "LevelSelectionInterface", level_selection);
        Set(level_selection, "GlossaryInterface", glossary);

        // Added as the canvas's last child, so it sits above every panel in sibling order.
        PopupLayer(canvas);
    }

    private static void BuildLanguage(Transform parent)
    {
        var language = Ui("LanguageInterface", parent, 0, 0).AddComponent<LanguageInterface>();
        string[] names = { "English", "French", "Flemish" };
        for (int i = 0; i < names.Length; i++)
        {
            // Buttons sit 100 pixels apart: English at x 1600, French 1700, Flemish 1800, all at y
            // 1000. Each selected mark sits 40 pixels lower.
            var button = Button(names[i] + "Button", language.transform, 1600 + 100 * i, 1000);
            // Member names are built from the language name, for example "FrenchButton" and
            // "FrenchSelectedVisuals", so the names array must match those fields letter for
            // letter.
            Set(language, names[i] + "Button", button);
            Set(language, names[i] + "SelectedVisuals", Image(names[i] + "Selected", button.transform, 1600 + 100 * i, 960, "SelectedMark").gameObject);
        }

        Set(language, "GameTitleImage", Image("GameTitle", language.transform, 960, 850, "GameTitle"));
        Set(language, "StarRectTransform", Image("TitleStar", language.transform, 760, 900, "Star").GetComponent<RectTransform>());
        Set(language, "DonutRectTransform", Image("TitleDonut", language.transform, 1160, 900, "Donut").GetComponent<RectTransform>());
        Set(language, "TriangleRectTransform", Image("TitleTriangle", language.transform, 960, 950, "Triangle").GetComponent<RectTransform>());

        // GameTitle is a private nested class, so its entries are made by reflection.
        Type title_type = typeof(LanguageInterface).GetNestedType("GameTitle", BindingFlags.NonPublic);
        // Array.CreateInstance gives an array typed as the nested class, so the field receives a
        // GameTitle array rather than object[].
        Array titles = Array.CreateInstance(title_type, names.Length);
        for (int i = 0; i < names.Length; i++)
        {
            // Passing true lets Activator use a non-public parameterless constructor.
            object title = Activator.CreateInstance(title_type, true);
            Set(title, "GameTitleSprite", new Sprite("GameTitle" + names[i]));
            // Offsets widen per language. For French (i = 1), the star is at (-220, 60), the donut
            // at (220, 60) and the triangle at (0, 120). The triangle member name is lowercase as
            // written.
            Set(title, "StarSpritePosition", new Vector3(-200 - 20 * i, 60, 0));
            Set(title, "DonutSpritePosition", new Vector3(200 + 20 * i, 60, 0));
            Set(title, "triangleSpritePosition", new Vector3(0, 110 + 10 * i, 0));
            titles.SetValue(title, i);
        }
        Set(language, "GameTitles", titles);
    }

    private static Level_ScriptableObject Level(int index, string key, Season season)
    {
        var level = ScriptableObject.CreateInstance<Level_ScriptableObject>();
        level.name = "Level" + index;
        Set(level, "LevelIndex", index);
        Set(level, "LocalizationKey", key);
        Set(level, "CurrentSeason", season);
        return level;
    }

    /// <summary>One tab per level: its button and a content holding that level's item.</summary>
    private static LevelSelectionTab Tab(Level_ScriptableObject level, Transform parent)
    {
        // The level index names every object in the tab and spaces the tab buttons. Level 1's
        // button is at x 800, and level 2's at 1000.
        int n = level.LevelIndex;
        var tab = Ui($"Tab{n}", parent, 0, 0).AddComponent<LevelSelectionTab>();
        Set(tab, "LinkedButton", Button($"Tab{n}Button", tab.transform, 600 + 200 * n, 900));
        var content = Ui($"Tab{n}Content", tab.transform, 0, 0);
        Set(tab, "ContentToDisplay", content);

        var item = Ui($"LevelItem{n}", content.transform, 960, 600).AddComponent<LevelItem>();
        Set(item, "LinkedLevel", level);
        Set(item, "LevelNameText", Localized($"Level{n}Name", item.transform, 860, 680));
        Set(item, "LinkedButton", Button($"Level{n}Button", item.transform, 960, 600));
        var background = Image($"Level{n}StarsBackground", item.transform, 960, 520, "StarsBackground");
        Set(item, "StarsBackgroundImage", background);
        // Ten half-star images at x 870 to 1050 in steps of 20, parented to the background so they
        // move and hide with it.
        Set(item, "HalfStars", Enumerable.Range(1, 10)
            .Select(i => Image($"Level{n}HalfStar{i}", background.transform, 850 + 20 * i, 520, "HalfStar")).ToArray());
        // One color per score from 1 to 10; green rises from 0.46 at score 1 to 1.0 at score 10,
        // with red fixed at 1.
        Set(item, "StarColorPerScore", Enumerable.Range(1, 10).Select(i => new Color(1f, 0.4f + 0.06f * i, 0f, 1f)).ToArray());
        Set(item, "BackgroundColorWhenNotHighestScore", new Color(0.5f, 0.5f, 0.5f, 1f));
        return tab;
    }

    private static GlossaryEntryInterface GlossaryEntryPrefab()
    {
        // Built without a parent and then turned into a prefab, so it never appears in the menu
        // itself.
        var entry = Ui("GlossaryEntry", null, 0, 0).AddComponent<GlossaryEntryInterface>();
        Set(entry, "LinkedButton", Button("GlossaryEntryButton", entry.transform, 0, 0));
        Set(entry, "EntryTitleLocalize", Localized("GlossaryEntryTitle", entry.transform, -100, 0));
        Host.MakePrefab(entry.gameObject);
        return entry;
    }

    private static PopupInterface PopupPrefab(string tag)
    {
        // Prefab names are "Popup_" plus the tag; children are placed relative to the popup's
        // origin.
        var popup = Ui("Popup_" + tag, null, 0, 0).AddComponent<PopupInterface>();
        Image("PopupFrame", popup.transform, 0, 0, "PopupFrame");
        Set(popup, "TitleLocalize", Localized("PopupTitle", popup.transform, -300, 200));
        Set(popup, "DescriptionLocalize", Localized("PopupDescription", popup.transform, -300, 0));
        Set(popup, "EntryLocalizationTag", tag);
        Set(popup, "CloseButton", Button("PopupCloseButton", popup.transform, 350, 250));
        Set(popup, "CloseAudio", Sound("PopupClose", 0.3f, AudioMixerGroupType.UI));
        Host.MakePrefab(popup.gameObject);
        return popup;
    }

    /// <summary>The popup layer, drawn last; its background covers the screen to catch clicks.</summary>
    private static void PopupLayer(Transform canvas)
    {
        var layer = Ui("PopupManagerInterface", canvas, 960, 540).AddComponent<PopupManagerInterface>();
        // The only image given an explicit size, 1920 by 1080, centred by the layer's position at
        // 960, 540.
        Set(layer, "BackgroundImage", Image("PopupBackground", layer.transform, 0, 0, "PopupBackground", 1920, 1080));
    }

    private static void BuildGame()
    {
        var camera = new GameObject("MainCamera");
        // The camera sits 10 units back from the z = 0 plane that holds the grid and food items.
        camera.transform.position = new Vector3(0, 0, -10);
        var main_camera = camera.AddComponent<Camera>();
        main_camera.orthographicSize = 5;
        Set(camera.AddComponent<CameraManager>(), "MainCamera", main_camera);

        BuildGameManager();
        Add<InputManager>("InputManager", null);
        Add<DragAndDropControllerManager>("DragAndDropControllerManager", null);
        Add<StarsParticlesFeedbackManager>("StarsParticlesFeedbackManager", null).gameObject.AddComponent<VisualEffect>();

        // The HUD comes before the holder cell, so its listeners exist when the holder registers.
        BuildHud();

        var grid = Add<GridManager>("GridManager", null);
        // GridManager's transform is the grid's corner position; the cells below are placed by
        // world position independently.
        grid.transform.position = new Vector3(-2.5f, 2.5f, 0);
        Set(grid, "GridDimensions", new Vector2Int(4, 4));
        Set(grid, "CellSize", 1f);
        Set(grid, "HorizontalSeparation", Separation("HorizontalSeparation"));
        Set(grid, "VerticalSeparation", Separation("VerticalSeparation"));
        // Cell (x, y) lands at world (-2 + x, 2 - y): Cell_0_0 at (-2, 2) and Cell_3_3 at (1, -1),
        // so y in the names grows downward.
        for (int y = 0; y < 4; y++)
        {
            for (int x = 0; x < 4; x++)
            {
                Cell($"Cell_{x}_{y}", grid.transform, new Vector3(-2 + x, 2 - y, 0), GridCellType.Default, Vector3.zero, Vector3.one);
            }
        }

        // The holder has no parent and sits right of the grid at (3, 2). Its 2-by-2 collider is
        // offset by (0.5, -0.5), so it spans x 2.5 to 4.5 and y 0.5 to 2.5.
        Cell("HolderCell", null, new Vector3(3, 2, 0), GridCellType.Holder, new Vector3(0.5f, -0.5f, 0), new Vector3(2, 2, 1));
    }

    private static void BuildGameManager()
    {
        var manager = Add<GameManager>("GameManager", null);
        Set(manager, "FoodItemPrefab", FoodItemPrefab());
        // Each food asset uses one string as its asset name, localization key and illustration
        // sprite name; Game.ItemName prints that key.
        Set(manager, "FoodItemScriptableObjects", new[] { "Apple", "Sandwich", "Carrot", "Salad", "Yogurt", "Cheese" }.Select(key =>
        {
            var food = ScriptableObject.CreateInstance<FoodItem_ScriptableObject>();
            food.name = key;
            food.LocalizationKey = key;
            food.IllustrationSprite = new Sprite(key);
            return food;
        }).ToArray());
        // Each entry is a plain data object whose key and sprite members are set by name through
        // Data.
        Set(manager, "OriginFlags", new[] { OriginFlag.Belgium, OriginFlag.France, OriginFlag.Spain }
            .Select(flag => Data<OriginSerializedData>("FlagType", flag, "FlagSprite", new Sprite("Flag" + flag))).ToArray());
        Set(manager, "Continents", new[] { "Europe", "Africa", "America", "Asia" }
            .Select(name => Data<ContinentData>("ContinentName", name, "ContinentOverlay", new Sprite("Map" + name))).ToArray());
        Set(manager, "Seasons", new[] { "Summer", "Fall", "Winter", "Spring" }
            .Select(name => Data<SeasonSerializedData>("SeasonName", name, "SeasonOverlay", new Sprite("Season" + name))).ToArray());
        Set(manager, "Nutriscores", new[] { "A", "B", "C", "D", "E", "Fairtrade" }
            .Select(name => Data<NutriscoreData>("NutriscoreType", name, "NutriscoreSprite", new Sprite("Nutriscore" + name))).ToArray());
        // The double icon needs a second sprite, which Data cannot set, so it is added afterwards.
        var double_icon = Data<DoubleIconData>("IconsName", "LocalOrganic", "IconLeftSprite", new Sprite("Local"));
        Set(double_icon, "IconRightSprite", new Sprite("Organic"));
        Set(manager, "DoubleIcons", new[] { double_icon });
        Set(manager, "EndLevelJingleAudio", Sound("EndLevelJingle", 2f, AudioMixerGroupType.Music));
        // Only this end-level music asset loops; the jingle before it plays once.
        Set(manager, "EndLevelMusicLoop", Sound("EndLevelMusic", 30f, AudioMixerGroupType.Music, true));
    }

    private static void BuildHud()
    {
        var canvas = Canvas("HudCanvas", null);
        var hud = Ui("HudInterfaceManager", canvas, 0, 0).AddComponent<HudInterfaceManager>().transform;

        // All HUD panels are created shown at start; their own components decide what stays
        // visible.
        var game_ui = Panel<GameUIInterface>("GameUIInterface", hud, true);
        Set(game_ui, "LevelNameText", Text("LevelNameText", game_ui.transform, 700, 1040));
        Set(game_ui, "LevelSeasonImage", Image("LevelSeasonImage", game_ui.transform, 1200, 1040, "SeasonNone"));
        Set(game_ui, "SeasonSprites", new[] { "Summer", "Fall", "Winter", "Spring", "None" }.Select(s => new Sprite("Season" + s)).ToArray());
        Set(game_ui, "NextStepButton", Button("NextButton", game_ui.transform, 1750, 100));
        Set(game_ui, "BackButton", Button("BackButton", game_ui.transform, 1550, 100));
        Set(game_ui, "LeaveButton", Button("LeaveButton", game_ui.transform, 100, 1040));

        var selection = Panel<FoodSelectionInterface>("FoodSelectionInterface", hud, true);
        Set(selection, "FoodItemCardPrefab", CardPrefab());
        Set(selection, "FoodItemCardParent", Ui("CardsParent", selection.transform, 960, 300).transform);

        var intro = Panel<IntroInterface>("IntroInterface", hud, true);
        Set(intro, "IntroText", Text("IntroText", intro.transform, 300, 540));
        Set(intro, "StartButton", Button("StartButton", intro.transform, 960, 200));

        var feedback = Panel<FeedbackInterface>("FeedbackInterface", hud, true);
        Set(feedback, "FeedbackText", Text("FeedbackText", feedback.transform, 1300, 300));
        Set(feedback, "EmoteImage", Image("EmoteImage", feedback.transform, 1250, 300, "EmoteNeutral"));
        Set(feedback, "EmoteSprites", new[] { "Happy", "Neutral", "Sad" }.Select(e => new Sprite("Emote" + e)).ToArray());

        var score = Ui("ScoreInterface", hud, 1500, 950).AddComponent<ScoreInterface>();
        // Ten half stars start at x 1430 and are spaced 30 pixels apart along y = 950.
        Set(score, "HalfStars", Enumerable.Range(1, 10).Select(i => HalfStar(i, score.transform)).ToArray());
        Set(score, "StarGainedAudio", Sound("StarGained", 0.5f, AudioMixerGroupType.Gameplay));
        Set(score, "StarLostAudio", Sound("StarLost", 0.5f, AudioMixerGroupType.Gameplay));

        var cheat = Ui("CheatInterface", hud, 0, 0);
        // The cheat panel's canvas group is created on the same object and assigned directly
        // rather than through Set.
        cheat.AddComponent<CheatInterface>().canvasGroup = cheat.AddComponent<CanvasGroup>();
        Text("CheatText", cheat.transform, 100, 540, "Cheats (F1)");

        PopupLayer(hud);
    }

    private static SpriteScaleOnEnableHandler HalfStar(int index, Transform parent)
    {
        var handler = Image("HalfStar" + index, parent, 1400 + 30 * index, 950, "HalfStar").gameObject.AddComponent<SpriteScaleOnEnableHandler>();
        foreach (string curve in new[] { "ApparitionAnimationCurve", "DisappearColorAnimationCurve", "DisappearRotationAnimationCurve", "DisappearPositionAnimationCurve" })
        {
            // Each of the four curves gets its own 0-to-1 ease-in-out curve over one unit of time.
            Set(handler, curve, AnimationCurve.EaseInOut(0, 0, 1, 1));
        }
        return handler;
    }

    private static FoodItemCardInterface CardPrefab()
    {
        var card = Ui("FoodItemCard", null, 0, 0).AddComponent<FoodItemCardInterface>();
        var t = card.transform;
        Image("CardBackground", t, 0, 0, "Card");
        Set(card, "TitleText", Text("CardTitle", t, -100, 200));
        Set(card, "IllustrationImage", Image("CardIllustration", t, 0, 120, "Illustration"));
        Set(card, "FlagImage", Image("CardFlag", t, 120, 200, "Flag"));
        var description = Text("CardDescription", t, -150, 0);
        description.gameObject.AddComponent<TMPFormatter>();
        Set(card, "DescriptionText", description);
        Set(card, "LinkHandler", description.gameObject.AddComponent<TMPLinkHandler>());
        Set(card, "LinkedButton", Button("SelectButton", t, 0, -200));
        Set(card, "FoodDetailsButton", Button("DetailsButton", t, 120, -150));

        // The overlay is made a prefab on its own, unparented, and the card keeps only a reference
        // to it.
        var overlay = Image("Overlay", null, 0, 0, "Overlay");
        Host.MakePrefab(overlay.gameObject);
        Set(card, "OverlayPrefab", overlay);

        // Every details panel starts hidden; the card shows the one matching its data type.
        var map = Details("MapDetails", t);
        Image("WorldMap", map.transform, 0, 0, "WorldMap");
        Set(card, "MapParent", map);
        Set(card, "MapOverlayParent", Ui("MapOverlays", map.transform, 0, 0).transform);
        var season = Details("SeasonDetails", t);
        Image("SeasonWheel", season.transform, 0, 0, "SeasonWheel");
        Set(card, "SeasonParent", season);
        Set(card, "SeasonOverlayParent", Ui("SeasonOverlays", season.transform, 0, 0).transform);
        Set(card, "CurrentSeasonSelector", Image("SeasonSelector", season.transform, 0, 0, "SeasonSelector"));
        var nutriscore = Details("NutriscoreDetails", t);
        Set(card, "NutriscoreParent", nutriscore);
        Set(card, "NutriscoreImage", Image("NutriscoreImage", nutriscore.transform, 0, 0, "Nutriscore"));
        var double_icon = Details("DoubleIconDetails", t);
        Set(card, "DoubleIconParent", double_icon);
        Set(card, "IconLeftImage", Image("IconLeft", double_icon.transform, -40, 0, "IconLeft"));
        Set(card, "IconRightImage", Image("IconRight", double_icon.transform, 40, 0, "IconRight"));

        Host.MakePrefab(card.gameObject);
        return card;
    }

    private static GameObject Details(string name, Transform card)
    {
        var details = Ui(name, card, 0, 0);
        details.SetActive(false);
        return details;
    }

    private static FoodItem FoodItemPrefab()
    {
        var cell = new GameObject("FoodItemCell");
        cell.layer = LayerMask.NameToLayer("FoodItem");
        cell.AddComponent<BoxCollider>().size = Vector3.one;
        var cell_visuals = new GameObject("Visuals");
        cell_visuals.transform.SetParent(cell.transform);
        cell_visuals.AddComponent<SpriteRenderer>().sprite = new Sprite("FoodItemCell");
        // The cell is completed and made a prefab first, because the food item prefab below refers
        // to its FoodItemCell.
        Set(cell.AddComponent<FoodItemCell>(), "VisualsParent", cell_visuals);
        Host.MakePrefab(cell);

        var item = new GameObject("FoodItem");
        var illustration = new GameObject("Illustration");
        illustration.transform.SetParent(item.transform);
        var food_item = item.AddComponent<FoodItem>();
        Set(food_item, "FoodItemCellPrefab", cell.GetComponent<FoodItemCell>());
        Set(food_item, "IllustrationRenderer", illustration.AddComponent<SpriteRenderer>());
        Host.MakePrefab(item);
        return food_item;
    }

    private static GameObject Separation(string name)
    {
        var separation = new GameObject(name);
        separation.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        Host.MakePrefab(separation);
        return separation;
    }

    private static void Cell(string name, Transform parent, Vector3 position, GridCellType type, Vector3 center, Vector3 size)
    {
        var cell = new GameObject(name);
        // Cells go on the "Grid" layer, while food item cells use "FoodItem", which keeps the two
        // apart by layer.
        cell.layer = LayerMask.NameToLayer("Grid");
        cell.transform.SetParent(parent);
        cell.transform.position = position;
        var grid_cell = cell.AddComponent<GridCell>();
        Set(grid_cell, "CellType", type);
        // The collider is looked up, not added here, so one must already exist once GridCell is on
        // the object.
        var box = cell.GetComponent<BoxCollider>();
        box.center = center;
        box.size = size;
    }

    // Building blocks

    private static void Set(object target, string member, object value) => Host.SetSerialized(target, member, value);

    private static T Add<T>(string name, Transform parent) where T : Component
    {
        var game_object = new GameObject(name);
        // A null parent leaves the object at the scene root.
        game_object.transform.SetParent(parent);
        return game_object.AddComponent<T>();
    }

    private static T Data<T>(string key_member, object key, string sprite_member, Sprite sprite) where T : new()
    {
        // Requires a public parameterless constructor; used for the plain data entries rather than
        // components.
        var data = new T();
        Set(data, key_member, key);
        Set(data, sprite_member, sprite);
        return data;
    }

    private static AudioAsset_ScriptableObject Sound(string name, float seconds, AudioMixerGroupType group, bool loop = false)
    {
        var asset = ScriptableObject.CreateInstance<AudioAsset_ScriptableObject>();
        asset.name = name;
        // Each sound asset holds a single clip of the given length, named after the asset.
        asset.audioClips = new[] { new AudioClip(name, seconds) };
        asset.mixerGroupType = group;
        asset.loop = loop;
        return asset;
    }

    /// <summary>A UI object at a screen position (local to its parent, which sits at the origin).</summary>
    private static GameObject Ui(string name, Transform parent, float x, float y)
    {
        // Creating with RectTransform up front makes the object a UI element; localPosition is set
        // after parenting, so x and y are relative to the parent.
        var game_object = new GameObject(name, typeof(RectTransform));
        game_object.transform.SetParent(parent);
        game_object.transform.localPosition = new Vector3(x, y, 0);
        return game_object;
    }

    private static Transform Canvas(string name, Transform parent)
    {
        var canvas = Ui(name, parent, 0, 0);
        // Overlay mode makes the UI coordinates screen pixels; the raycaster lets the canvas's UI
        // receive pointer raycasts.
        canvas.AddComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
        canvas.AddComponent<GraphicRaycaster>();
        return canvas.transform;
    }

    private static T Panel<T>(string name, Transform parent, bool is_shown_at_start) where T : FullInterfaceBase
    {
        var panel = Ui(name, parent, 0, 0);
        var full_interface = panel.AddComponent<T>();
        // Passes the panel's initial visibility to the FullInterfaceBase member IsShownAtStart.
        Set(full_interface, "IsShownAtStart", is_shown_at_start);
        return full_interface;
    }

    private static void Back(GameObject panel, string button_name)
    {
        Set(panel.AddComponent<BackButtonInterface>(), "BackButton", Button(button_name, panel.transform, 100, 1000));
    }

    /// <summary>Images get a size only where they must catch clicks (the popup background).</summary>
    private static Image Image(string name, Transform parent, float x, float y, string sprite, float width = 0, float height = 0)
    {
        var image = Ui(name, parent, x, y).AddComponent<Image>();
        image.sprite = new Sprite(sprite);
        // Width and height default to 0, so most images get a zero-sized rect.
        image.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        return image;
    }

    private static Button Button(string name, Transform parent, float x, float y)
    {
        // Each button is an image with a "Button" sprite plus a Button on the same object, which
        // is why Game.Show lists them as buttons rather than images.
        return Image(name, parent, x, y, "Button").gameObject.AddComponent<Button>();
    }

    private static TMP_Text Text(string name, Transform parent, float x, float y, string text = "")
    {
        var label = Ui(name, parent, x, y).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    private static Localize Localized(string name, Transform parent, float x, float y)
    {
        // Localize is added on top of a TextMeshPro label, so the localized text has a label on
        // the same object.
        return Text(name, parent, x, y).gameObject.AddComponent<Localize>();
    }

    private static Slider Slider(string name, Transform parent, float y)
    {
        // Sliders are horizontally centred at x = 960; only their height varies.
        return Ui(name, parent, 960, y).AddComponent<Slider>();
    }
}
