/*
 * Main menu panel that routes its buttons to MainMenuInterfaceManager, showing the level
 * selection, settings, credits or educational document panel, or quitting the application. On
 * Start it shows itself first and then, when DontDestroyOnLoadManager asks to skip to level
 * selection, shows the level selection right after it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuInterface : FullInterfaceBase
{
	// Start is called before the first frame update
	protected override void Start()
	{
		base.Start();
		MainMenuInterfaceManager.Instance.ShowInterface(this);

		if (DontDestroyOnLoadManager.Instance.SkipToLevelSelection)
		{
			// Reuses the same call the level selection button makes, so both paths open the panel
			// in the same way.
			MainMenuInterfaceManager.Instance.ShowInterface(LevelSelectionInterface);
		}

		LevelSelectionButton.onClick.AddListener(LevelSelectionButton_OnClick);
		SettingsButton.onClick.AddListener(SettingsButton_OnClick);
		CreditsButton.onClick.AddListener(CreditsButton_OnClick);
		EduDocButton.onClick.AddListener(EduDocButton_OnClick);
		QuitButton.onClick.AddListener(QuitButton_OnClick);

		// The quit button is hidden on mobile platforms and stays visible elsewhere.
		QuitButton.gameObject.SetActive(!Application.isMobilePlatform);
	}

	private void LevelSelectionButton_OnClick()
	{
		MainMenuInterfaceManager.Instance.ShowInterface(LevelSelectionInterface);
	}

	private void SettingsButton_OnClick()
	{
		MainMenuInterfaceManager.Instance.ShowInterface(SettingsPanel);
	}

	private void CreditsButton_OnClick()
	{
		MainMenuInterfaceManager.Instance.ShowInterface(CreditsPanel);
	}

	private void EduDocButton_OnClick()
	{
		MainMenuInterfaceManager.Instance.ShowInterface(EduDocPanel);
	}

	private void QuitButton_OnClick()
	{
		// Application.Quit has no effect in the Unity editor.
		Application.Quit();
	}

	// Visuals
	[field: SerializeField, Tooltip("Button used to access the level selection")]
	private Button LevelSelectionButton { get; set; }

	[field: SerializeField, Tooltip("Button used to access the settings interface")]
	private Button SettingsButton { get; set; }

	[field: SerializeField, Tooltip("Button used to access the credits interface")]
	private Button CreditsButton { get; set; }

	[field: SerializeField, Tooltip("Button used to access the Educational document window")]
	private Button EduDocButton { get; set; }

	[field: SerializeField, Tooltip("Button used to close the game")]
	private Button QuitButton { get; set; }

	[field: SerializeField, Tooltip("Panel to show when clicking on the settings button")]
	private SettingsInterface SettingsPanel { get; set; }

	[field: SerializeField, Tooltip("Panel to show when clicking on the credits button")]
	private CreditsInterface CreditsPanel { get; set; }

	/// <summary>
	/// The educational document panel reuses the CreditsInterface type, so it gets the same
	/// back-button behavior.
	/// </summary>
	[field: SerializeField, Tooltip("Panel to show when clicking on the Educational Document button")]
	private CreditsInterface EduDocPanel { get; set; }

	[field: SerializeField, Tooltip("Reference to the level selection interface")]
	private LevelSelectionInterface LevelSelectionInterface { get; set; }
}
