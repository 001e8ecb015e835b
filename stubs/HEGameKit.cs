// Stand-in for the game's platform kit: the leaderboard (HEGameKit), sharing (HEPlatform) and the
// in-app store (HEGspKit). Nothing leaves this machine; each prints what it would do. The store
// answers unpaid: only a test's own call to AnswerPaidInTests makes it answer "Success".
using System;
using System.Collections.Generic;
using UnityEngine;

public class HEGameLibEventArgs : EventArgs {

	public HEGameLibEventArgs(string message) {
		Message = message;
	}

	public string Message { get; private set; }
}

public static class HEGameKit {

	static Dictionary<string, int> s_bestScores = new Dictionary<string, int>();

	public static void InitGameKitModel(object model) {
	}

	// Keeps the best score reported to each leaderboard.
	public static void ReportScore(int score, string leaderboardId) {
		int best;
		if (!s_bestScores.TryGetValue(leaderboardId, out best) || score > best) {
			s_bestScores[leaderboardId] = score;
		}
	}

	public static void ShowLeaderboard() {
		Debug.Log("Leaderboard:" + (s_bestScores.Count == 0 ? " no scores" : ""));
		foreach (KeyValuePair<string, int> board in s_bestScores) {
			Debug.Log("  " + board.Key + ": " + board.Value);
		}
	}
}

public static class HEPlatform {

	public static void Share(string text, string imagePath, string url) {
		Debug.Log("Share: " + text + " | " + imagePath + " | " + url);
	}
}

public static class HEGspKit {

	static bool s_isPaid;

	public static EventHandler<HEGameLibEventArgs> PaymentComplete;

	// For tests only: the store answers that each later request was paid.
	public static void AnswerPaidInTests(bool isPaid) {
		s_isPaid = isPaid;
	}

	public static void RequestPayment(string productId) {
		Answer(productId + (s_isPaid ? ",Success" : ",Error"));
	}

	// Nothing was bought here, so nothing is restored.
	public static void RestoreIAP() {
		Answer(",Error");
	}

	static void Answer(string message) {
		Debug.Log("Store: " + message);
		if (PaymentComplete != null) {
			PaymentComplete(null, new HEGameLibEventArgs(message));
		}
	}
}
