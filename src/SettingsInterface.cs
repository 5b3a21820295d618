/*
 * Settings panel that wires the back button, the reset-save button and four volume sliders to
 * their managers, plus a handler for the quality button. Each slider change goes straight to the
 * matching AudioManager setter, and the sliders are reloaded from PlayerPrefs each time the panel
 * is enabled.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SettingsInterface : FullInterfaceBase
{
	// Start is called before the first frame update
	protected override void Start()
	{
		base.Start();
		BackButton.onClick.AddListener(BackButton_OnClicked);

		ResetSaveButton.onClick.AddListener(ResetSaveButton_OnClick);

		masterVolumeSlider.onValueChanged.AddListener(MasterVolumeSlider_OnValueChanged);
		musicVolumeSlider.onValueChanged.AddListener(MusicVolumeSlider_OnValueChanged);
		gameplayVolumeSlider.onValueChanged.AddListener(GameplayVolumeSlider_OnValueChanged);
		uiVolumeSlider.onValueChanged.AddListener(UIVolumeSlider_OnValueChanged);
	}

	public void OnEnable()
	{
		// OnEnable runs on every activation, so the sliders are refreshed each time the panel
		// opens, not only once.
		StartCoroutine(LoadStoredVolumes());
	}

	private void BackButton_OnClicked()
	{
		try
		{
			// Any exception from going back is logged instead of escaping the click handler.
			MainMenuInterfaceManager.Instance.GoBack();
		}
		catch (Exception e)
		{
			Debug.LogError(string.Format("<color=#AA0000>Event Exception:</color> {0}", e));
		}
	}

	/// <summary>
	/// Public and not hooked up in Start, so it has to be bound elsewhere, such as a button event
	/// in the scene.
	/// </summary>
	public void OnQualityButtonClicked()
	{
		QualityManager.Instance.SwitchQualityLevel();
		qualityButtonText.text = QualityManager.Instance.GetCurrentTranslatedQualityLevel();
	}

	private void MasterVolumeSlider_OnValueChanged(float value)
	{
		AudioManager.Instance.SetMasterVolume(value);
	}

	private void MusicVolumeSlider_OnValueChanged(float value)
	{
		AudioManager.Instance.SetMusicVolume(value);
	}

	private void GameplayVolumeSlider_OnValueChanged(float value)
	{
		AudioManager.Instance.SetGameplayVolume(value);
	}

	private void UIVolumeSlider_OnValueChanged(float value)
	{
		AudioManager.Instance.SetUIVolume(value);
	}

	private void ResetSaveButton_OnClick()
	{
		SaveManager.Instance.ResetSave();
	}

	IEnumerator LoadStoredVolumes()
	{
		// Waits frame by frame until the AudioManager instance exists, since setting a slider
		// value can raise onValueChanged, which calls into AudioManager.
		while (!AudioManager.Instance)
			yield return null;
		
		// When no key is saved, volumes default to 0.75 for master and 1 for the others.
		masterVolumeSlider.value = PlayerPrefs.GetFloat("masterVolume", 0.75f);
		musicVolumeSlider.value = PlayerPrefs.GetFloat("musicVolume", 1f);
		gameplayVolumeSlider.value = PlayerPrefs.GetFloat("gameplayVolume", 1f);
		uiVolumeSlider.value = PlayerPrefs.GetFloat("uiVolume" , 1f);
	}

	// Visuals
	[field: SerializeField, Tooltip("Reference to the button used to return to the main menu")]
	private Button BackButton { get; set; }

	public TMP_Text qualityButtonText;
	[field: SerializeField, Tooltip("Button used to reset the current save")]
	private Button ResetSaveButton { get; set; }

	public Slider masterVolumeSlider;
	public Slider musicVolumeSlider;
	public Slider gameplayVolumeSlider;
	public Slider uiVolumeSlider;
}
