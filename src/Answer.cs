/*
 * Fills one answer row: the question is fitted using AnswerUI's shared processing label, and the
 * answer is set unchanged.
 */
using UnityEngine;

public class Answer : MonoBehaviour {

	
	public UILabel questionLabel;
	public UILabel answerLabel;
	
	public void SetupData(string question, string answer){
		
		bool isExceedBy3Lines;
		questionLabel.text = HelperClass.ProcessText(AnswerUI.Instance.processingLabel, question, questionLabel.width, out isExceedBy3Lines);
		answerLabel.text = answer;
	}
}
