/*
 * Scene side of the popups: it registers itself on PopupManager, instantiates a popup prefab as
 * its child, and shows the background while a popup is open.
 */
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;

public class PopupManagerInterface : MonoBehaviour
{
    [field: SerializeField, Tooltip("Image used as a background but also as a raycast blocker")]
    private Image BackgroundImage { get; set; }
    
    private PopupInterface _currentPopup;

    private void Awake()
    {
        // Registering in Awake lets other objects' Start methods find this interface.
        PopupManager.Instance.CurrentPopupManagerInterface = this;
    }

    private void Start()
    {
        BackgroundImage.gameObject.SetActive(false);
    }
    
    public void ShowPopup(PopupInterface popup_prefab)
    {
        // The newest instance is the one tracked and the one CloseCurrentPopup destroys.
        _currentPopup = Instantiate(popup_prefab, transform);
        BackgroundImage.gameObject.SetActive(true);
    }
    
    public void CloseCurrentPopup()
    {
        Destroy(_currentPopup.gameObject);
        BackgroundImage.gameObject.SetActive(false);
    }
}
