/*
 * Runs the falling-item dropper for a play session, taking intervals and flags from the mode left
 * in Entrance.gameMode. Each frame, Update counts down several timers; when one runs out it
 * instantiates a prefab at a random x along the top edge and draws a new interval. When remon or
 * remonEndress has a bonusValue of 5 or more, a timed bonus phase with patterned drops replaces
 * the normal drops. When megamiPoint reaches 5 in a mode that allows it, megamiPop shows Megami
 * and drops paired columns. In ENDRESS mode, keikaTimeCheck raises the rates at 30 and 120
 * seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using Const;
public class GameProgress : MonoBehaviour {

	public Text kaikinLevelShow;

	/**
  	*  ゲーム画像群
	*/
	public List<GameObject> prefabList;

	public List<GameObject> rareList;

    /// <summary>
    /// Redrawn on every non-bonus frame, so the pattern used is the last one drawn before the bonus
    /// began.
    /// </summary>
    private int bonusTimeKind = 0;
	private int taterenCount = 0;
	private float taterenPlace = 0;

	/**
  	*  音たちの声
	*/
	private AudioSource[] _narasuYatu;

    public AudioClip bonusMusic;
    public AudioClip nomalMusic;
    public AudioClip megamiMusic;
    public AudioClip megamiVoice00;
    public AudioClip megamiVoice01;

	//姿
	public GameObject Megami;

	private float megamiVoiceKind;

	// ゲーム時間
	public static float bonusTime = Const.ConstParam.DEF_BONUS_TIME;
	
	private float _remainingTime = Const.ConstParam.DEF_REMANIG_TIME;
	private float _hardRemaningTime = Const.ConstParam.DEF_HARD_REMANIG_TIME;
	private float _specialRemainingTime = 3.0f;
	/// <summary>
	/// These countdowns, in seconds, time the extra drop, the special drops and the ENDRESS-only
	/// rareList[0] drop; the first one fires after 30 s.
	/// </summary>
	private float _endressJuiceRemaningTime = 30f;
	private float megamiTime = Const.ConstParam.DEF_MEGAMI_TIME;
	private float taterenFall = 0.6f;
	private float xFall = 0.6f;
	private float kaidanFall = 0.2f;
	/// <summary>
	/// Ordinary drops use 90, or 91 for the low-index items; patterns use one more and special
	/// drops one less, so overlapping items keep a fixed depth order.
	/// </summary>
	private int popPositionZ = 90;

	/**
  	*  状態保持
	*/
	// ボーナスタイムフラグ
	public static bool isBonus = false;
	// メガミフラグ
	private bool isMegami = false;
	//メガミから降ってくる
	public static float megamiPoint = 0f;
	public static bool megamiNo = false;



	//難易度設定　メガミ降らせることを決めます
	
	private bool AppearMegami ;
	//floatランダム最大値
	private float RandomRangeMin ;
	private float RandomRangeMax ;
	//特別ランダム
	private float SpecialRandomMin;
	private float SpecialRandomMax;

	private bool endressNomalCheck = false;
	private bool endressHardChesk = false;



	void Start () 
	{
		//機能
		_narasuYatu = GetComponents<AudioSource> ();

		gameParameterSettings();


	}

	private void gameParameterSettings() {


		//初期化
		isMegami = false;
		megamiTime = Const.ConstParam.DEF_MEGAMI_TIME;
		megamiNo = false;
		// Clears the static counters, since static values remain from an earlier session.
		remon.bonusValue = 0;
		remonEndress.bonusValue = 0;
		megamiPoint = 0f;

		if(Entrance.gameMode == Const.ConstParam.GameMode.EASY) {
			AppearMegami = Const.ConstParam.APPEAR_MEGAMI_EASY;
			RandomRangeMin = Const.ConstParam.RANDOM_EASY_MIN;
			RandomRangeMax = Const.ConstParam.RANDOM_EASY_MAX;
			SpecialRandomMin = Const.ConstParam.RANDOM_EASY_SPECIAL_MIN;
			SpecialRandomMax = Const.ConstParam.RANDOM_EASY_SPECIAL_MAX;

		} else if (Entrance.gameMode == Const.ConstParam.GameMode.NORMAL) {
			AppearMegami = Const.ConstParam.APPEAR_MEGAMI_NORMAL;
			RandomRangeMin = Const.ConstParam.RANDOM_NORMAL_MIN;
			RandomRangeMax = Const.ConstParam.RANDOM_NORMAL_MAX;
			SpecialRandomMax = Const.ConstParam.RANDOM_NORMAL_SPECIAL_MAX;
			SpecialRandomMin = Const.ConstParam.RANDOM_NORMAL_SPECIAL_MIN;

		} else if (Entrance.gameMode == Const.ConstParam.GameMode.HARD) {
			AppearMegami = Const.ConstParam.APPEAR_MEGAMI_HARD;
			RandomRangeMin = Const.ConstParam.RANDOM_HARD_MIN;
			RandomRangeMax = Const.ConstParam.RANDOM_HARD_MAX;
			SpecialRandomMax = Const.ConstParam.RANDOM_HARD_SPECIAL_MAX;
			SpecialRandomMin = Const.ConstParam.RANDOM_HARD_SPECIAL_MIN;
		} else if (Entrance.gameMode == Const.ConstParam.GameMode.ENDRESS) {
			AppearMegami = Const.ConstParam.APPEAR_MEGAMI_EASY;
			RandomRangeMin = Const.ConstParam.RANDOM_EASY_MIN;
			RandomRangeMax = Const.ConstParam.RANDOM_EASY_MAX;
			SpecialRandomMax = Const.ConstParam.RANDOM_EASY_SPECIAL_MAX;
			SpecialRandomMin = Const.ConstParam.RANDOM_EASY_SPECIAL_MIN;
		}

	}


	void Update () 
	{

		// megamiNo blocks the Megami phase while a bonus runs. Once started, megamiPop is called
		// every frame until megamiTime runs out, because megamiPoint stays at 5 or more until
		// then.
		if (AppearMegami && megamiPoint >= 5f && !megamiNo) {
			megamiPop () ;
		}

		//周回モード進化
		if (Entrance.gameMode == Const.ConstParam.GameMode.ENDRESS) {
			keikaTimeCheck();
		}
		//残り時間の更新
		_remainingTime = _remainingTime - Time.deltaTime;
		_hardRemaningTime = _hardRemaningTime - Time.deltaTime;
		_specialRemainingTime = _specialRemainingTime - Time.deltaTime;
		_endressJuiceRemaningTime = _endressJuiceRemaningTime - Time.deltaTime;



		//ボーナスタイム
		if ((remon.bonusValue >= 5f && ! isMegami) || (remonEndress.bonusValue >= 5f && ! isMegami)) {
			isBonus = true;
			megamiNo = true;
			// bonusTime equals its default only on the first bonus frame, so the music starts and
			// 7 is added to both gameTime counters once per bonus.
			if (bonusTime == Const.ConstParam.DEF_BONUS_TIME) {
				playMusic (bonusMusic);
				remon.gameTime += 7;
				remonEndress.gameTime += 7;
            }
			bonusTime -= Time.deltaTime;
			
			// During the bonus, the chosen pattern replaces ordinary drops each time
			// _remainingTime runs out, and each pattern sets its own interval.
			if(_remainingTime <= 0 && bonusTime >= 0f) {
				fathBonusTime(bonusTimeKind);
            }


			// After about 5 s the music, bonusTime and both bonus counters are reset, and Megami
			// is allowed again.
			if (bonusTime < 0f) {
				isBonus = false;
				playMusic (nomalMusic);
				bonusTime = Const.ConstParam.DEF_BONUS_TIME;
                remon.bonusValue = 0;
				remonEndress.bonusValue = 0;
				megamiNo = false;
			}
		} else {
			isBonus = false;

			//テグスのしごと

			int tegusLong = prefabList.Count;
			int itemRare = rareList.Count;
			int keikaobj = 0;




			// Only in modes where AppearMegami is set: it first fires after 0.6 s, then every 10
			// s. Random.Range with ints excludes the upper bound, so it picks index 5 up to the
			// last one, and prefabList needs more than five entries.
			if ( this.AppearMegami && this._hardRemaningTime <= 0) {

				Instantiate (prefabList[UnityEngine.Random.Range(5,tegusLong)], new Vector3 (UnityEngine.Random.Range (Const.ConstParam.LIMIT_LEFT_POS, Const.ConstParam.LIMIT_RIGHT_POS), Const.ConstParam.LIMIT_DISP_TOP_POS, popPositionZ), Quaternion.identity);



				this._hardRemaningTime = 10f;
				
			}

			bonusTimeKind = UnityEngine.Random.Range (0,3);
			if (_remainingTime <= 0)
			{

				// Range(0,11) gives 0 to 10, so 7 draws in 11 take the first branch. That branch
				// drops index 1 one time in 4 and index 0 otherwise, at z 91. The other 4 in 11
				// drop index 5 or above.
				int cakeKaku = UnityEngine.Random.Range (0,11);
				if (cakeKaku <= 6) {

					if ( UnityEngine.Random.Range (0,4) == 0) {
						keikaobj = 1;
					} else {
						keikaobj = 0;
					}

					popPositionZ = 91;
				} else {

					keikaobj = UnityEngine.Random.Range (5,tegusLong);
					popPositionZ = 90;
				}
				Instantiate (prefabList[keikaobj], new Vector3 (UnityEngine.Random.Range (Const.ConstParam.LIMIT_LEFT_POS, Const.ConstParam.LIMIT_RIGHT_POS), Const.ConstParam.LIMIT_DISP_TOP_POS, popPositionZ), Quaternion.identity);

				// Values run 0 to 199, so about 1 ordinary drop in 200 adds a rare item from
				// rareList index 1 onward; index 0 is kept for the ENDRESS drop.
				int kaku = UnityEngine.Random.Range (0,200);

				if(kaku == 1){
					Instantiate (rareList[UnityEngine.Random.Range(1,itemRare)], new Vector3 (UnityEngine.Random.Range (Const.ConstParam.LIMIT_LEFT_POS, Const.ConstParam.LIMIT_RIGHT_POS), Const.ConstParam.LIMIT_DISP_TOP_POS, popPositionZ), Quaternion.identity);
				}

				// Each new interval is drawn from the mode's range; for example, HARD waits 0.25
				// to 0.65 s.
				_remainingTime = UnityEngine.Random.Range (RandomRangeMin, RandomRangeMax);
				popPositionZ = 90;
			}

			if (_specialRemainingTime <= 0) {
				// Special drops use prefabList indexes 2 to 4.
				Instantiate(prefabList[UnityEngine.Random.Range(2,5)], new Vector3 (UnityEngine.Random.Range (Const.ConstParam.LIMIT_LEFT_POS, Const.ConstParam.LIMIT_RIGHT_POS), Const.ConstParam.LIMIT_DISP_TOP_POS , popPositionZ - 1),Quaternion.identity);
				_specialRemainingTime = UnityEngine.Random.Range(SpecialRandomMin,SpecialRandomMax);

			}

			if(Entrance.gameMode == Const.ConstParam.GameMode.ENDRESS && _endressJuiceRemaningTime <= 0) {
				Instantiate(rareList[0], new Vector3 (UnityEngine.Random.Range (Const.ConstParam.LIMIT_LEFT_POS, Const.ConstParam.LIMIT_RIGHT_POS), Const.ConstParam.LIMIT_DISP_TOP_POS , popPositionZ - 1),Quaternion.identity);
				_endressJuiceRemaningTime = UnityEngine.Random.Range(20f,30f);

			}



		}
		
	}

	//音楽再生
    private void playMusic(AudioClip acMusic){
		// Replacing the clip and calling Play stops whatever track source 0 was playing.
		_narasuYatu[0].clip = acMusic;
        _narasuYatu[0].Play();

		
	}

	//ボーナスチャンスの種類決定・執行
	private void fathBonusTime(int bonusKind){

		// Kinds 0, 1 and 2 select the step, cross and column patterns; any other value drops
		// nothing.
		switch(bonusKind) {
			case 0:
                this.getBonusTimeKaidan();
				break;
			case 1:
                this.getBonusTimeX();
				break;
			case 2:
				this.getBonusTimeTateren();
				break;
			default:
				break;
		}

	}

	// 階段ボーナスチャンス
	private void getBonusTimeKaidan(){
		
		// The loop runs for x = -2.5, -1.5, -0.5, 0.5, 1.5 and 2.5, six items, with y raised by
		// 0.2 × x, so the line rises from 5.5 to 6.5.
		for (float i = Const.ConstParam.LIMIT_LEFT_POS; i <= Const.ConstParam.LIMIT_RIGHT_POS; i ++){
			Instantiate (prefabList[0], new Vector3 (i, Const.ConstParam.LIMIT_DISP_TOP_POS +(i * 0.2f), popPositionZ + 1), Quaternion.identity);
		}
		_remainingTime = kaidanFall;

	}

	// クロスボーナスチャンス
	private void getBonusTimeX(){
		// For the same six x values it places items at x and -x at the same height, so two
		// diagonals cross; y runs from 5.25 to 6.75.
		for (float i = Const.ConstParam.LIMIT_LEFT_POS; i <= Const.ConstParam.LIMIT_RIGHT_POS; i ++){
			Instantiate (prefabList[0], new Vector3 (i, Const.ConstParam.LIMIT_DISP_TOP_POS +(i * 0.3f), popPositionZ + 1), Quaternion.identity);
			Instantiate (prefabList[0], new Vector3 (-i, Const.ConstParam.LIMIT_DISP_TOP_POS +(i * 0.3f), popPositionZ + 1), Quaternion.identity);
		}
		_remainingTime = xFall;
	}

	// たてれんボーナスチャンス
	private void getBonusTimeTateren() {

		// A new x is drawn only when the count is 0. Each call adds 9, so the count goes 9, then
		// 18, which resets it, and one x is used for two calls. Capping x at 0.7 below the right
		// limit keeps the second column inside it.
		if ( taterenCount == 0 ) {
			taterenPlace = UnityEngine.Random.Range(Const.ConstParam.LIMIT_LEFT_POS, Const.ConstParam.LIMIT_RIGHT_POS - 0.7f);
		}
			// Two columns 0.7 apart, nine items each, stacked 0.6 apart from y 6 to 10.8.
			for (int j = 0; j <= 8; j ++){
				taterenCount++;
				Instantiate (prefabList[0], new Vector3 (taterenPlace, Const.ConstParam.LIMIT_DISP_TOP_POS + (j * 0.6f), popPositionZ + 1), Quaternion.identity);
				Instantiate (prefabList[0], new Vector3 (taterenPlace + 0.7f, Const.ConstParam.LIMIT_DISP_TOP_POS + (j * 0.6f), popPositionZ + 1), Quaternion.identity);
			}
		
		if (taterenCount >= 10) {
			taterenCount = 0;
		}
		_remainingTime = taterenFall;

	}


	//メガミ出現
	private void megamiPop() {

        isMegami = true;
        Megami.SetActive (true);

		// Range with int arguments gives 0 or 1.
		megamiVoiceKind = UnityEngine.Random.Range(0,2);

		// Update also decrements _remainingTime, so during the Megami phase it runs down at twice
		// the normal rate.
		_remainingTime = _remainingTime - Time.deltaTime;
		_narasuYatu[0].volume = 0.7f;
		// On the first frame only, this adds 7 and 10 to the gameTime counters, starts the music
		// and plays one of two voice clips.
		if (megamiTime == Const.ConstParam.DEF_MEGAMI_TIME) {
			
			remon.gameTime += 7;
			remonEndress.gameTime += 10;
			playMusic (megamiMusic);

			if(megamiVoiceKind == 0){
				_narasuYatu[1].clip = megamiVoice00;
				_narasuYatu[1].Play();
			}else{
				_narasuYatu[1].clip = megamiVoice01;
				_narasuYatu[1].Play();
			}
			

		}
        megamiTime = megamiTime - Time.deltaTime;

		if (_remainingTime <= 0) {
        
			if ( taterenCount == 0 ) {
				taterenPlace = UnityEngine.Random.Range(Const.ConstParam.LIMIT_LEFT_POS, Const.ConstParam.LIMIT_RIGHT_POS - 1f);
			}
			
			// Eight items per column, 1 apart, from prefabList[8], so the list needs at least nine
			// entries. The count goes 8, then 16, which resets it, so each x also serves two
			// drops.
			for (int j = 0; j <= 7; j ++){
				taterenCount++;
				Instantiate (prefabList[8], new Vector3 (taterenPlace, Const.ConstParam.LIMIT_DISP_TOP_POS + (j * 0.6f), popPositionZ), Quaternion.identity);
				Instantiate (prefabList[8], new Vector3 (taterenPlace + 1f, Const.ConstParam.LIMIT_DISP_TOP_POS + (j * 0.6f), popPositionZ), Quaternion.identity);
			}


			if (taterenCount >= 10) {
				taterenCount = 0;
			}
			_remainingTime = taterenFall;


        }

		// After DEF_MEGAMI_TIME (6.5 s), megamiPoint, the music, the volume and the Megami object
		// are reset.
		if (megamiTime < 0f) {
			this.isMegami = false;
			megamiPoint = 0f;
			playMusic (nomalMusic);
			megamiTime = Const.ConstParam.DEF_MEGAMI_TIME;

			megamiNo = false;
			_narasuYatu[0].volume = 1f;
			Megami.SetActive (false);
		}

	}

	/* 経過時間による出現制御の切り替え
	 * ノーマル	30秒
	 * ハード	2分
	 */
	private void keikaTimeCheck(){
		
		// Each step applies once, guarded by its flag: at 30 s the NORMAL values take over, and at
		// 120 s the HARD values, which also turn on the extra drop and the Megami phase.
		if(remonEndress._keikaGameTime >= 30f && !endressNomalCheck) {
			AppearMegami = Const.ConstParam.APPEAR_MEGAMI_NORMAL;
			RandomRangeMin = Const.ConstParam.RANDOM_NORMAL_MIN;
			RandomRangeMax = Const.ConstParam.RANDOM_NORMAL_MAX;
			SpecialRandomMax = Const.ConstParam.RANDOM_NORMAL_SPECIAL_MAX;
			SpecialRandomMin = Const.ConstParam.RANDOM_NORMAL_SPECIAL_MIN;
			kaikinLevelShow.text = "level 2";
			endressNomalCheck = true;
		}
		if(remonEndress._keikaGameTime >= 120f && ! endressHardChesk){
			AppearMegami = Const.ConstParam.APPEAR_MEGAMI_HARD;
			RandomRangeMin = Const.ConstParam.RANDOM_HARD_MIN;
			RandomRangeMax = Const.ConstParam.RANDOM_HARD_MAX;
			SpecialRandomMax = Const.ConstParam.RANDOM_HARD_SPECIAL_MAX;
			SpecialRandomMin = Const.ConstParam.RANDOM_HARD_SPECIAL_MIN;
			kaikinLevelShow.text = "level 3";
			endressHardChesk = true;
		}

	}

}
