using UnityEngine;
using System.Collections.Generic;

// The shipped question set, or the prefab of a downloaded bundle.
public class QuizLocalData : MonoBehaviour {
	public static QuizLocalData Instance { get; private set; }

	public List<QuizData> quiz = new List<QuizData>();

	void Awake(){
		Instance = this;
	}
}
