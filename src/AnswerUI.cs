/*
 * Shows the played questions alongside their correct answers. Open activates the parent and
 * restores the scroll panel to the position and clip offset saved in Start. It then fills the
 * table and starts a coroutine that asks GameManager to hide the banner every 1.5 seconds until
 * the parent goes inactive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnswerUI : MonoBehaviour {

	public static AnswerUI Instance { get; private set; }
	
	public GameObject parent;
	public GameObject answerPrefab;
	
	public UIPanel ansPanel;
		
	public UITable table;
	
	public UILabel processingLabel;

	Vector3 _defaultAnsPanelLocalPosition;
	Vector2 _defaultAnsPanelClipOffset;
	
	void Awake(){

		Instance = this;
	}

	void Start(){
		
		_defaultAnsPanelLocalPosition = ansPanel.transform.localPosition;
		_defaultAnsPanelClipOffset = ansPanel.clipOffset;

	}
	
	
	IEnumerator HideBanner(){

		yield return null;
		
		while(parent.activeInHierarchy){
			
			GameManager.Instance.HideBanner(true);
			yield return new WaitForSeconds(1.5f);

		}
		
		GameManager.Instance.HideBanner(false);

	}
	
	public void Open(){
		
		NGUITools.SetActiveSelf(parent, true);

		ResetAnsPanel();

		CreateAnswer();
		
		StartCoroutine(HideBanner());
	}
	
	
	public void Close(){
	
		NGUITools.SetActiveSelf(parent, false);
	}
	
	public void ResetAnsPanel (){


		ansPanel.transform.localPosition = _defaultAnsPanelLocalPosition;
		ansPanel.clipOffset = _defaultAnsPanelClipOffset;
	}
	
	
	void CreateAnswer(){
		
		
		Transform trans = table.transform;
		
		List<QuizData> playedQuiz = GameManager.Instance.playedQuiz;
		for(int i=0; i<playedQuiz.Count; i++){
			
			// Existing rows are reused, and a row is added only when the index reaches the child
			// count. With 5 played questions and 3 rows, two rows are added.
			if(i == trans.childCount){
				
				NGUITools.AddChild(trans.gameObject, answerPrefab);
			}
			
			NGUITools.SetActiveSelf(trans.GetChild(i).gameObject, true);
			
			Answer answer = trans.GetChild(i).GetComponent<Answer>();
			
			// answerChoiceIndex is 1-based, so 1 is subtracted to index choices.
			answer.SetupData( playedQuiz[i].question, playedQuiz[i].choices[playedQuiz[i].answerChoiceIndex-1] );
		}
		
		// Leftover rows from a longer earlier game are hidden rather than destroyed.
		for(int i=playedQuiz.Count; i<trans.childCount; i++){
			
			NGUITools.SetActiveSelf(trans.GetChild(i).gameObject, false);
		}
		
		table.Reposition();
		
	}
}
