/*
 * Highlights each child PercentagePortionInterface whose linked panel lies between two limit
 * markers on the x axis, and rechecks every time the scroll view moves.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PercentagePortionControllerInterface : MonoBehaviour
{
	private PercentagePortionInterface[] _percentagePortions;

	IEnumerator Start()
	{
		ScrollRectReference.onValueChanged.AddListener(ScrollRectReference_OnValueChanged);
		_percentagePortions = GetComponentsInChildren<PercentagePortionInterface>();
		// The first check waits one frame, so panel positions are read after the first frame
		// rather than at Start.
		yield return null;
		UpdateHighlights();
	}

	private void ScrollRectReference_OnValueChanged(Vector2 arg0)
	{
		UpdateHighlights();
	}

	private void UpdateHighlights()
	{
		foreach (var percentage_portion in _percentagePortions)
		{
			// World positions are compared with strict inequalities, so a panel exactly on a limit
			// is not highlighted.
			var valid = percentage_portion.LinkedPanel.transform.position.x > LeftLimit.position.x &&
			            percentage_portion.LinkedPanel.transform.position.x < RightLimit.position.x;

			percentage_portion.SetHighlighted(valid);
		}
	}

	// Visuals
	[field: SerializeField, Tooltip("tooltip")]
	private ScrollRect ScrollRectReference { get; set; }

	[field: SerializeField, Tooltip("tooltip")]
	private RectTransform LeftLimit { get; set; }

	[field: SerializeField, Tooltip("tooltip")]
	private RectTransform RightLimit { get; set; }
}
