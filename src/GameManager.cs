/*
 * Holds the quiz game's shared state and the references to its UI. On Start it waits for
 * DownloadQuizAssetBundle's check to finish. It then shows the question at currentQuizIndex from
 * whichever set QuizLocalData.Instance holds, and records that question in playedQuiz. Other
 * components reach it through the static Instance that Awake sets. Floor moves slide the floor
 * column to the current floor's height. A purchase or restore result either removes the banner for
 * the rest of the run or opens a caution notice.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {
	public static GameManager Instance { get; private set; }

	// Changes with each read, so that no cache answers the request.
	public static string urlTick { get { return "?" + DateTime.UtcNow.Ticks; } }

	public int currentQuizIndex;
	public int currentFloor;
	public int maxFloor;

	public bool isGameOver;
	public bool isPlayer2Playing;

	public AudioSource bgAudio;
	public AudioClip correct;
	public AudioClip wrong;

	public UILabel maxFloorLabel;
	public UILabel resultLabel;
	public UILabel resultLabelPlayer1FirstResult;
	public UILabel resultLabelPlayer1EndResult;
	public UILabel resultLabelPlayer2EndResult;

	public UILabel noteLabel;
	public GameObject notePanel;

	public UILabel questionLabel;
	public UILabel[] choiceLabels;

	public UILabel floorLabel;
	public GameObject floorColumn;
	public float floorHeight = 100f;

	public GameObject screenCollider;
	public GameObject loadingScreen;
	public UILabel loadingLabel;

	public Banner banner;

	public List<QuizData> playedQuiz = new List<QuizData>();

	bool _isBannerRemoved;

	// The current set's, so that a downloaded set replaces the old one.
	public List<QuizData> quiz { get { return QuizLocalData.Instance.quiz; } }

	void Awake(){
		Instance = this;
	}

	/// <summary>
	/// Nested so that the question is only shown after the version check and any download end, and
	/// so comes from the newest set.
	/// </summary>
	IEnumerator Start(){
		yield return StartCoroutine(DownloadQuizAssetBundle.Instance.CheckAndDownloadQuiz());

		AssignQuizUI();
	}

	public void AssignQuizUI(){
		// Throws if currentQuizIndex is past the end of the current set.
		QuizData data = quiz[currentQuizIndex];
		// A question is added each time it is shown, repeats included, so the review lists it once
		// per showing.
		playedQuiz.Add(data);

		bool isExceedBy3Lines;
		questionLabel.text = HelperClass.ProcessText(questionLabel, data.question, questionLabel.width, out isExceedBy3Lines);

		// One choice is read per label, so every question needs at least as many choices as there
		// are labels (four in the scene).
		for(int i=0; i<choiceLabels.Length; i++){
			choiceLabels[i].text = data.choices[i];
		}
	}

	public void EnableScreenCollider(bool isEnable){
		NGUITools.SetActiveSelf(screenCollider, isEnable);
	}

	public void EnableLoadingScreen(bool isEnable, string text){
		loadingLabel.text = text;
		NGUITools.SetActiveSelf(loadingScreen, isEnable);
	}

	// Once bought away, the banner stays hidden.
	public void HideBanner(bool isHide){
		NGUITools.SetActiveSelf(banner.sprite.gameObject, !isHide && !_isBannerRemoved);
	}

	public IEnumerator FloorTransitionAnimation(bool isFall, bool isNewBest){
		floorLabel.text = currentFloor.ToString();

		// The column moves linearly from its current y to -currentFloor * floorHeight over 0.3
		// seconds. For floor 3 that is y = -300. The do-while always takes at least one step, and
		// t is clamped so that the column ends exactly on the target.
		float fromY = floorColumn.transform.localPosition.y, startTime = Time.realtimeSinceStartup, t;
		do{
			t = Math.Min(1f, (Time.realtimeSinceStartup - startTime) / 0.3f);
			floorColumn.transform.localPosition = new Vector3(0f, fromY + (-currentFloor * floorHeight - fromY) * t, 0f);
			yield return null;
		}while(t < 1f);
	}

	public void OnClickBuyInApp(){
		OnPurchaseResult(InAppBilling.Purchase());
	}

	public void OnClickRestorePurchase(){
		OnPurchaseResult(InAppBilling.Restore());
	}

	void OnPurchaseResult(bool isPaid){
		if(isPaid){
			_isBannerRemoved = true;
			HideBanner(true);
		}else{
			CautionUI.Instance.OpenNotification("การสั่งซื้อไม่สำเร็จ กรุณาลองใหม่อีกครั้ง");
		}
	}
}
