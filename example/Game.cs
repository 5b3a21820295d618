/*
 * Turns typed command lines into player input on the running scenes and prints text views of what
 * is on screen. Execute checks the argument count and hands the words to one handler. Handlers
 * locate components by their visible name through Find, Visible and IsVisible. They act by
 * invoking button listeners, pointer handlers, slider values or Host mouse and key input, then
 * advance time with Host.Run so the effects can play. Show labels duplicates with the same
 * "Name#n" scheme that Find accepts, so a printed label can be typed back as a command argument.
 * Boot must run before any command.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The player's side: typed commands turned into clicks, drags and keys, each followed by enough
/// frames for its effect. Objects are named by their GameObject name ("(Clone)" left out); when
/// several visible objects share a name, "Name#2" picks the second in hierarchy order.
/// </summary>
public static class Game
{
    /// <summary>
    /// Printed for an unknown command, a missing argument, a number that does not parse, or a key
    /// state other than down or up.
    /// </summary>
    private const string Usage = "commands: click <name>, clicktext <name> <character index>, drag <x1> <y1> <x2> <y2>, " +
                                 "key <name> down|up, slider <name> <0..1>, wait <seconds>, show, grid, quit";

    public static void Boot()
    {
        // Scene builders must be registered before LoadScene asks for "Bootstrap". The two seconds
        // that follow let the boot scene's managers run before the first command.
        Scenes.Register();
        SceneManager.LoadScene("Bootstrap");
        Host.Run(2);
    }

    public static void Execute(string command_line, TextWriter output)
    {
        // RemoveEmptyEntries absorbs repeated spaces, so a blank or all-space line yields no words
        // and is ignored without output.
        string[] words = command_line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }

        // Counts exclude the command word, so one argument is missing whenever words.Length <=
        // count. For example, "drag 1 2 3" has 4 words against a count of 4 and prints usage.
        // Show, grid and quit are absent from the table and ignore any extra words.
        var argument_counts = new Dictionary<string, int> { ["click"] = 1, ["clicktext"] = 2, ["drag"] = 4, ["key"] = 2, ["slider"] = 2, ["wait"] = 1 };
        if (argument_counts.TryGetValue(words[0], out int argument_count) && words.Length <= argument_count)
        {
            output.WriteLine(Usage);
            return;
        }

        // Only FormatException is caught: a non-numeric argument, or a non-numeric "#n" suffix
        // parsed inside Find, prints usage instead of ending the session.
        try
        {
            switch (words[0])
            {
                case "click": Click(words[1], output); break;
                case "clicktext": ClickText(words[1], int.Parse(words[2], CultureInfo.InvariantCulture), output); break;
                case "drag": Drag(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4])); break;
                case "key": Key(words[1], words[2], output); break;
                case "slider": MoveSlider(words[1], Number(words[2]), output); break;
                // Unlike click, wait advances the given number of seconds and does not poll for
                // scene transitions.
                case "wait": Host.Run(Number(words[1])); break;
                case "show": Show(output); break;
                case "grid": ShowGrid(output); break;
                case "quit": Application.Quit(); break;
                default: output.WriteLine(Usage); break;
            }
        }
        catch (FormatException)
        {
            output.WriteLine(Usage);
        }
    }

    private static void Click(string name, TextWriter output)
    {
        Button button = Find<Button>(name);
        if (!button)
        {
            output.WriteLine($"{name} not found");
            return;
        }

        // A disabled button is reported rather than invoked, because onClick.Invoke would run its
        // listeners regardless of interactable.
        if (!button.interactable)
        {
            output.WriteLine($"{name} is disabled");
            return;
        }

        // Listeners run directly, with no pointer raycast, so an overlay covering the button does
        // not block the click. Settle then waits out fades and any level load the click started.
        button.onClick.Invoke();
        Settle();
    }

    /// <summary>A pointer click on one character: the stand-in lays text out one unit a character.</summary>
    private static void ClickText(string name, int character_index, TextWriter output)
    {
        TMP_Text text = Find<TMP_Text>(name);
        if (!text)
        {
            output.WriteLine($"{name} not found");
            return;
        }

        Vector3 origin = text.transform.position;
        // The pointer lands half a unit into the character's cell: index 3 on text whose transform
        // sits at x = 100 gives x = 103.5.
        var event_data = new PointerEventData(EventSystem.current) { position = new Vector2(origin.x + character_index + 0.5f, origin.y) };
        // Each enabled IPointerClickHandler on the text's own object receives the same event; no
        // raycast or bubbling to parents takes place.
        foreach (MonoBehaviour behaviour in text.GetComponents<MonoBehaviour>())
        {
            if (behaviour.enabled && behaviour is IPointerClickHandler handler)
            {
                handler.OnPointerClick(event_data);
            }
        }
        Settle();
    }

    private static void Drag(float x1, float y1, float x2, float y2)
    {
        const int steps = 5;
        // The mouse is moved and a step taken before the press, so the press is registered at the
        // start point rather than wherever the mouse was.
        Host.MoveMouse(new Vector2(x1, y1));
        Host.Step();
        Host.SetMouseButton(true);
        Host.Step();
        // Five intermediate positions are sent. From (0, 0) to (10, 0) they are x = 2, 4, 6, 8,
        // 10, the last being the exact end point before release.
        for (int i = 1; i <= steps; i++)
        {
            Host.MoveMouse(new Vector2(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps));
            Host.Step();
        }
        Host.SetMouseButton(false);
        Host.Step();
        Host.Run(0.5f);
    }

    private static void Key(string key_name, string state, TextWriter output)
    {
        // The state is checked before SetKey, so a misspelled state leaves the key untouched.
        if (state != "down" && state != "up")
        {
            output.WriteLine(Usage);
            return;
        }

        // The cheat panel's fade restarts every frame, so it takes a while to settle.
        Host.SetKey(key_name, state == "down");
        Host.Run(2f);
    }

    private static void MoveSlider(string name, float value, TextWriter output)
    {
        Slider slider = Find<Slider>(name);
        if (!slider)
        {
            output.WriteLine($"{name} not found");
            return;
        }

        // Clamp01 keeps the value in 0..1: 1.5 becomes 1, and -0.2 becomes 0. Setting the Slider
        // value property raises its onValueChanged listeners when the value changes.
        slider.value = Mathf.Clamp01(value);
        Host.Run(0.5f);
    }

    /// <summary>
    /// Runs long enough for fades, card flips and star animations; a level load keeps stepping
    /// until the black transition and the loading screen are gone, then lets the intro show.
    /// </summary>
    private static void Settle()
    {
        // The first 2.5 seconds always run. Polling then continues in 0.1 second steps for at most
        // about 10 seconds while a transition is showing. The extra second runs only when the poll
        // actually saw one.
        Host.Run(2.5f);
        bool was_loading = false;
        for (float waited = 0; waited < 10 && IsTransitioning(); waited += 0.1f)
        {
            was_loading = true;
            Host.Run(0.1f);
        }

        if (was_loading)
        {
            Host.Run(1f);
        }
    }

    private static bool IsTransitioning()
    {
        TransitionManager transition = TransitionManager.Instance;
        // Either canvas group above zero alpha counts as transitioning; with no TransitionManager
        // instance, nothing is considered to be loading.
        return transition && (transition.TransitionCanvasGroup.alpha > 0 || transition.LoadingScreenCanvasGroup.alpha > 0);
    }

    private static void Show(TextWriter output)
    {
        // Collected once per type so that Label numbers duplicates among visible components of
        // that type, the same set Find searches.
        Button[] buttons = Visible<Button>();
        TMP_Text[] texts = Visible<TMP_Text>();
        Image[] images = Visible<Image>();
        Slider[] sliders = Visible<Slider>();
        // Every visible transform is printed. A Button wins over the Image on the same object
        // (Scenes builds every button on an image), while text and slider lines are added
        // independently.
        foreach (Transform transform in Object.FindObjectsOfType<Transform>().Where(t => IsVisible(t.gameObject)))
        {
            GameObject game_object = transform.gameObject;
            Button button = game_object.GetComponent<Button>();
            Image image = game_object.GetComponent<Image>();
            TMP_Text text = game_object.GetComponent<TMP_Text>();
            Slider slider = game_object.GetComponent<Slider>();
            if (button)
            {
                output.WriteLine($"{Label(button, buttons)} [button{(button.interactable ? "" : ", disabled")}]");
            }
            else if (image)
            {
                output.WriteLine($"{Label(image, images)} [image {(image.sprite ? image.sprite.name : "none")}]");
            }

            if (text)
            {
                // Newlines are flattened so each object stays on one output line; null text prints
                // as empty.
                output.WriteLine($"{Label(text, texts)}: {text.text?.Replace('\n', ' ')}");
            }

            if (slider)
            {
                // Two decimals with invariant culture: 0.5 prints as "0.50" whatever the machine
                // locale.
                output.WriteLine($"{Label(slider, sliders)} [slider {slider.value.ToString("0.00", CultureInfo.InvariantCulture)}]");
            }
        }
    }

    private static void ShowGrid(TextWriter output)
    {
        // FindObjectsOfType returns cells in no row order, so rows are regrouped by GridPosition
        // below.
        GridCell[] cells = Object.FindObjectsOfType<GridCell>();
        if (cells.Length == 0)
        {
            output.WriteLine("no grid in this scene");
            return;
        }

        // Only Default cells form the grid: rows are grouped by y ascending, and cells within a
        // row are ordered by x.
        foreach (IGrouping<int, GridCell> row in cells.Where(c => c.CellType == GridCellType.Default)
                     .GroupBy(c => c.GridPosition.y).OrderBy(r => r.Key))
        {
            // Padding each name to 9 characters keeps columns aligned; TrimEnd drops the padding
            // after the last cell.
            output.WriteLine(string.Join(" ", row.OrderBy(c => c.GridPosition.x).Select(c => ItemName(c).PadRight(9))).TrimEnd());
        }

        // Holder cells are listed on their own lines after the grid rows.
        foreach (GridCell holder in cells.Where(c => c.CellType == GridCellType.Holder))
        {
            output.WriteLine("holder: " + ItemName(holder));
        }
    }

    private static string ItemName(GridCell cell)
    {
        // An empty cell prints "."; a filled one prints its food's localization key.
        return cell.PlacedFoodItem ? cell.PlacedFoodItem.LinkedFoodItemData.FoodItemScriptable.LocalizationKey : ".";
    }

    private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// "(Clone)" is removed wherever it appears, so instantiated prefabs answer to the prefab's
    /// name.
    /// </summary>
    private static string NameOf(Component component) => component.gameObject.name.Replace("(Clone)", "");

    /// <summary>
    /// What the player can see: active, not scaled to nothing (hidden score stars, a card mid-flip),
    /// not a transparent image, and not under a fully transparent canvas group.
    /// </summary>
    private static bool IsVisible(GameObject game_object)
    {
        // lossyScale includes every parent's scale, so an object under a parent scaled to zero
        // counts as hidden too.
        Vector3 scale = game_object.transform.lossyScale;
        Image image = game_object.GetComponent<Image>();
        if (Mathf.Abs(scale.x) < 0.001f || Mathf.Abs(scale.y) < 0.001f || (image && image.color.a < 0.01f))
        {
            return false;
        }

        // Walks from the object up to the root; one nearly transparent canvas group anywhere above
        // hides the whole subtree.
        for (Transform t = game_object.transform; t; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group && group.alpha < 0.01f)
            {
                return false;
            }
        }
        return true;
    }

    private static T[] Visible<T>() where T : Component
    {
        return Object.FindObjectsOfType<T>().Where(c => IsVisible(c.gameObject)).ToArray();
    }

    private static T Find<T>(string name) where T : Component
    {
        // "Card#2" splits into "Card" and "2", giving ordinal 2 and Skip(1). A name without '#'
        // takes the first match, and an ordinal past the last match returns null, which callers
        // report as not found.
        string[] parts = name.Split('#');
        int ordinal = parts.Length > 1 ? int.Parse(parts[1], CultureInfo.InvariantCulture) : 1;
        return Visible<T>().Where(c => NameOf(c) == parts[0]).Skip(ordinal - 1).FirstOrDefault();
    }

    private static string Label<T>(T component, IEnumerable<T> all) where T : Component
    {
        List<T> same_name = all.Where(c => NameOf(c) == NameOf(component)).ToList();
        // IndexOf gives a 1-based position among same-named visible components of one type; a
        // unique name is printed bare.
        return same_name.Count > 1 ? $"{NameOf(component)}#{same_name.IndexOf(component) + 1}" : NameOf(component);
    }
}
