using UnityEngine;

public static class HelperClass {
	// Wraps text at width; isExceedBy3Lines: it takes more than 3 lines.
	public static string ProcessText(UILabel processingLabel, string text, int width, out bool isExceedBy3Lines){
		processingLabel.width = width;
		string processed = processingLabel.Wrap(text);

		isExceedBy3Lines = processed.Split('\n').Length > 3;
		return processed;
	}

	public static string GetPlatformDLC(){
#if UNITY_ANDROID
		return "android";
#elif UNITY_IOS
		return "ios";
#else
		return "standalone";
#endif
	}
}
