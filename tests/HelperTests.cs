/*
 * Checks small helpers and UI components against the stub engine. Each test builds GameObjects in
 * code, advances frames with Host.Step or Host.Run, and reads back text, transforms, active flags,
 * callback counts or logged errors. Private serialized fields are set through Host.SetSerialized,
 * and LocalizationManager's static term table is edited by reflection, then restored.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;
using Xunit;

public class HelperTests
{
    /// <summary>
    /// Empty subclasses, so the tests can add these base types as components of their own.
    /// </summary>
    private sealed class Crate : PoolableObject { }

    private sealed class Panel : FullInterfaceBase { }

    /// <summary>
    /// xUnit creates a new instance for each test, so each test starts from a reset world.
    /// </summary>
    public HelperTests() => Host.Reset();

    /// <summary>
    /// Relies on Vector3's approximate ==, and puts both values in the failure message.
    /// </summary>
    private static void Near(Vector3 expected, Vector3 actual) => Assert.True(expected == actual, $"{expected} != {actual}");

    /// <summary>
    /// The parent is set before the world position, so x and y stay world coordinates whatever the
    /// parent's transform is.
    /// </summary>
    private static GameObject Ui(Transform parent = null, float x = 0f, float y = 0f)
    {
        var game_object = new GameObject("Ui", typeof(RectTransform));
        game_object.transform.SetParent(parent);
        game_object.transform.position = new Vector3(x, y);
        return game_object;
    }

    /// <summary>
    /// Deactivated at once, so components added afterwards get no Awake or OnEnable until
    /// SetActive(true), and their fields can be set first.
    /// </summary>
    private static GameObject Inactive(string name)
    {
        var game_object = new GameObject(name);
        game_object.SetActive(false);
        return game_object;
    }

    /// <summary>
    /// Adds a 50 by 50 Image at (x, y), which is a raycast target by default, so the pointer has
    /// something to hit.
    /// </summary>
    private static void Hit(Transform parent, float x, float y) =>
        ((RectTransform)Ui(parent, x, y).AddComponent<Image>().transform).sizeDelta = new Vector2(50, 50);

    private static MathHelper.WeightedItem<string> Weighted(float weight, string item) => new() { weight = weight, item = item };

    /// <summary>
    /// The markup TMPFormatter is expected to make from a ##id#text## marker: a link with that id
    /// around the text, followed by a keyword icon.
    /// </summary>
    private static string Link(string id, string text) =>
        $"<$?><link=\"{id}\">{text}</link> <sprite name=\"sp_KeyWordIcon\" color=#3443BA></$?>";

    [Fact]
    public void MathHelper_computes()
    {
        // Maps 2, the middle of 1..3, onto 10..20, which gives 15.
        Assert.Equal(15f, 2f.Map(1f, 3f, 10f, 20f));
        // Loop wraps over both ends: -1 becomes 3 and 4 becomes 0.
        Assert.Equal(3, (-1).Loop(0, 3));
        Assert.Equal(0, 4.Loop(0, 3));
        // 0b1010_0001 has bits 0, 5 and 7 set, which gives three indices.
        Assert.Equal(new[] { 0, 5, 7 }, MathHelper.GetFlagIndices(0b1010_0001));
        Assert.Equal(3, MathHelper.GetFlagIndicesCount(0b1010_0001));
        var list = new List<int> { 1, 2, 3, 4, 5 };
        list.Shuffle();
        // Shuffle may change the order but keeps every item.
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, list.OrderBy(i => i));
        // The mean of (0,0,0), (2,4,6) and (4,2,0) is (6/3, 6/3, 6/3), which is (2,2,2).
        Near(new Vector3(2, 2, 2), MathHelper.AverageOfPoints(new[] { Vector3.zero, new Vector3(2, 4, 6), new Vector3(4, 2) }));
        Vector3 start = Vector3.zero, end = new Vector3(10, 0);
        Near(new Vector3(5, 0), MathHelper.ClosestPointOnSegment(new Vector3(5, 5), start, end));
        // (-3, 1) lies before the segment's start, so the closest point is clamped to the start.
        Near(start, MathHelper.ClosestPointOnSegment(new Vector3(-3, 1), start, end));
        // Halfway, the straight line is at (2, 1), and adding the height 3 gives (2, 4).
        Near(new Vector3(2, 4), MathHelper.Parabola(start, new Vector3(4, 2), 3f, 0.5f));
        var weighted = new[] { Weighted(3f, "heavy"), Weighted(1f, "light") };
        // Weights of 3 and 1 give "heavy" about 750 times in 1000 draws, and 700 to 800 is
        // accepted.
        Assert.InRange(Enumerable.Range(0, 1000).Count(_ => MathHelper.GetRandomItemInWeightedList(weighted) == "heavy"), 700, 800);
    }

    [Fact]
    public void TMPFormatter_tags()
    {
        var label = Ui().AddComponent<TextMeshProUGUI>();
        label.text = "++fresh++ --far-- %%drag%% ##Seasonality#seasons## ##Nutriscore#score##";
        label.gameObject.AddComponent<TMPFormatter>();
        Host.Step();
        // Each ++, -- and %% pair becomes a <$+>, <$-> or <$%> tag, and each ##id#text## becomes a
        // link built as Link builds it.
        Assert.Equal($"<$+>fresh</$+> <$->far</$-> <$%>drag</$%> {Link("Seasonality", "seasons")} {Link("Nutriscore", "score")}", label.text);
    }

    [Fact]
    public void TMPHelper_signs()
    {
        var label = Ui().AddComponent<TextMeshProUGUI>();
        // Zero gets a plus sign as well, so 0 gives +0.
        Assert.Equal(new[] { "+0", "+3", "-2" }, new[] { 0, 3, -2 }.Select(value =>
        {
            TMPHelper.SetSignedTextValue(label, value);
            return label.text;
        }));
    }

    [Fact]
    public void Timer_counts()
    {
        var timer = new Timer();
        int ended = 0;
        timer.TimerEnded += () => ended++;
        timer.StartTimer(1f, true);
        // With true the time falls: 1 − 0.25 = 0.75, and the paused update that follows leaves it
        // there.
        timer.UpdateTimer(0.25f);
        timer.SetPauseTimer(true);
        timer.UpdateTimer(0.25f);
        Assert.Equal(0.75f, timer.currentTime);
        timer.SetPauseTimer(false);
        // 0.75 more brings it to 0 and raises TimerEnded once.
        timer.UpdateTimer(0.75f);
        Assert.Equal(1, ended);
        // After the end, further updates keep it at 0 and raise nothing more.
        timer.UpdateTimer(1f);
        Assert.Equal(0f, timer.currentTime);
        Assert.Equal(1, ended);
        // With false the same updates add instead: 2 + 0.5 = 2.5.
        timer.StartTimer(2f, false);
        timer.UpdateTimer(0.5f);
        Assert.Equal(2.5f, timer.currentTime);
    }

    [Fact]
    public void LocalizedTMP_variants_and_formats()
    {
        // The table has no gendered or counted term: one is added in memory.
        var terms = (Dictionary<string, List<string>>)typeof(LocalizationManager)
            .GetField("_terms", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        terms["Test/Pear_Feminine_Plural"] = new List<string> { "", "{0} pears" };
        try
        {
            var label = Ui().AddComponent<TextMeshProUGUI>();
            var localized = new LocalizedTMP { text = label, localizationPath = "Test/Pear" };
            // The variant picks the term with the _Feminine_Plural suffix, and with no argument
            // the {0} is left as it is.
            localized.UpdateText(GenderAndNumber.FemininePlural);
            Assert.Equal("{0} pears", label.text);
            // The argument is put into {0}, so "3" gives "3 pears".
            localized.UpdateText("3", GenderAndNumber.FemininePlural);
            Assert.Equal("3 pears", label.text);
            // Without a variant the plain path has no term here, and the label becomes empty.
            localized.UpdateText();
            Assert.Equal("", label.text);
            localized.localizationPath = "Products/Apple";
            // The translated term goes into the pattern, so Apple becomes <b>Apple</b>.
            localized.UpdateTextWithFormat("<b>{0}</b>");
            Assert.Equal("<b>Apple</b>", label.text);
        }
        finally
        {
            // Removes the added term so the shared static table is left as it was for other tests.
            terms.Remove("Test/Pear_Feminine_Plural");
        }
    }

    [Fact]
    public void TransformHelper_resets()
    {
        var parent = new GameObject("Parent").transform;
        parent.localScale = new Vector3(2f, 4f, 0.5f);
        parent.rotation = Quaternion.Euler(0f, 0f, 90f);
        var child = new GameObject("Child").transform;
        child.SetParent(parent);
        child.localScale = new Vector3(3f, 1f, 1f);
        child.localRotation = Quaternion.Euler(30f, 0f, 0f);
        // ResetRotation has to cancel the parent's z rotation and the child's own x rotation.
        child.ResetRotation();
        Assert.True(child.rotation == Quaternion.identity, child.rotation.ToString());
        // The stub's lossyScale is a per-axis product, so a world scale of one means the child's
        // local scale became (0.5, 0.25, 2), the inverse of the parent's (2, 4, 0.5).
        Near(Vector3.one, child.lossyScale);
    }

    [Fact]
    public void UIHelper_walks_children()
    {
        // No layout engine here: only the walk, through a non-UI child, can fail.
        var plain = new GameObject("Plain").transform;
        plain.SetParent(Ui().transform);
        Ui(plain);
        // There is no assertion, so the test fails only if this call throws.
        UIHelper.RebuildAllChildrenLayouts(plain.parent);
    }

    [Fact]
    public void EventSystemHelper_blocking()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        bool Blocks(float x, float y) => EventSystemHelper.IsScreenPositionOnBlockingCursorUI(new Vector2(x, y));
        Transform MakeCanvas(RenderMode mode)
        {
            var canvas = Ui();
            canvas.AddComponent<Canvas>().renderMode = mode;
            canvas.AddComponent<GraphicRaycaster>();
            return canvas.transform;
        }
        // Nothing has been created yet, so nothing blocks.
        Assert.False(Blocks(100, 100));
        Hit(MakeCanvas(RenderMode.ScreenSpaceOverlay), 100, 100);
        var world = MakeCanvas(RenderMode.ScreenSpaceCamera);
        Hit(Ui(world).AddComponent<Button>().transform, 500, 500);
        Hit(world, 800, 800);
        // (110, 90) hits the image on the overlay canvas and (500, 510) hits the image under a
        // Button on the camera canvas, and both block. The plain image on the camera canvas at
        // (800, 800) does not block.
        Assert.Equal(new[] { true, true, false }, new[] { Blocks(110, 90), Blocks(500, 510), Blocks(800, 800) });
    }

    [Fact]
    public void TargetFollower_follows()
    {
        var follower = new GameObject("Follower").AddComponent<TargetFollower>();
        follower.xTarget = Ui(null, 1, 10).transform;
        follower.yTarget = Ui(null, 2, 20).transform;
        follower.zTarget = new GameObject { transform = { position = new Vector3(3, 30, 300) } }.transform;
        Host.Step();
        // Each axis comes from its own target: x from the first (1), y from the second (20) and z
        // from the third (300).
        Near(new Vector3(1, 20, 300), follower.transform.position);
    }

    [Fact]
    public void TriggerEventSender_enter_exit()
    {
        var sensor = new GameObject("Sensor");
        sensor.AddComponent<BoxCollider>().isTrigger = true;
        var sender = sensor.AddComponent<TriggerEventSender>();
        Collider entered = null, exited = null;
        sender.TriggerEnter += other => entered = other;
        sender.TriggerExit += other => exited = other;
        var visitor = new GameObject("Visitor").AddComponent<BoxCollider>();
        visitor.transform.position = new Vector3(0.5f, 0);
        // Overlap is checked during a frame: at x = 0.5 the visitor counts as inside the trigger,
        // and the exit event has not fired yet.
        Host.Step();
        Assert.Same(visitor, entered);
        Assert.Null(exited);
        visitor.transform.position = new Vector3(5, 0);
        // At x = 5 the visitor counts as outside, and the exit event passes the same collider.
        Host.Step();
        Assert.Same(visitor, exited);
    }

    [Fact]
    public void ConfirmationPopUp_shows_hides()
    {
        var popup = Ui().AddComponent<ConfirmationPopUpInterface>();
        popup.yesButton = Ui(popup.transform).AddComponent<Button>();
        popup.noButton = Ui(popup.transform).AddComponent<Button>();
        Host.Step();
        // The first frame hides the popup before anything displays it.
        Assert.False(popup.gameObject.activeSelf);
        foreach (var button in new[] { popup.yesButton, popup.noButton })
        {
            // Both buttons are tried in turn, each after a fresh Display, and null is passed as
            // the second argument.
            popup.Display(ConfirmationPopUpInterface.PopUpType.CancelAllTasks, null);
            Assert.True(popup.gameObject.activeSelf);
            button.OnPointerClick(null);
            Assert.False(popup.gameObject.activeSelf);
        }
    }

    [Fact]
    public void FullInterface_initialized_at_start_then_hidden()
    {
        var game_object = Inactive("Panel");
        var panel = game_object.AddComponent<Panel>();
        // The object is still inactive, so both flags are in place before the panel gets any Awake
        // or OnEnable.
        Host.SetSerialized(panel, "IsShownAtStart", false);
        Host.SetSerialized(panel, "IsInitializedAtStart", true);
        game_object.SetActive(true);
        // It is still active right after SetActive, and the hiding waits for the next Host.Step.
        Assert.True(game_object.activeSelf);
        Host.Step();
        Assert.False(game_object.activeSelf);
        panel.Show();
        Host.Step();
        Assert.True(game_object.activeSelf);
    }

    [Fact]
    public void ToggleInterface_clicked()
    {
        var toggle = Ui().AddComponent<ToggleInterface>();
        var button = toggle.gameObject.AddComponent<Button>();
        Host.SetSerialized(toggle, "LinkedButton", button);
        int clicks = 0;
        toggle.Clicked += () => clicks++;
        Host.Step();
        button.OnPointerClick(null);
        // One click raises Clicked exactly once.
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void CheckBoxInterface_check_mark()
    {
        var box = Ui().AddComponent<CheckBoxInterface>();
        box.checkMarkImage = Ui(box.transform).AddComponent<Image>();
        // No frame is run, so SetSelected sets the check mark's active flag directly.
        box.SetSelected(false);
        Assert.False(box.checkMarkImage.gameObject.activeSelf);
        box.SetSelected(true);
        Assert.True(box.checkMarkImage.gameObject.activeSelf);
    }

    [Fact]
    public void PercentagePortions_highlight()
    {
        var controller = Ui().AddComponent<PercentagePortionControllerInterface>();
        var scroll = controller.gameObject.AddComponent<ScrollRect>();
        Host.SetSerialized(controller, "ScrollRectReference", scroll);
        // The limits sit at x = 100 and x = 500.
        Host.SetSerialized(controller, "LeftLimit", Ui(null, 100).transform);
        Host.SetSerialized(controller, "RightLimit", Ui(null, 500).transform);
        // The linked panels sit at x = 50, 300 and 700, and only 300 lies between the limits.
        var portions = new[] { 50f, 300f, 700f }.Select(x =>
        {
            var portion = Ui(controller.transform).AddComponent<PercentagePortionInterface>();
            Host.SetSerialized(portion, "LinkedPanel", Ui(portion.transform, x).transform);
            Host.SetSerialized(portion, "HighlightImage", Ui(portion.transform).AddComponent<Image>());
            return portion;
        }).ToArray();
        // includeInactive is true so a hidden highlight is still found, and index 0 is the
        // HighlightImage because the LinkedPanel object has no Image.
        bool[] Highlighted() => portions.Select(p => p.GetComponentsInChildren<Image>(true)[0].gameObject.activeSelf).ToArray();
        // Runs a few frames so the controller has started and updated before the first check.
        Host.Run(2f / 60f);
        Assert.Equal(new[] { false, true, false }, Highlighted());
        portions[0].LinkedPanel.position = new Vector3(200, 0);
        // The stub ScrollRect fires onValueChanged only when the position changes, here from (0,
        // 0) to (0, 1). The new highlight shows without a frame, so it is recomputed from this
        // event.
        scroll.normalizedPosition = new Vector2(0f, 1f);
        Assert.Equal(new[] { true, true, false }, Highlighted());
    }

    [Fact]
    public void AddressablesHelper_waits()
    {
        var handles = new List<AsyncOperationHandle<int>>();
        bool loaded = false, finished = false;
        IEnumerator Wait()
        {
            yield return AddressablesHelper.WaitForHandles(handles);
            finished = true;
        }
        new GameObject("Runner").AddComponent<AddressablesHelper>().StartCoroutine(Wait());
        Host.Run(0.1f);
        // An empty list has not ended the wait within 0.1 s.
        Assert.False(finished);
        handles.Add(new AsyncOperationHandle<int>(() => loaded));
        Host.Run(0.1f);
        // The handle added after the wait began holds the wait while it is not done, so the helper
        // keeps reading the list.
        Assert.False(finished);
        loaded = true;
        Host.Step();
        // One frame after the handle reports done, the coroutine continues.
        Assert.True(finished);
    }

    [Fact]
    public void OnGUIHelpers_large_text() => Assert.Equal(30, OnGUIHelpers.LargeTextStyle.fontSize);

    [Fact]
    public void PoolableLineRenderer_style()
    {
        var game_object = Inactive("Line");
        game_object.AddComponent<LineRenderer>();
        var line = game_object.AddComponent<PoolableLineRenderer>();
        line.dottedMaterial = new Material("Dotted");
        line.dashedMaterial = new Material("Dashed");
        // All fields are set while the object is inactive, so the renderer's setup on activation
        // already sees both materials.
        game_object.SetActive(true);
        Assert.Equal(2, line.lineRenderer.positionCount);
        Assert.Equal("Dotted", line.lineRenderer.material.name);
        line.SetDottedMaterial(false);
        Assert.Equal("Dashed", line.lineRenderer.material.name);
        line.SetDottedMaterial(true);
        Assert.Equal("Dotted", line.lineRenderer.material.name);
    }

    [Fact]
    public void ObjectPoolingManager_lazy_and_foreign()
    {
        var pools = Inactive("Pools");
        var manager = pools.AddComponent<ObjectPoolingManager>();
        // No pools are described up front, so the pool for the crate prefab must be made on first
        // Get.
        manager.poolablePrefab = new PoolableDescription[0];
        pools.SetActive(true);
        var prefab = Inactive("Crate").AddComponent<Crate>();
        Host.MakePrefab(prefab.gameObject);
        var first = manager.Get(prefab, new Vector3(1, 2, 3));
        Assert.True(first.gameObject.activeInHierarchy);
        Near(new Vector3(1, 2, 3), first.transform.position);
        manager.Put(first);
        Assert.False(first.gameObject.activeSelf);
        // The crate that was put back is handed out again rather than a new copy.
        Assert.Same(first, manager.Get(prefab, Vector3.zero));
        var stranger = new GameObject("Stranger").AddComponent<Crate>();
        // This crate comes from no pool, so Put logs an error naming it.
        manager.Put(stranger);
        Assert.Contains("No pool for object: Stranger", Host.Errors);
        Host.Step();
        // With Unity-style equality, == null is true for a destroyed object, so the stranger was
        // destroyed by the end of the frame.
        Assert.True(stranger == null);
    }
}
