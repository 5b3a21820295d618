/*
 * Shows or hides the check mark by toggling the active state of its game object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckBoxInterface : MonoBehaviour
{
    public Image checkMarkImage;

    public void SetSelected(bool is_selected)
    {
        checkMarkImage.gameObject.SetActive(is_selected);
    }
}
