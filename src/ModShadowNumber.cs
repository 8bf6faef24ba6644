/*
 * Writes 1, 2, 3 and onward into child labels whose names contain Shadow, in the order they are
 * found.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ModShadowNumber : MonoBehaviour 
{
	void Start () 
    {
        // Disabling here means the numbering runs only after the component is re-enabled, and then
        // for one Update.
        enabled = false;
	}
	
	void Update () {

        enabled = false;
		var labels = GetComponentsInChildren<UILabel> ();

        int rankNo = 1;
        foreach(var label in labels)
        {
            if(label.name.Contains("Shadow"))
            {
                label.text = rankNo.ToString();
                rankNo++;
            }
        }
	
	}
}
