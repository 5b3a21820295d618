/*
 * Wires the serialized back button so that each click asks the main menu interface manager
 * singleton to go back.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackButtonInterface : MonoBehaviour
{
    [field: SerializeField, Tooltip("Reference to the back button")] 
    private Button BackButton { get; set; } = null;

    private void Start()
    {
        BackButton.onClick.AddListener(BackButton_OnClick);
    }
    
    private void BackButton_OnClick()
    {
        MainMenuInterfaceManager.Instance.GoBack();
    }
}
