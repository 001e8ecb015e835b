// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialized; a video plays to
// its end, so the callback gets ShowResult.Finished. Nothing is shown; a line is printed.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult {
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions {

		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {

		static bool s_isInitialized;

		public static void Initialize(string gameId, bool testMode) {
			s_isInitialized = true;
		}

		public static bool IsReady(string placementId) {
			return s_isInitialized;
		}

		public static void Show(string placementId, ShowOptions showOptions) {
			Debug.Log("Ad: video shown to its end");
			if (showOptions != null && showOptions.resultCallback != null) {
				showOptions.resultCallback(ShowResult.Finished);
			}
		}
	}
}
