/*
 * Credits panel whose only behavior is a back button that asks MainMenuInterfaceManager to return
 * to the previous interface.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsInterface : FullInterfaceBase
{
	protected override void Start()
	{
		base.Start();

		BackButton.onClick.AddListener(BackButton_OnClick);
	}

	private void BackButton_OnClick()
	{
		MainMenuInterfaceManager.Instance.GoBack();
	}

	// Visuals
	[field: SerializeField, Tooltip("Reference to the button used to return to the main menu")]
	private Button BackButton { get; set; }
}
