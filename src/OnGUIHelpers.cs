using UnityEngine;

/// <summary>
/// Script holding various functions and styles for creating easily dev GUI in the game
/// </summary>
public class OnGUIHelpers : MonoBehaviour
{
    /// <summary>
    /// GUI.skin is only valid during OnGUI, so first touching this class elsewhere may fail.
    /// </summary>
    public static readonly GUIStyle LargeTextStyle = new(GUI.skin.button){fontSize = 30}; 
}
