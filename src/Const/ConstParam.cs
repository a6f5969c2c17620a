/*
 * Holds the game's shared tuning values and storage keys as static members of one class, read by
 * other classes without creating an instance. The GameMode enum selects which set of drop
 * intervals and flags applies. The string constants name PlayerPrefs entries for high scores and
 * volume levels. The floats give times in seconds, move speeds and world-space bounds.
 */
using UnityEngine;

namespace Const{
    public class ConstParam{
		// 難易度定義
		public enum GameMode {
			EASY,
			NORMAL,
			HARD,
			ENDRESS
		}

		//ハイスコア保存キー
		public const string HIGH_SCORE_EASY = "highScoreEasy";
		public const string HIGH_SCORE_NORMAL = "highScoreNormal";
		public const string HIGH_SCORE_HARD = "highScoreHard";
		public const string HIGH_SCORE_ENDRESS = "highScoreEndress";

		//音量設定保存キー
		public const string BGM_VOLUME = "BGMvolume";
		public const string SE_VOLUME = "SEvolume";
		public const string VOICE_VOLUME = "VOICEvolume";




		// ゲーム時間
		public static float DEF_GAME_TIME = 60f;
		public static float DEF_ENDRESS_TIME = 60f;

		// ボーナス時間
		public static float DEF_BONUS_TIME = 5f;

		// キャラクターの移動スピード
		public static float DEF_CHAR_SPEED = 10f;
		public static float HIGH_CHAR_SPEED = 30f;


		// キャラクターの左右境界
		public static float LIMIT_LEFT_POS = -2.5f;
		/// <summary>
		/// The x range from -2.5 to 2.5 also bounds the random x of every item GameProgress drops,
		/// and its bonus patterns step across it in whole units.
		/// </summary>
		public static float LIMIT_RIGHT_POS = 2.5f;
		public static float LIMIT_TOP_POS = -4.9f;
		public static float LIMIT_BOTM_POS = -0.5f;
		public static float LIMIT_Touch_TOP_POS = 3.6f;

		//// メガみん定義（ハードのボーナスタイム中）
		public static float DEF_MEGAMI_TIME = 6.5f;
		//降ってくる位置
		public static float LIMIT_DISP_TOP_POS = 6f;
		/// <summary>
		/// DEF_REMANIG_TIME is the first delay before an ordinary drop in GameProgress, and
		/// DEF_HARD_REMANIG_TIME the first delay before the extra drop that runs when AppearMegami
		/// is set.
		/// </summary>
		public static float DEF_REMANIG_TIME = 0.5f;
		public static float DEF_HARD_REMANIG_TIME = 0.6f;

		//メガミを出す
		public static bool APPEAR_MEGAMI_EASY = false;
		public static bool APPEAR_MEGAMI_NORMAL = false;
		public static bool APPEAR_MEGAMI_HARD = true;

		//ランダム系の値
		public static float RANDOM_EASY_MIN = 0.5f;
		/// <summary>
		/// Each MIN/MAX pair bounds a Random.Range draw in GameProgress. The plain pair gives the
		/// seconds between ordinary drops and the SPECIAL pair the seconds between special drops;
		/// for example, EASY waits 0.5 to 1.0 s per ordinary drop.
		/// </summary>
		public static float RANDOM_EASY_MAX = 1.0f;
		public static float RANDOM_EASY_SPECIAL_MIN = 3.0f;
		public static float RANDOM_EASY_SPECIAL_MAX = 5.0f;

		public static float RANDOM_NORMAL_MIN = 0.3f;
		public static float RANDOM_NORMAL_MAX = 0.7f;
		public static float RANDOM_NORMAL_SPECIAL_MIN = 2.5f;
		public static float RANDOM_NORMAL_SPECIAL_MAX = 4.0f;

		public static float RANDOM_HARD_MIN = 0.25f;
		public static float RANDOM_HARD_MAX = 0.65f;
		public static float RANDOM_HARD_SPECIAL_MIN = 2.0f;
		public static float RANDOM_HARD_SPECIAL_MAX = 3.3f;

	}
}
