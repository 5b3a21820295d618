/*
 * Fades two full-screen canvas groups with tweens: a black transition overlay and a loading
 * screen. Start hides both and subscribes to BootstrapManager, so a level load fades to black when
 * it starts and back when it finishes. Each fade sets _isTransitioning until its tween completes.
 * Only the black fades consult that flag, when can_override_transition is false, and only they
 * drop the duration to zero when EnableTransitions is off. Raycasts are blocked as soon as a
 * fade-in starts and released as soon as a fade-out starts.
 */
using DG.Tweening;
using UnityEngine;

public class TransitionManager : Singleton<TransitionManager>
{
    [field: SerializeField, Tooltip("tooltip")]
    public CanvasGroup TransitionCanvasGroup { get; private set; }
    [field: SerializeField, Tooltip("The default duration of all transitions")]
    private float TransitionDuration { get; set; } = 1f;
    [field: SerializeField, Tooltip("When true, all transitions will be enabled")]
    public bool EnableTransitions { get; private set; } = true;

    [field: SerializeField, Tooltip("tooltip")]
    public CanvasGroup LoadingScreenCanvasGroup { get; private set; }

    private bool _isTransitioning = false;

    /// <summary>
    /// Reports zero when transitions are disabled, matching the duration the black fades then use.
    /// </summary>
    public float TransitionDurationComputed
    {
        get
        {
            if (!EnableTransitions)
            {
                return 0f;
            }
            return TransitionDuration;
        }
    }

    private void Start()
    {
        TransitionCanvasGroup.alpha = 0;
        TransitionCanvasGroup.blocksRaycasts = false;

        LoadingScreenCanvasGroup.alpha = 0;
        LoadingScreenCanvasGroup.blocksRaycasts = false;

        BootstrapManager.Instance.LoadLevelFinalized += BootstrapManager_OnLoadLevelFinalized;
        BootstrapManager.Instance.LoadLevelStarted += BootstrapManager_OnLoadLevelStarted;
    }

    private void BootstrapManager_OnLoadLevelFinalized(LevelData level_data)
    {
        // Passes the serialized duration; the fade method itself sets it to zero if transitions
        // are off.
        FadeFromBlack(TransitionDuration);
    }

    private void BootstrapManager_OnLoadLevelStarted()
    {
        FadeToBlack(TransitionDuration);
    }

    public void FadeToBlack(float transition_duration, bool can_override_transition = true)
    {
        // When overriding is not allowed, a fade still running makes this call do nothing;
        // otherwise the new fade starts regardless.
        if (!can_override_transition && _isTransitioning)
        {
            return;
        }

        if (!EnableTransitions)
        {
            transition_duration = 0f;
        }

        _isTransitioning = true;
        // Input is blocked from the start of the fade to black, so clicks cannot reach the screen
        // being covered.
        TransitionCanvasGroup.blocksRaycasts = true;

        // The flag clears in the tween's completion callback. For example, with a 1 s duration, a
        // non-overriding fade requested 0.5 s in is skipped.
        TransitionCanvasGroup.AlphaTo(1f, transition_duration).onComplete += () => { _isTransitioning = false; };
    }

    public void FadeFromBlack(float transition_duration, bool can_override_transition = true)
    {
        if (!can_override_transition && _isTransitioning)
        {
            return;
        }

        if (!EnableTransitions)
        {
            transition_duration = 0f;
        }

        _isTransitioning = true;
        // Input is released at once, while the overlay is still opaque.
        TransitionCanvasGroup.blocksRaycasts = false;

        TransitionCanvasGroup.AlphaTo(0f, transition_duration).onComplete += () => { _isTransitioning = false; };
    }

    public void FadeToLoadingScreen(float transition_duration)
    {
        // The loading-screen fades check neither the running flag nor EnableTransitions and always
        // use the given duration.
        _isTransitioning = true;
        LoadingScreenCanvasGroup.blocksRaycasts = true;

        LoadingScreenCanvasGroup.AlphaTo(1f, transition_duration).onComplete += () => { _isTransitioning = false; };
    }

    public void FadeFromLoadingScreen(float transition_duration, bool can_override_transition = true)
    {
        _isTransitioning = true;
        LoadingScreenCanvasGroup.blocksRaycasts = false;

        LoadingScreenCanvasGroup.AlphaTo(0f, transition_duration).onComplete += () => { _isTransitioning = false; };
    }
}
