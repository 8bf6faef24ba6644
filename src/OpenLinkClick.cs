/*
 * Clicking this object opens linkUrl through the platform's URL handler.
 */
using UnityEngine;

public class OpenLinkClick : MonoBehaviour {
	public string linkUrl;
	
	void OnClick()
	{
		Application.OpenURL(linkUrl);
	}
}
