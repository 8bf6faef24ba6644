/*
 * Loads an entry's picture from pictureUrl into its UITexture when asked. It marks the entry as
 * loaded before the download starts, so a failed download still counts as loaded and is only
 * logged.
 */
using UnityEngine;
using System.Collections;

public class PlayerRanking : MonoBehaviour {
	public string pictureUrl;

	public UITexture picture;

	public bool isAlreadyLoadImage { get; private set; }

	public void DownLoadFacebookImage(){
		isAlreadyLoadImage = true;
		StartCoroutine(LoadImage());
	}

	IEnumerator LoadImage(){
		using(WWW www = new WWW(pictureUrl)){
			while(!www.isDone){
				yield return null;
			}

			if(www.error != null){
				Debug.Log("WWW download had an error:" + www.error);
				yield break;
			}

			picture.mainTexture = www.texture;
		}
	}
}
