/*
 * Checks a remote quiz version number and, when it differs from quizCurrentVersion, downloads the
 * platform's quiz asset bundle and instantiates its QuizLocalData prefab. CheckAndDownloadQuiz is
 * a coroutine: it shows the loading screen, sets isLatestVersion, and hides the screen before
 * every exit. Success paths keep the screen up for at least two seconds of real time. Failure
 * paths close it at once and show a caution notification. Awake stores the component in the static
 * Instance, so it must run before callers use Instance.
 */
using System;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class DownloadQuizAssetBundle : MonoBehaviour
{
	public int quizCurrentVersion;

	public string quizVersionUrl = "http://content-host.example/quiz/QuizVersion.txt";

	public string quizAssetBundlesUrl = "http://content-host.example/quiz/quiz";

	public static DownloadQuizAssetBundle Instance { get; private set; }

	public ObscuredBool isLatestVersion { get; private set; }

	private void Awake()
	{
		DownloadQuizAssetBundle.Instance = this;
	}

	public IEnumerator CheckAndDownloadQuiz()
	{
		// Real time ignores timeScale; starting at 10.0 gives an end time of 12.0.
		float minimumEndTime = Time.realtimeSinceStartup + 2f;
		GameManager.Instance.EnableLoadingScreen(true, "กำลังอัพเดตคำถาม");
		this.isLatestVersion = false;
		// Stays -1 on a request error or non-positive text, which leads to the failure branch
		// below.
		int version = -1;
		using (WWW www = new WWW(this.quizVersionUrl + GameManager.urlTick))
		{
			while (!www.isDone)
			{
				yield return null;
			}
			if (www.error == null)
			{
				int checkVersion;
				if (int.TryParse(www.text, out checkVersion) && checkVersion > 0)
				{
					version = checkVersion;
				}
			}
			else
			{
				Debug.Log("WWW download had an error:" + www.error);
			}
		}
		if (this.quizCurrentVersion == version)
		{
			this.isLatestVersion = true;
			while (Time.realtimeSinceStartup < minimumEndTime)
			{
				yield return null;
			}
			GameManager.Instance.EnableLoadingScreen(false, string.Empty);
			yield break;
		}
		if (version <= 0)
		{
			this.isLatestVersion = false;
			GameManager.Instance.EnableLoadingScreen(false, string.Empty);
			CautionUI.Instance.OpenNotification("ไม่สามารถตรวจสอบคำถามล่าสุดจาก server คะแนนของคุณจะไม่ถูกบันทึก และจัดอันดับ");
			yield break;
		}
		string asset = this.quizAssetBundlesUrl + "-" + HelperClass.GetPlatformDLC();
		// The version number selects the cache entry, so a cached bundle is reused only for that
		// same version.
		using (WWW www = WWW.LoadFromCacheOrDownload(asset, version))
		{
			while (!www.isDone)
			{
				yield return null;
			}
			if (www.error != null)
			{
				Debug.Log("WWW download had an error:" + www.error);
				this.isLatestVersion = false;
				GameManager.Instance.EnableLoadingScreen(false, string.Empty);
				CautionUI.Instance.OpenNotification("ไม่สามารถตรวจสอบคำถามล่าสุดจาก server คะแนนของคุณจะไม่ถูกบันทึก และจัดอันดับ");
				yield break;
			}
			// Destroying the old data first keeps a single QuizLocalData object alive after the
			// new one is instantiated.
			if (QuizLocalData.Instance != null)
			{
				Destroy(QuizLocalData.Instance.gameObject);
				GC.Collect();
			}
			GameManager.Instance.playedQuiz.Clear();
			AssetBundle bundle = www.assetBundle;
			AssetBundleRequest request = bundle.LoadAssetAsync("QuizLocalData", typeof(GameObject));
			yield return request;
			Instantiate(request.asset);
			// Passing false frees the bundle but keeps the instantiated objects.
			bundle.Unload(false);
			this.isLatestVersion = true;
			yield return null;
			while (Time.realtimeSinceStartup < minimumEndTime)
			{
				yield return null;
			}
		}
		GameManager.Instance.EnableLoadingScreen(false, string.Empty);
	}
}
