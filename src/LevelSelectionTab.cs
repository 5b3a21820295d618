/*
 * A tab that shows its content while selected and raises Clicked after selecting itself on a
 * button press. Deselecting is left to whoever handles Clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionTab : MonoBehaviour
{
	public delegate void ClickedHandler(LevelSelectionTab sender);

	public event ClickedHandler Clicked;

	private void Awake()
	{
		ContentToDisplay.SetActive(false);
		LinkedButton.onClick.AddListener(LinkedButton_OnClicked);
	}

	private void LinkedButton_OnClicked()
	{
		SetSelected(true);
		Clicked?.Invoke(this);
	}

	public void SetSelected(bool is_selected)
	{
		ContentToDisplay.SetActive(is_selected);
		// Moving the selected tab to the last sibling makes it render above its siblings.
		if (is_selected)
			transform.SetAsLastSibling();
	}

	// Visuals
	[field: SerializeField, Tooltip("Reference to it's button")]
	public Button LinkedButton { get; private set; }

	[field: SerializeField, Tooltip("Enabled content when the tab is selected")]
	public GameObject ContentToDisplay { get; private set; }
}
