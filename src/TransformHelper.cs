using UnityEngine;

/// <summary>
/// Helper API for handling transform localscale/rotation
/// </summary>
public static class TransformHelper
{    
    public static void ResetRotation(this Transform transform)
    {
        transform.rotation = Quaternion.identity;
        
        //We need this since we just nullified the rotation
        transform.ResetScale();
    }

    public static void ResetScale(this Transform transform)
    {
        // Sets local scale so world scale becomes about one in magnitude; a zero lossy axis
        // divides by zero.
        transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x)/transform.lossyScale.x, 
            Mathf.Abs(transform.localScale.y)/transform.lossyScale.y, 
            Mathf.Abs(transform.localScale.z)/transform.lossyScale.z);
    }
}
