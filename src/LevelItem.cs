/*
 * One level button in the selection menu: it shows the localized level name, draws the saved high
 * score as half stars and loads the linked level when clicked. The stars are redrawn whenever the
 * save is reset.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour
{
	// Start is called before the first frame update
	private void Start()
	{
		LevelNameText.Term = LinkedLevel.GetNameTerm();

		UpdateStars();

		LinkedButton.onClick.AddListener(LinkedButton_OnClick);
		SaveManager.Instance.SaveReset += SaveManager_OnSaveReset;
	}

	private void OnDestroy()
	{
		SaveManager.Instance.SaveReset -= SaveManager_OnSaveReset;
	}

	private void LinkedButton_OnClick()
	{
		BootstrapManager.Instance.LoadLevel(LinkedLevel);
	}

	private void SaveManager_OnSaveReset()
	{
		UpdateStars();
	}

	private void UpdateStars()
	{
		var current_score = LinkedLevel.GetHighScore();

		// The color index is the score minus one, clamped to the half-star range: with 10 half
		// stars, score 0 gives index 0, score 4 gives 3 and score 12 gives 9. StarColorPerScore
		// needs at least as many entries as HalfStars.
		var current_star_color =
			StarColorPerScore[Mathf.Clamp(current_score - 1, 0, HalfStars.Length - 1)];

		for (var i = 0; i < HalfStars.Length; i++)
		{
			HalfStars[i].gameObject.SetActive(i < current_score);
			HalfStars[i].color = current_star_color;
		}

		// A score of 10 or more counts as the highest score and gets a white background.
		StarsBackgroundImage.color =
			current_score >= 10 ? Color.white : BackgroundColorWhenNotHighestScore;
	}

	// Visuals
	[field: SerializeField, Tooltip("tooltip")]
	private Level_ScriptableObject LinkedLevel { get; set; }

	[field: SerializeField, Tooltip("The text displaying the level name")]
	private Localize LevelNameText { get; set; }

	[field: SerializeField, Tooltip("Button used to select this level")]
	private Button LinkedButton { get; set; }

	[field: SerializeField, Tooltip("Reference to the background image of the stars")]
	private Image StarsBackgroundImage { get; set; }

	[field: SerializeField, Tooltip("Reference to all half stars for the score")]
	private Image[] HalfStars { get; set; }

	[field: SerializeField,
	        Tooltip(
		        "10 entries are needed. The first color is for just half a star, the last is when getting the highest score")]
	private Color[] StarColorPerScore { get; set; }

	[field: SerializeField, Tooltip("tooltip")]
	private Color BackgroundColorWhenNotHighestScore { get; set; }
}
