/*
 * Turns pointer clicks on a TMP text into events: a click on a link plays a click sound and raises
 * LinkClicked with the link ID, while a click anywhere else raises NothingClicked.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class TMPLinkHandler : MonoBehaviour, IPointerClickHandler
{
	public delegate void LinkClickedHandler(string link_id);

	public delegate void NothingClickedHandler();

	public event NothingClickedHandler NothingClicked;
	public event LinkClickedHandler LinkClicked;
	private TMP_Text _linkedText;

	// Start is called before the first frame update
	private void Start()
	{
		_linkedText = GetComponent<TMP_Text>();
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		// UGUI text is hit-tested with a null camera; other TMP text uses the camera that received
		// the press.
		var cam = _linkedText is TextMeshProUGUI ? null : eventData.pressEventCamera;
		var link_index = TMP_TextUtilities.FindIntersectingLink(_linkedText, eventData.position, cam);

		if (link_index == -1)
		{
			NothingClicked?.Invoke();
			return;
		}

		AudioManager.Instance.PlayOneShot(AudioManager.Instance.LinkClickAudioAsset);
		LinkClicked?.Invoke(_linkedText.textInfo.linkInfo[link_index].GetLinkID());
	}
}
