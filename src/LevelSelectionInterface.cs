/*
 * Level selection panel whose tabs act as a single-choice group, plus a button that opens the
 * glossary. The first tab is selected on Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionInterface : FullInterfaceBase
{
	protected override void Awake()
	{
		base.Awake();

		foreach (var t in Tabs)
		{
			t.Clicked += LevelSelectionTab_OnClicked;
		}
	}

	// Start is called before the first frame update
	protected override void Start()
	{
		base.Start();

		// Tabs must have at least one entry.
		Tabs[0].SetSelected(true);

		GlossaryButton.onClick.AddListener(GlossaryButton_OnClick);
	}

	private void GlossaryButton_OnClick()
	{
		MainMenuInterfaceManager.Instance.ShowInterface(GlossaryInterface);
	}

	/// <summary>
	/// The clicked tab has already selected itself before raising Clicked, so only the other tabs
	/// are deselected here.
	/// </summary>
	private void LevelSelectionTab_OnClicked(LevelSelectionTab sender)
	{
		foreach (var tab in Tabs)
		{
			if (tab == sender)
				continue;

			tab.SetSelected(false);
		}
	}

	// Visuals
	[field: SerializeField, Tooltip("The first item will be active when opening the interface")]
	private LevelSelectionTab[] Tabs { get; set; }

	[field: SerializeField, Tooltip("Button used to access the glossary")]
	private Button GlossaryButton { get; set; }

	[field: SerializeField, Tooltip("Reference to the glossary interface")]
	private GlossaryInterface GlossaryInterface { get; set; }
}
