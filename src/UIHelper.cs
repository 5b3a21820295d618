using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helper API for UI transform operation (position, rotation, etc)
/// </summary>
public static class UIHelper
{
    /// <summary>
    /// Rebuilds this RectTransform then recurses depth first into every child.
    /// </summary>
    public static void RebuildAllChildrenLayouts(Transform transform_arg)
    {
        //If is rect transform
        if(transform_arg is RectTransform rectTransform)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
        }
        foreach (Transform content_child in transform_arg)
        {
            RebuildAllChildrenLayouts(content_child);
        }
    }

}
