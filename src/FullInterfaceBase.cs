/*
 * Fades a whole-screen interface in and out through its CanvasGroup and tracks visibility in
 * IsShown. Awake reads the serialized start flags: an interface hidden at start gets alpha 0 and
 * is deactivated at once, or stays active until Start when IsInitializedAtStart is set. Show
 * activates the object before fading in, and Hide fades out and then deactivates it. Each call
 * kills the previous tween so that overlapping Show and Hide calls don't fight over alpha.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

/// <summary>
/// Base interface class for interfaces that recover whole the screen
/// e.g. main menu, level intro/outro
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public abstract class FullInterfaceBase : MonoBehaviour
{
    [field: SerializeField, Tooltip("The duration of the fade transition when showing or hiding")] 
    protected float FadeTransitionDuration { get; set; } = 0.2f;

    [field: Header("Settings")]
    [field: SerializeField, Tooltip("The interface is shown at start when true")]
    private bool IsShownAtStart { get; set; } = true;

    [field: SerializeField, Tooltip("The interface is active for one frame at start (but alpha 0) when true")]
    private bool IsInitializedAtStart { get; set; } = false;

    public bool IsShown { get; private set; }
    
    private CanvasGroup _canvasGroup;
    private TweenerCore<float, float, FloatOptions> _canvasGroupTween;

    protected virtual void Awake()
    {
        _canvasGroup = GetComponent<CanvasGroup>();
        
        if (!IsShownAtStart)
        {
            IsShown = false;
            
            // Deactivated in Awake when hidden at start, unless IsInitializedAtStart keeps it
            // active until Start.
            gameObject.SetActive(IsInitializedAtStart);
            _canvasGroup.alpha = 0;
        }
        else
        {
            IsShown = true;
        }
    }

    protected virtual void Start()
    {
        if (!IsShown && IsInitializedAtStart) gameObject.SetActive(false);
    }
    
    public virtual void Hide()
    {
        if (!IsShown)
        {
            return;
        }

        if (_canvasGroup)
        {
            _canvasGroupTween?.Kill();
            _canvasGroupTween =
                _canvasGroup.DOFade(0, FadeTransitionDuration).OnComplete(() => gameObject.SetActive(false));

            // Raycasts are turned off at once rather than when the fade ends, so the fading
            // interface stops catching clicks.
            _canvasGroup.blocksRaycasts = false;
            
            IsShown = false;
        }
        else
        {
            Debug.LogError(gameObject.name + " has no canvas group.", this);   
        }
    }

    public virtual void Show()
    {
        if (IsShown)
        {
            return;
        }

        IsShown = true;
        
        gameObject.SetActive(true);
        
        if (_canvasGroup)
        {
            // Killing a running fade-out also drops its OnComplete, so a shown interface is not
            // deactivated afterwards.
            _canvasGroupTween?.Kill();
            _canvasGroupTween = _canvasGroup.DOFade(1, FadeTransitionDuration);
            
            _canvasGroup.blocksRaycasts = true;
        }
    }
}
