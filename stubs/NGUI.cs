// Stand-in for the NGUI user interface kit (outside code): only the members that src/ calls.
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public static class NGUITools {
	public static GameObject AddChild(GameObject parent, GameObject prefab){
		GameObject child = (GameObject)UnityEngine.Object.Instantiate(prefab);
		child.transform.parent = parent.transform;
		return child;
	}

	public static void SetActiveSelf(GameObject go, bool state){ go.SetActive(state); }
}

public class UILabel : MonoBehaviour {
	public string text = "";
	public int width = 200;
	public int fontSize = 20;

	// Each character, with its marks, is half the font size wide.
	public string Wrap(string value){
		int perLine = Math.Max(1, width * 2 / fontSize);
		return Regex.Replace(value, "(\\P{M}\\p{M}*){" + perLine + "}(?=.)", "$0\n");
	}
}

public class UISprite : MonoBehaviour {}

public class UITexture : MonoBehaviour { public Texture2D mainTexture; }

public class UIPanel : MonoBehaviour { public Vector2 clipOffset; }

public class UITable : MonoBehaviour {
	// The active children, top to bottom in one column.
	public void Reposition(){
		float y = 0f;
		for(int i = 0; i < transform.childCount; i++){
			Transform child = transform.GetChild(i);
			if(!child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(0f, y, 0f);
			y -= 100f;
		}
	}
}
