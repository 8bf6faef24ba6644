/*
 * Builds a numbered grid of child objects from a prefab, usually at edit time. Start disables the
 * component, so the loop runs only when it is re-enabled, and Update disables it again at once.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AddFloorGrid : MonoBehaviour {
	
	public GameObject targetParent;
	public GameObject prefab;
	public string namePrefix;
	public int startNumber = 1;
	public int endNumber = 200;
	
	
	// Use this for initialization
	void Start () {
	
		this.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Disabling first limits the build to a single pass each time the component is enabled.
		this.enabled = false;
		
		for(int i=startNumber; i<=endNumber; i++){
			
			GameObject newObj = NGUITools.AddChild(targetParent, prefab);
			newObj.transform.localEulerAngles = new Vector3(0f, 0f, -180f);
			newObj.transform.localScale = Vector3.one;
			// Single-digit numbers get a leading zero, so 7 becomes prefix+"07" while 12 stays
			// prefix+"12".
			if(i < 10){
				newObj.name = namePrefix + "0" + i;	
			}else{
				newObj.name = namePrefix + i;	
			}

			newObj.GetComponent<UILabel>().text = i.ToString();
		}
	}
}
