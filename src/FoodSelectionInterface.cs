/*
 * Shows the food choice screen during GamePhase.FoodSelection and fills it with one card for each
 * food item of the current step, in shuffled order. ToggleDetails flips every card in a staggered
 * animation and swaps its face at the midpoint. _areDetailsActive holds the face that all cards
 * show. _cardAreFlipping blocks a new toggle until a coroutine has waited out the whole stagger.
 */
using DG.Tweening;
using NaughtyAttributes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FoodSelectionInterface : FullInterfaceBase
{
    [field: SerializeField, Tooltip("Prefab of the food item card to instantiate for each food item during the selection")]
    private FoodItemCardInterface FoodItemCardPrefab { get; set; }

    [field: SerializeField, Tooltip("The parent transform where the food item cards will be instantiated")]
    private Transform FoodItemCardParent { get; set; }

    /// <summary>
    /// Split evenly between shrinking the card to zero width and growing it back.
    /// </summary>
    [SerializeField, Tooltip("Total time (seconds) to flip one card (full back-and-forth)")]
    private float CardFlipDuration = 0.4f;

    [SerializeField, Tooltip("Curve used for the flip animation")]
    private AnimationCurve CardFlipAnimationCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);

    /// <summary>
    /// Card i starts after i times this delay, so the third card (i = 2) starts 0.12 s in.
    /// </summary>
    [SerializeField, Tooltip("Delay (seconds) between start times of successive card flips")]
    private float CardFlipDelay = 0.06f;
    
    /// <summary>
    /// Kept in the shuffled display order, and the index sets each card's flip delay.
    /// </summary>
    private readonly List<FoodItemCardInterface> _currentFoodItems = new List<FoodItemCardInterface>();

    /// <summary>
    /// Starts true, so cards show details unless Populate finds that its first three items have no
    /// detail type.
    /// </summary>
    private bool _areDetailsActive = true;
    private bool _cardAreFlipping;

    protected override void Start()
    {
        base.Start();
        // Hidden at start, so the screen appears through a phase change.
        SetIsShown(false);

        GameManager.Instance.CurrentPhaseChanged += GameManager_OnCurrentPhaseChanged;
    }

    /// <summary>
    /// Flips the shared state once, then gives each card a sequence: wait, shrink X to 0, swap the
    /// face, and grow back to the scale it had. Calls made while a flip runs are ignored.
    /// </summary>
    public void ToggleDetails()
    {
        try
        {
            if (_cardAreFlipping) return;
            _cardAreFlipping = true;

            _areDetailsActive = !_areDetailsActive;

            for (int i = 0; i < _currentFoodItems.Count; i++)
            {
                FoodItemCardInterface food_item_card_interface = _currentFoodItems[i];
                // Unity's bool test treats destroyed cards as false, so they are skipped, though
                // their index still counts toward later delays.
                if (!food_item_card_interface) continue;

                Transform t = food_item_card_interface.transform;
                float originalXScale = t.localScale.x;

                // Each half of a card's flip takes half of CardFlipDuration.
                float halfDuration = CardFlipDuration * 0.5f;

                float delaySeconds = i * CardFlipDelay;

                // Stops any tween still running on this transform so that it does not fight the
                // new sequence.
                t.DOKill();

                Sequence seq = DOTween.Sequence();
                seq.SetId(food_item_card_interface);

                if (delaySeconds > 0f) seq.AppendInterval(delaySeconds);

                seq.Append(
                    t.DOScaleX(0f, halfDuration).SetEase(CardFlipAnimationCurve)
                );


                // Runs at zero width, so the content swap is never seen. It reads the field when
                // it runs, after the toggle above.
                seq.AppendCallback(() =>
                {
                    food_item_card_interface.SetDetailsActive(_areDetailsActive);
                });

                seq.Append(
                    t.DOScaleX(originalXScale, halfDuration).SetEase(CardFlipAnimationCurve)
                );
            }
            // One timer covers the whole batch rather than one per card.
            StartCoroutine(ClearFlippingWhenDone());
        }
        catch (System.Exception e)
        {
            Debug.LogError($"<color=#AA0000>Event Exception:</color> {e}");
        }
    }

    private IEnumerator ClearFlippingWhenDone()
    {
        // Waits one flip plus one delay step per card after the first, e.g. 0.4 + 0.12 = 0.52 s
        // for three cards.
        yield return new WaitForSeconds(CardFlipDuration + CardFlipDelay * (_currentFoodItems.Count - 1));
        _cardAreFlipping = false;
    }

    private void GameManager_OnCurrentPhaseChanged(GamePhase new_phase)
    {
        try
        {
            // Returning through GoBackToFoodSelection shows the screen without repopulating, so
            // the same cards stay in the same order.
            SetIsShown(new_phase == GamePhase.FoodSelection, !GameManager.Instance.WentBackToFoodSelection);
        }
        catch (System.Exception e)
        {
            Debug.LogError($"<color=#AA0000>Event Exception:</color> {e}\nStackTrace:\n{e.StackTrace}");
        }
    }

    private void SetIsShown(bool is_shown, bool repopulate = false)
    {
        gameObject.SetActive(is_shown);
        // Hiding stops the wait that clears the flipping guard, so showing again restarts it.
        if (is_shown && _cardAreFlipping) StartCoroutine(ClearFlippingWhenDone());
        if (is_shown && repopulate) Populate();
    }

    /// <summary>
    /// Rebuilds the cards from scratch; the old cards are destroyed at the end of the frame, after
    /// the new ones are created.
    /// </summary>
    private void Populate()
    {
        _currentFoodItems.Clear();
        foreach (Transform transform in FoodItemCardParent)
        {
            Destroy(transform.gameObject);
        }
        FoodItemData[] food_items = GameManager.Instance.GetCurrentStepFoodItems();
        MathHelper.Shuffle(food_items);
        // Reads indices 0 to 2, so the step needs at least three items. If all three have
        // DataType.None, details are turned off; otherwise the field keeps its previous value.
        if (food_items[0].DataType == DataType.None && food_items[1].DataType == DataType.None && food_items[2].DataType == DataType.None) _areDetailsActive = false;
        foreach (FoodItemData food_item in food_items)
        {
            FoodItemCardInterface food_item_card_interface = Instantiate(FoodItemCardPrefab, FoodItemCardParent);
            food_item_card_interface.Initialize(this, food_item);
            // New cards take the current face directly, with no flip.
            food_item_card_interface.SetDetailsActive(_areDetailsActive);
            _currentFoodItems.Add(food_item_card_interface);
        }
    }
}
