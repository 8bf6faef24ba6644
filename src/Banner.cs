/*
 * Serializable pairing of a UI sprite with the URL opened on click.
 */
using System;
using UnityEngine;

[Serializable]
public class Banner
{
	public UISprite sprite;

	public string clickUrl;
}
