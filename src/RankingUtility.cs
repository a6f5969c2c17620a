/*
 * Wraps Unity's Social API for the leaderboard: it authenticates, reports a score to a named board
 * and shows the boards, logging each result.
 */
using UnityEngine;

//ランキング（Game Center）
public class RankingUtility {

	//認証
	public static void Auth () {
		Social.localUser.Authenticate (success => Debug.Log ("ランキング認証: " + success));
	}

	//スコア送信
	public static void ReportScore (string leaderboardId, long score) {
		Social.ReportScore (score, leaderboardId, success => Debug.Log ("ランキング送信 " + leaderboardId + ": " + score));
	}

	//ランキング表示
	public static void ShowLeaderboardUI () {
		Social.ShowLeaderboardUI ();
	}
}
