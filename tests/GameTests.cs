/*
 * xUnit tests that each rebuild the example scene over a fresh temporary folder used as the
 * content server. They send messages to named objects as the example's console loop does, then
 * check the labels, console output and game state that follow. Play chooses whether a version file
 * exists. Send captures what up to three seconds of frames print. Text gives null whenever the
 * named object is missing or hidden.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Each test builds the start's scene; the engine and the game keep static instances.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	string url;

	/// <summary>
	/// With no version, no QuizVersion.txt is written. Of the ranking pictures, only player2.png
	/// exists.
	/// </summary>
	void Play(string version = null){
		string dir = Directory.CreateTempSubdirectory().FullName + "/";
		if(version != null) File.WriteAllText(dir + "QuizVersion.txt", version);
		// The stub's Wrap fits 200 * 2 / 20 = 20 characters per line at the default width and font
		// size. The 25 digits therefore wrap after the twentieth, which is the text the review
		// test expects. Index 4 marks the fourth choice, d.
		File.WriteAllText(dir + "quiz-standalone", """{"quiz":[{"question":"1234567890123456789012345","choices":["a","b","c","d"],"answerChoiceIndex":4}]}""");
		File.WriteAllText(dir + "player2.png", "png");
		url = new Uri(dir).AbsoluteUri;
		Scene.Build(url);
	}

	static string Send(string name, string message, object argument = null){
		var output = new StringWriter();
		Console.SetOut(output);
		Engine.Send(GameObject.Find(name), message, argument);
		Engine.Run(3f);
		return output.ToString();
	}

	static string Text(string name){ return GameObject.Find(name)?.GetComponent<UILabel>().text; }

	static string[] Texts(params string[] names){ return Array.ConvertAll(names, Text); }

	static GameManager Manager => GameManager.Instance;

	[Fact]
	public void RightAnswerClimbsAndShowsTheNextQuestion(){
		Play();
		// Choice1 matches the first question's answer index 1, so the floor and every result
		// become 1 and the second question shows.
		Assert.Contains("PlayOneShot correct", Send("Choice1", "OnClick"));
		Assert.Equal(new[] { "1", "1", "1", "1", "1", "คำถามที่สอง" }, Texts("Floor", "MaxFloor", "Result", "Player1FirstResult", "Player1EndResult", "Question"));
	}

	[Fact]
	public void WrongAnswerFallsShowsTheNoteAndWrapsAndGameOverStopsAll(){
		Play();
		// As player 2, Choice1 is wrong for the second question, whose answer is 3. The floor
		// falls to 0, the best stays 1, and Player2EndResult records 1.
		Manager.isPlayer2Playing = true;
		Send("Choice1", "OnClick");
		Assert.Contains("PlayOneShot wrong", Send("Choice1", "OnClick"));
		Assert.Equal(new[] { "0", "1", "1", "0", "คำถามที่หนึ่ง" }, Texts("Floor", "MaxFloor", "Player2EndResult", "Player1EndResult", "Question"));
		// Choice2 is wrong for the first question. Its note is visible after one frame and hidden
		// again once the frames run on.
		Engine.Send(GameObject.Find("Choice2"), "OnClick", null);
		Engine.Frame();
		Assert.Equal("คำตอบคือ ก", Text("Note"));
		Engine.Run(3f);
		Assert.Null(Text("Note"));
		Manager.isPlayer2Playing = false;
		Send("Choice3", "OnClick");
		// After isGameOver is set, a click prints nothing and leaves the labels unchanged.
		Manager.isGameOver = true;
		Assert.Empty(Send("Choice1", "OnClick"));
		Assert.Equal(new[] { "1", "0", "คำถามที่หนึ่ง" }, Texts("Floor", "Player1EndResult", "Question"));
	}

	[Fact]
	public void ReviewListsThePlayedQuestionsAndHidesTheBannerWhileOpen(){
		Play("2");
		Send("AnswerUI", "Open");
		// Version 2 is newer than the scene's 1, so the reviewed row shows the downloaded
		// question.
		Assert.Equal(new[] { "12345678901234567890\n12345", "d" }, Texts("AnswerQuestion", "AnswerChoice"));
		Assert.Null(GameObject.Find("Banner"));
		Send("AnswerUI", "Close");
		Assert.Null(Text("AnswerChoice"));
		Assert.NotNull(GameObject.Find("Banner"));
		// Rows are reused, and the extra ones hidden.
		Manager.playedQuiz.Add(Manager.quiz[0]);
		Send("AnswerUI", "Open");
		Manager.playedQuiz.RemoveAt(0);
		Send("AnswerUI", "Open");
		Assert.Equal(2, AnswerUI.Instance.table.transform.childCount);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<Answer>());
	}

	[Fact]
	public void CautionDialogsTellYesAndNo(){
		Play();
		CautionUI.Instance.OpenYesNo("ตกลง?");
		Assert.Equal("ตกลง?", Text("YesNoCaution"));
		Send("CautionUI", "Accept");
		Assert.True(CautionUI.Instance.isYes);
		Assert.Null(Text("YesNoCaution"));
		Send("CautionUI", "Close");
		Assert.False(CautionUI.Instance.isYes);
	}

	[Fact]
	public void PurchaseUnpaidGivesANoticeAndPaidRemovesTheBannerForGood(){
		Play();
		// Billing answers unpaid, so a notice opens and the banner stays.
		Send("CautionUI", "AcceptPurchase");
		Assert.Equal("การสั่งซื้อไม่สำเร็จ กรุณาลองใหม่อีกครั้ง", Text("NotificationCaution"));
		Assert.NotNull(GameObject.Find("Banner"));
		InAppBilling.SetPaid(true);
		Send("CautionUI", "RestorePurchase");
		// Even with billing unpaid again and HideBanner(false) called, the removed banner stays
		// hidden.
		InAppBilling.SetPaid(false);
		Manager.HideBanner(false);
		Assert.Null(GameObject.Find("Banner"));
	}

	[Fact]
	public void NotificationPopupShowsAndCloses(){
		Play();
		Send("NotificationUI", "SetupUI", "สวัสดี");
		Assert.Equal("สวัสดี", Text("NotificationText"));
		Send("NotificationUI", "OnClickClose");
		Assert.Null(Text("NotificationText"));
	}

	[Fact]
	public void NewerQuestionsReplaceTheShippedOnes(){
		Play("2");
		Assert.Equal(new[] { "d", null }, Texts("ChoiceLabel4", "Loading"));
		Assert.Single(UnityEngine.Object.FindObjectsOfType<QuizLocalData>());
	}

	[Fact]
	public void SameVersionKeepsTheQuestionsAndNoServerGivesTheNotice(){
		// Version 1 keeps the shipped fourth choice with no notice. With no version file, the
		// shipped set stays too and a notice opens.
		Play("1");
		Assert.Equal(new[] { "ง", null }, Texts("ChoiceLabel4", "NotificationCaution"));
		Play();
		Assert.Equal("ง", Text("ChoiceLabel4"));
		Assert.StartsWith("ไม่สามารถตรวจสอบคำถามล่าสุดจาก server", Text("NotificationCaution"));
	}

	[Fact]
	public void RankingLoadsAnEntrysPictureOnce(){
		Play();
		// Only player2.png exists, so Player3's download fails and its texture stays null. A
		// second trigger on Player3 prints nothing, because the entry already counts as loaded.
		foreach(string name in new[] { "Player2", "Player3" }) Send("LoadImageRankingTrigger", "OnTriggerStay", GameObject.Find(name).GetComponent<Collider>());
		Assert.NotNull(GameObject.Find("Player2").GetComponent<UITexture>().mainTexture);
		Assert.Null(GameObject.Find("Player3").GetComponent<UITexture>().mainTexture);
		Assert.Empty(Send("LoadImageRankingTrigger", "OnTriggerStay", GameObject.Find("Player3").GetComponent<Collider>()));
	}

	[Fact]
	public void BannerClickOpensItsLink(){
		Play();
		Assert.Contains("OpenURL " + url + "banner.html", Send("Banner", "OnClick"));
	}

	[Fact]
	public void FloorColumnIsFilledOnce(){
		Play();
		Transform column = GameObject.Find("FloorColumn").transform;
		Assert.Equal(new[] { "10", "Floor07", "7" }, new[] { column.childCount.ToString(), column.GetChild(6).name, Text("Floor07") });
	}

	[Fact]
	public void RankingShadowLabelsAreNumbered(){
		Play();
		Assert.Equal(new[] { "1", "2", "3" }, Texts("Player1Shadow", "Player2Shadow", "Player3Shadow"));
	}

	[Fact]
	public void ViewportFitsBetweenItsCorners(){
		Play();
		Camera camera = GameObject.Find("ViewportCamera").GetComponent<Camera>();
		Assert.Equal((new Rect(0.25f, 0.25f, 0.5f, 0.5f), 0.5f), (camera.rect, camera.orthographicSize));
	}
}
