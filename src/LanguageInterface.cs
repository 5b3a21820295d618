/*
 * Language picker for the menu: each of the three buttons turns on only its own selection visual,
 * swaps the game title artwork to the matching GameTitles entry and hands the language name to
 * LocalizationCustomManager. On Start the current I2 language is read and the matching handler is
 * run once, so the visuals agree with the active language.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LanguageInterface : MonoBehaviour
{
	// Start is called before the first frame update
	private void Start()
	{
		EnglishButton.onClick.AddListener(EnglishButton_OnClick);
		FrenchButton.onClick.AddListener(FrenchButton_OnClick);
		FlemishButton.onClick.AddListener(FlemishButton_OnClick);
		// Only the names English, French and Belgium are matched; any other current language
		// leaves every selection visual and the title as they are set in the scene.
		switch (I2.Loc.LocalizationManager.CurrentLanguage)
		{
			case "English":
				EnglishButton_OnClick();
				break;

			case "French":
				FrenchButton_OnClick();
				break;
			case "Belgium":
				FlemishButton_OnClick();
				break;
		}
	}

	private void EnglishButton_OnClick()
	{
		EnglishSelectedVisuals.SetActive(true);
		FrenchSelectedVisuals.SetActive(false);
		FlemishSelectedVisuals.SetActive(false);

		// GameTitles is indexed 0, 1 and 2 for English, French and Flemish, so it needs at least
		// three entries or these handlers throw.
		ChangeTitleLanguage(GameTitles[0]);
		LocalizationCustomManager.Instance.ChangeLanguage("English");
	}

	private void FrenchButton_OnClick()
	{
		EnglishSelectedVisuals.SetActive(false);
		FrenchSelectedVisuals.SetActive(true);
		FlemishSelectedVisuals.SetActive(false);

		ChangeTitleLanguage(GameTitles[1]);
		LocalizationCustomManager.Instance.ChangeLanguage("French");
	}

	private void FlemishButton_OnClick()
	{
		EnglishSelectedVisuals.SetActive(false);
		FrenchSelectedVisuals.SetActive(false);
		FlemishSelectedVisuals.SetActive(true);

		ChangeTitleLanguage(GameTitles[2]);
		// The Flemish button passes the language name Belgium, the same name that Start matches
		// against.
		LocalizationCustomManager.Instance.ChangeLanguage("Belgium");
	}

	/// <summary>
	/// Applies one GameTitle: the title sprite plus the anchored positions of the star, donut and
	/// triangle icons; the Vector3 values lose their z when stored as a 2D anchored position.
	/// </summary>
	private void ChangeTitleLanguage(GameTitle game_title)
	{
		GameTitleImage.sprite = game_title.GameTitleSprite;
		StarRectTransform.anchoredPosition = game_title.StarSpritePosition;
		DonutRectTransform.anchoredPosition = game_title.DonutSpritePosition;
		TriangleRectTransform.anchoredPosition = game_title.triangleSpritePosition;
	}

	// Visuals
	[field: SerializeField, Tooltip("tooltip")]
	private Button EnglishButton { get; set; }

	[field: SerializeField, Tooltip("tooltip")]
	private GameObject EnglishSelectedVisuals { get; set; }

	[field: SerializeField, Tooltip("tooltip")]
	private Button FrenchButton { get; set; }

	[field: SerializeField, Tooltip("tooltip")]
	private GameObject FrenchSelectedVisuals { get; set; }

	[field: SerializeField, Tooltip("tooltip")]
	private Button FlemishButton { get; set; }

	[field: SerializeField, Tooltip("tooltip")]
	private GameObject FlemishSelectedVisuals { get; set; }

	[field: SerializeField, Tooltip("Reference to the title of the game sprite renderer")]
	private Image GameTitleImage { get; set; }

	[field: SerializeField, Tooltip("Reference to the rect tranform of the star icon")]
	private RectTransform StarRectTransform { get; set; }

	[field: SerializeField, Tooltip("Reference to the rect tranform of the donut icon")]
	private RectTransform DonutRectTransform { get; set; }

	[field: SerializeField, Tooltip("Reference to the rect tranform of the triangle icon")]
	private RectTransform TriangleRectTransform { get; set; }

	[field: SerializeField, Tooltip("Reference to the title of the game sprite renderer. 0 = English, 1 = French, 2 = Flemish")]
	private GameTitle[] GameTitles { get; set; }

	/// <summary>
	/// Per-language title layout edited in the inspector; its properties are read-only outside the
	/// class and are set only through serialization.
	/// </summary>
	[Serializable]
	private class GameTitle
	{
		[field: SerializeField, Tooltip("Reference to the title of the game sprite")]
		public Sprite GameTitleSprite { get; private set; }

		[field: SerializeField, Tooltip("Transform of star sprite renderer")]
		public Vector3 StarSpritePosition { get; private set; }

		[field: SerializeField, Tooltip("Transform of donut sprite renderer")]
		public Vector3 DonutSpritePosition { get; private set; }

		[field: SerializeField, Tooltip("Transform of triangle sprite renderer")]
		public Vector3 triangleSpritePosition { get; private set; }
	}
}
