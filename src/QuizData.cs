/*
 * One multiple-choice question, with its choices, 1-based answer index and optional note.
 */
using System;

[Serializable]
public class QuizData {
	public string question;

	public string[] choices;

	// 1-based, as ButtonChoice.choiceIndex.
	public int answerChoiceIndex;

	public string answerNote;
}
