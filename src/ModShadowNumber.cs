using UnityEngine;

[ExecuteInEditMode]
public class ModShadowNumber : MonoBehaviour 
{
	void Start () 
    {
        enabled = false;
	}
	
	void Update () {

        // Disabling first makes this a one-shot pass: numbering runs once, then Update stops.
        enabled = false;
		var label = GetComponentsInChildren<UILabel> () as UILabel[];

        int rankNo = 1;
        foreach(var _label in label)
        {
            if(_label.name.Contains("Shadow"))
            {
                // Ranks count only labels named with Shadow, starting at 1 in child order.
                _label.text = rankNo.ToString();
                rankNo++;
            }
        }
	
	}
}
