// The start: builds the game's scene in code, as Unity would load it, plays the engine's frames,
// and sends typed messages: `Object Message [Argument]`.
using System;
using UnityEngine;

public static class Scene {

	/// <summary>
	/// A null parent leaves the object at the root. An inactive object hides its whole subtree, so
	/// GameObject.Find and PrintLabels skip its children until it is shown.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool isActive = true){
		var go = new GameObject(name);
		go.transform.parent = parent?.transform;
		go.SetActive(isActive);
		return go;
	}

	static UILabel Label(string name, GameObject parent = null, string text = ""){
		UILabel label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	// A new scene with its content server at url, played until the start's coroutines end.
	public static void Build(string url){
		// Clears the objects and coroutines of any earlier build, so repeated builds in one
		// process start empty. Each new object's Awake sets the static Instance fields again.
		Engine.Reset();
		// Stands for the project's assets: never active in the scene.
		GameObject prefabs = Make("Prefabs", null, false);

		QuizLocalData shipped = Make("QuizLocalData").AddComponent<QuizLocalData>();
		// answerChoiceIndex is 1-based. Here 1 marks the first choice. The next question's 3 marks
		// its third choice, and that question has no answerNote.
		shipped.quiz.Add(new QuizData { question = "คำถามที่หนึ่ง", choices = new[] { "ก", "ข", "ค", "ง" }, answerChoiceIndex = 1, answerNote = "คำตอบคือ ก" });
		shipped.quiz.Add(new QuizData { question = "คำถามที่สอง", choices = new[] { "จ", "ฉ", "ช", "ซ" }, answerChoiceIndex = 3 });

		GameManager manager = Make("GameManager").AddComponent<GameManager>();
		manager.bgAudio = manager.gameObject.AddComponent<AudioSource>();
		manager.correct = new AudioClip { name = "correct" };
		manager.wrong = new AudioClip { name = "wrong" };
		manager.maxFloorLabel = Label("MaxFloor", null, "0");
		manager.resultLabel = Label("Result", null, "0");
		manager.resultLabelPlayer1FirstResult = Label("Player1FirstResult", null, "0");
		manager.resultLabelPlayer1EndResult = Label("Player1EndResult", null, "0");
		manager.resultLabelPlayer2EndResult = Label("Player2EndResult", null, "0");
		// Stays inactive until a note is shown, so the Note label under it cannot be found in the
		// meantime.
		manager.notePanel = Make("NotePanel", null, false);
		manager.noteLabel = Label("Note", manager.notePanel);
		manager.screenCollider = Make("ScreenCollider", null, false);
		manager.loadingScreen = Make("LoadingScreen", null, false);
		manager.loadingLabel = Label("Loading", manager.loadingScreen);
		manager.questionLabel = Label("Question");
		manager.floorLabel = Label("Floor", null, "0");
		// The same URL is given to OpenLinkClick below, so a click on Banner opens it.
		manager.banner = new Banner { sprite = Make("Banner").AddComponent<UISprite>(), clickUrl = url + "banner.html" };
		manager.banner.sprite.gameObject.AddComponent<OpenLinkClick>().linkUrl = manager.banner.clickUrl;

		manager.choiceLabels = new UILabel[4];
		// i runs from 1 to 4 to match the 1-based answerChoiceIndex, while the label array is
		// 0-based. For example, Choice3 fills choiceLabels[2].
		for(int i=1; i<=4; i++){
			ButtonChoice choice = Make("Choice" + i).AddComponent<ButtonChoice>();
			choice.choiceIndex = i;
			manager.choiceLabels[i - 1] = Label("ChoiceLabel" + i, choice.gameObject);
			choice.signParent = Make("Signs" + i, choice.gameObject, false);
			choice.correctSign = Make("CorrectSign" + i, choice.signParent);
			choice.wrongSign = Make("WrongSign" + i, choice.signParent);
		}

		AddFloorGrid floorGrid = Make("FloorColumn").AddComponent<AddFloorGrid>();
		// The grid fills the very object that the manager slides as its floor column.
		floorGrid.targetParent = manager.floorColumn = floorGrid.gameObject;
		// The template sits under the inactive Prefabs object, so it is never found or printed as
		// a scene label.
		floorGrid.prefab = Label("FloorPrefab", prefabs).gameObject;
		floorGrid.namePrefix = "Floor";
		floorGrid.endNumber = 10;

		AnswerUI answerUI = Make("AnswerUI").AddComponent<AnswerUI>();
		answerUI.parent = Make("AnswerParent", answerUI.gameObject, false);
		answerUI.ansPanel = Make("AnswerPanel", answerUI.parent).AddComponent<UIPanel>();
		answerUI.table = Make("AnswerTable", answerUI.ansPanel.gameObject).AddComponent<UITable>();
		answerUI.processingLabel = Label("ProcessingLabel", Make("Processing", answerUI.gameObject, false));
		Answer row = Make("AnswerRow", prefabs).AddComponent<Answer>();
		row.questionLabel = Label("AnswerQuestion", row.gameObject);
		row.answerLabel = Label("AnswerChoice", row.gameObject);
		answerUI.answerPrefab = row.gameObject;

		CautionUI caution = Make("CautionUI").AddComponent<CautionUI>();
		caution.parentNotification = Make("CautionNotification", caution.gameObject, false);
		caution.notificationCautionLabel = Label("NotificationCaution", caution.parentNotification);
		caution.parentYesNo = Make("CautionYesNo", caution.gameObject, false);
		caution.yesNoCautionLabel = Label("YesNoCaution", caution.parentYesNo);
		caution.parentPurchase = Make("CautionPurchase", caution.gameObject, false);

		NotificationUI notification = Make("NotificationUI").AddComponent<NotificationUI>();
		notification.parent = Make("NotificationPanel", notification.gameObject, false);
		notification.textlabel = Label("NotificationText", notification.parent);

		DownloadQuizAssetBundle download = Make("DownloadQuizAssetBundle").AddComponent<DownloadQuizAssetBundle>();
		// The shipped set's version. The tests serve 2 to replace the set and 1 to keep it.
		download.quizCurrentVersion = 1;
		download.quizVersionUrl = url + "QuizVersion.txt";
		// The tests store the set at this URL followed by -standalone. That is the name
		// HelperClass.GetPlatformDLC gives when the build targets neither Android nor iOS.
		download.quizAssetBundlesUrl = url + "quiz";

		GameObject ranking = Make("Ranking");
		for(int i=1; i<=3; i++){
			GameObject entry = Make("Player" + i, ranking);
			entry.tag = "PlayerRanking";
			// Main passes this Collider as the argument when a typed third word names the entry.
			entry.AddComponent<Collider>();
			PlayerRanking player = entry.AddComponent<PlayerRanking>();
			player.picture = entry.AddComponent<UITexture>();
			player.pictureUrl = url + "player" + i + ".png";
			Label("Player" + i + "Shadow", entry);
		}
		ModShadowNumber shadowNumber = ranking.AddComponent<ModShadowNumber>();
		Make("LoadImageRankingTrigger", ranking).AddComponent<LoadImageRankingTrigger>();

		Camera.main = Make("MainCamera").AddComponent<Camera>();
		UIViewport viewport = Make("ViewportCamera").AddComponent<UIViewport>();
		viewport.gameObject.AddComponent<Camera>();
		// The main camera sits at the origin and the screen is 400 by 800, so WorldToScreenPoint
		// gives 400 pixels per unit. These corners then land at pixels (100, 600) and (300, 200),
		// the middle half of each side. The tests expect that as the rect (0.25, 0.25, 0.5, 0.5)
		// with size 0.5.
		viewport.topLeft = Make("TopLeft").transform;
		viewport.topLeft.localPosition = new Vector3(-0.25f, 0.5f, 0f);
		viewport.bottomRight = Make("BottomRight").transform;
		viewport.bottomRight.localPosition = new Vector3(0.25f, -0.5f, 0f);

		// This first frame wakes every active behaviour and calls Start on the enabled ones.
		// GameManager's Start then waits on the quiz download.
		Engine.Frame();
		// As the editor would, after their Start: each fills its part once.
		floorGrid.enabled = shadowNumber.enabled = true;
		// Frames run until no coroutine remains or 60 seconds pass.
		Engine.Run(60f);
	}

	static void PrintLabels(){
		foreach(UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>()){
			Console.WriteLine(label.name + " " + label.text);
		}
	}

	public static void Main(string[] args){
		Build(args[0]);
		PrintLabels();

		string line;
		while((line = Console.ReadLine()) != null){
			// The line splits into at most three parts, so the argument may hold spaces. For
			// example, "NotificationUI SetupUI a b" sends SetupUI with "a b".
			string[] words = line.Split(' ', 3);
			GameObject target = GameObject.Find(words[0]);
			// A line with no message word gets the same reply as an unknown name.
			if(target == null || words.Length < 2){
				Console.WriteLine("No object named " + words[0]);
				continue;
			}

			// If the third word names an active object that has a Collider, that Collider is
			// passed. For example, "LoadImageRankingTrigger OnTriggerStay Player2" passes
			// Player2's Collider. Otherwise the word itself is passed as a string.
			object argument = words.Length < 3 ? null : (object)GameObject.Find(words[2])?.GetComponent<Collider>() ?? words[2];
			Engine.Send(target, words[1], argument);
			// Up to three seconds of frames let the message's coroutines finish before the labels
			// are printed.
			Engine.Run(3f);
			PrintLabels();
		}
	}
}
