/*
 * Opens the URL in the Link field through Application.OpenURL when OnOpenLinkButton runs.
 */
using UnityEngine;

public class OpenLinkButton : MonoBehaviour
{
	public void OnOpenLinkButton()
	{
		Application.OpenURL(Link);
	}

	public string Link = "https://project-site.example/";
}
