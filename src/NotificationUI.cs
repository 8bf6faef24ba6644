/*
 * The last instance to wake becomes the shared Instance. SetupUI fills the label and shows the
 * panel, and OnClickClose hides it.
 */
using UnityEngine;

public class NotificationUI : MonoBehaviour 
{
	public GameObject parent;
	public UILabel textlabel;
	
	public static NotificationUI Instance
	{
		get;
		private set;
	}
	
	void Awake()
	{
		Instance = this;
	}
	
	public void SetupUI(string text)
	{
		textlabel.text = text;
		NGUITools.SetActiveSelf(parent, true);
	}
	
	public void OnClickClose()
	{
		NGUITools.SetActiveSelf(parent, false);
	}
}
