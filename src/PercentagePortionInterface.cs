/*
 * One portion entry whose highlight image is shown or hidden by the controller, which also reads
 * its LinkedPanel position.
 */
using UnityEngine;
using UnityEngine.UI;

public class PercentagePortionInterface : MonoBehaviour
{
	public void SetHighlighted(bool is_highlighted)
	{
		HighlightImage.gameObject.SetActive(is_highlighted);
	}

	// Visuals
	[field: SerializeField, Tooltip("tooltip")]
	public RectTransform LinkedPanel { get; private set; }

	[field: SerializeField, Tooltip("tooltip")]
	private Image HighlightImage { get; set; }
}
