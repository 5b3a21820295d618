/*
 * Builds the glossary list when the panel starts: the scroll view is reset, old entries under
 * ContentParent are destroyed, and one GlossaryEntryInterface is instantiated and initialized for
 * each popup in PopupManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlossaryInterface : FullInterfaceBase
{
	// Start is called before the first frame update
	protected override void Start()
	{
		base.Start();
		Initialize();
	}

	private void Initialize()
	{
		// A vertical normalized position of 1 puts the list at its top.
		ScrollRectReference.verticalNormalizedPosition = 1;
		foreach (Transform child in ContentParent)
		{
			Destroy(child.gameObject);
		}

		foreach (var popup_prefab in PopupManager.Instance.Popups)
		{
			var new_entry = Instantiate(GlossaryEntryPrefab, ContentParent);
			new_entry.Initialize(popup_prefab);
		}
	}

	// Visuals
	[field: SerializeField, Tooltip("tooltip")]
	private Transform ContentParent { get; set; }

	[field: SerializeField, Tooltip("tooltip")]
	private GlossaryEntryInterface GlossaryEntryPrefab { get; set; }

	[field: SerializeField, Tooltip("tooltip")]
	private ScrollRect ScrollRectReference { get; set; }
}
