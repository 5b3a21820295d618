using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

/// <summary>
/// Helper varius functions interacting with the DoTween library
/// </summary>
public static class DoTweenHelpers
{    
    /// <summary>
    /// Extension that tweens CanvasGroup.alpha; the caller keeps the returned tween to set ease,
    /// update mode or kill it.
    /// </summary>
    public static TweenerCore<float, float, FloatOptions> AlphaTo(this CanvasGroup canvas_group, float end_value, float duration)
    {
        return DOTween.To(() => canvas_group.alpha, value => canvas_group.alpha = value, end_value, duration);
    }    
}
