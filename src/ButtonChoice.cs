/*
 * Handles a tap on one answer choice as a coroutine. Unless the game is over, it blocks input with
 * the screen collider and compares choiceIndex with the current quiz's answerChoiceIndex. A match
 * climbs one floor and updates the record labels on a new best; a miss drops to floor 0 and may
 * show the answer note. After the floor animation, it advances the quiz index, waits out the
 * minimum display time, and hides the signs and note. Unless the game has ended, it then loads the
 * next question and unblocks input.
 */
using UnityEngine;
using System.Collections;

public class ButtonChoice : MonoBehaviour {
	public int choiceIndex;
	
	public GameObject signParent;
	public GameObject correctSign;
	public GameObject wrongSign;
	
	void Start () {
		
		NGUITools.SetActiveSelf(correctSign, false);
		NGUITools.SetActiveSelf(wrongSign, false);
	}
	
	IEnumerator OnClick () {
		
		GameManager manager = GameManager.Instance;
		
		if(manager.isGameOver) yield break;
		
		manager.EnableScreenCollider(true);
		
		// Real time is used, so the delay is unaffected by Time.timeScale.
		float waitTime = Time.realtimeSinceStartup + 0.5f;
		

		NGUITools.SetActiveSelf(signParent, true);
		
		if(manager.quiz[manager.currentQuizIndex].answerChoiceIndex == choiceIndex){
			
			manager.bgAudio.PlayOneShot(manager.correct);
			manager.currentFloor += 1;
			
			NGUITools.SetActiveSelf(correctSign, true);

			if(manager.currentFloor > manager.maxFloor){
				
				manager.maxFloor = manager.currentFloor;
				manager.maxFloorLabel.text = manager.maxFloor.ToString();
				
				manager.resultLabel.text = manager.maxFloor.ToString();
				
				// Player 2's record only updates their end result, while player 1's updates both
				// their first and end results.
				if(manager.isPlayer2Playing){
					
					manager.resultLabelPlayer2EndResult.text = manager.maxFloor.ToString();
				}else{
					
					manager.resultLabelPlayer1FirstResult.text = manager.maxFloor.ToString();
					manager.resultLabelPlayer1EndResult.text = manager.maxFloor.ToString();
				}
				
				yield return StartCoroutine(manager.FloorTransitionAnimation(false, true));
			}else{
				
				yield return StartCoroutine(manager.FloorTransitionAnimation(false, false));
			}
			
		}else{
			
			// The wrong sound plays only when there was a floor to lose.
			if(manager.currentFloor > 0)
				manager.bgAudio.PlayOneShot(manager.wrong);
			
			manager.currentFloor = 0;

			
			if(!string.IsNullOrEmpty(manager.quiz[manager.currentQuizIndex].answerNote)){
				manager.noteLabel.text = manager.quiz[manager.currentQuizIndex].answerNote;
				NGUITools.SetActiveSelf(manager.notePanel, true);
				
				// Showing a note stretches the minimum display time from 0.5 to 1.25 seconds.
				waitTime += 0.75f;
			}

			NGUITools.SetActiveSelf(wrongSign, true);
			
			yield return StartCoroutine(manager.FloorTransitionAnimation(true, false));
		}
		
		manager.currentQuizIndex += 1;
		
		// Wraps to the first question after the last one.
		if(manager.currentQuizIndex >= manager.quiz.Count){
			manager.currentQuizIndex = 0;
		}
		
		while(Time.realtimeSinceStartup < waitTime){

			if(manager.isGameOver) break;
			
			yield return null;
		}
		
		NGUITools.SetActiveSelf(signParent, false);
		
		NGUITools.SetActiveSelf(correctSign, false);
		NGUITools.SetActiveSelf(wrongSign, false);
		
		NGUITools.SetActiveSelf(manager.notePanel, false);
		

		if(!manager.isGameOver){

			manager.AssignQuizUI();
			
			manager.EnableScreenCollider(false);
		}
	}
}
