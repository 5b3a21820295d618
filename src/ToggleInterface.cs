/*
 * Re-raises clicks on LinkedButton as the parameterless Clicked event; the null-conditional call
 * makes a click with no subscribers do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleInterface : MonoBehaviour
{
	public delegate void ClickedHandler();

	public event ClickedHandler Clicked;

	private void Start()
	{
		LinkedButton.onClick.AddListener(() => Clicked?.Invoke());
	}

	// Visuals
	[field: SerializeField, Tooltip("tooltip")]
	private Button LinkedButton { get; set; }

	[field: SerializeField, Tooltip("Reference to the parent of the visual when it's selected")]
	private GameObject ToggleSelectedParent { get; set; }
}
