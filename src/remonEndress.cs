/*
 * Runs one timed endless round. making resets the static round state and the HUD. Each Update
 * counts elapsed time up and the round timer down, ticks the invulnerability timer, recolours the
 * HUD and moves the character toward a held touch, until time or lives run out and dispResult
 * freezes time and shows results. ApplyDamage, lifePlus and the buttons change the same fields;
 * pausing sets stopFlg and timeScale 0, and resuming clears both.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class remonEndress : MonoBehaviour {
   
	[SerializeField]
	public Text mutekiText;
	public Sprite  _lankImageS;
	public Sprite  _lankImageA;
	public Sprite  _lankImageB;
	public Sprite  _lankImageC;
	public Sprite  _lankImageD;
	public Sprite  _lankImageV;

	//残機表示オブジェクト
	public Image _Life00;
	public Image _Life01;
	public Image _Life02;
	public Image _Life03;

	//活性、不活性の画像取得
	public Sprite _lifeFalse;
	public Sprite _lifeTrue;
	
	/// <summary>
	/// Static, like score, gameTime and the bonus fields, so values outlive a scene reload until
	/// making resets them; holds 0–4, one per life icon.
	/// </summary>
	public static int lifepPoint;
	public GameObject _tutorial;
	public GameObject _tutorialBlack;
	public FoodCollectible oyasaiValue;
	public oyasaiCount _oyasaiCount;
	
	//経過時間
	public Text _keikaTimeText;

	//各テキスト
	public Text _timeText;
	public Text _scoreText;
	public Slider _bonusSli;

	//各Imageオブジェクト
	public Image _Black;
	public Transform _graphicRemon;
	public GameObject _rankImage;
	public GameObject _retry;
	public GameObject _Back;
	public GameObject _Continue;
	public GameObject _Stop;
	public GameObject _StopContinue;
	public GameObject _volumeUI;
	public GameObject _tweet;
	public GameObject _tutorialBtn;

	//女神描画物
	public GameObject Megami;

	//スコア
	public static float  score = 0;

	//時間
	public static float _keikaGameTime = 0;
	public static float gameTime = Const.ConstParam.DEF_ENDRESS_TIME;

	public static float bonusValue=0;
	public static float bonusTime = 0;

	//スピード
	public float speed = Const.ConstParam.DEF_CHAR_SPEED;

	//停止のフラグ管理
	private bool stopFlg = false;

	//ハイスコア用
	PlayerData playerData;
	public Text _HighScoreText;
	private bool highscoreFlg;
	public GameObject _highScoreBalloon;
	private float highScore = 0;
	/// <summary>
	/// Guards oyasaiSave so item totals are saved and the interstitial is shown once, although
	/// dispResult runs every frame after the round ends.
	/// </summary>
	private bool oyasaiSaveFlg = false;

	public GameObject DialogWindow;

	public VolumeUIController VolumeUIController;

	private Vector3 _movePoint;
	private string key = string.Empty;
	private string tweetLevel = "Empty";

	void Start () {
		playerData = gameObject.AddComponent<PlayerData> ();
		making ();
	}

	private void Update() {

		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
					gamingAndroidBackBtn ();
			}
		}

		//ポーズ中
		if (stopFlg) {
			return;
		}

		//終了条件
		if (gameTime <= 0 | lifepPoint <= 0) {
			dispResult ();
			return;
	}


		// Both texts show the value from before this frame's deltaTime is applied, so they lag one
		// frame.
		_keikaTimeText.text = jikanKeisan();//経過時間
		_keikaGameTime += Time.deltaTime;

		_timeText.text = gameTime.ToString ("00.00");
		gameTime -= Time.deltaTime;

		// Keeps falling below zero after invulnerability ends; ApplyDamage treats any negative
		// value as vulnerable.
		mutekiTimer -= Time.deltaTime;
		mutekiText.text = mutekiTimer.ToString ("00.00");
		mutekianimatorCheck ();

		//ここからは制御操作
		if (score > highScore && highScore > 0f) {
			_scoreText.color = new Color (0.4f, 0.8f, 0.4f, 1f);
		}else{
			_scoreText.color = Color.gray;
		}

		if (gameTime <= 10) {
			_timeText.color = new Color (0.7f, 0.4f, 0.5f, 1f);
		} else {
			_timeText.color = Color.gray;
		}

		if (Input.GetKey (KeyCode.Space)) {
			speed = Const.ConstParam.HIGH_CHAR_SPEED;
		} else {
			speed = Const.ConstParam.DEF_CHAR_SPEED;
		}

		setSliderValue ();

		//Android用
		if (Input.GetMouseButton (0)) {
			ROnMouseDown ();
		}
	}

	/**
	 * 時間加算
	 */
	private void getPlusPoint(float point) {
		gameTime += point;
	}

	private void getBonusPoint() {
		bonusValue++;
		_bonusSli.value = bonusValue;
	}

	/// <summary>
	/// During a bonus the slider shows GameProgress.bonusTime instead of the pickup count set by
	/// getBonusPoint.
	/// </summary>
	private void setSliderValue() {
		if (GameProgress.isBonus) {
			_bonusSli.value = GameProgress.bonusTime;
		}
	}

	/// <summary>
	/// Must run before play, since the static fields keep the last round's values across the reload
	/// btnRetry does; it also restores Time.timeScale to 1, which the pause and result screens
	/// leave at 0.
	/// </summary>
	private void making() {
		lifepPoint = 4;
		_keikaGameTime = 0;

		_oyasaiCount.Reset();

		gameTime = Const.ConstParam.DEF_ENDRESS_TIME;

		GameProgress.bonusTime = Const.ConstParam.DEF_BONUS_TIME;
		bonusValue=0;
		_bonusSli.value = 0;
		GameProgress.isBonus=false;

		score = 0;
		_scoreText.text = "Score: 0";
		_scoreText.rectTransform.localPosition = new Vector3 (0,480,-50);
		_scoreText.fontSize = 70;
		_scoreText.color = Color.gray;

		_timeText.text = gameTime.ToString ();
		_timeText.color = Color.gray;

		_Back.SetActive (false);
		_Black.enabled=false;
		Time.timeScale = 1;
		_retry.SetActive (false);
		_Continue.SetActive (false);
		_Stop.SetActive (true);
		_volumeUI.SetActive (false);
		_tweet.SetActive (false);
		_StopContinue.SetActive(false);
		_rankImage.SetActive (false);
			//ハイスコア
			highScoreIkutu();
			_HighScoreText.text = "HighScore:" + highScore.ToString ();
			_HighScoreText.rectTransform.localPosition = new Vector3 (0,-344,-50);
			_highScoreBalloon.SetActive (false);

		stopFlg = false;
		GameProgress.megamiPoint = 0f;
		oyasaiSaveFlg = false;
	}

	/**
	 * 終了時の表示物群
	 */
	private void dispResult() {
		// Update keeps running, so the two flags below keep the save and high-score steps to once
		// per round.
		Time.timeScale = 0f;

		_timeText.text = "00.00";
		_timeText.color = Color.white;

		_scoreText.rectTransform.localPosition = new Vector3 (0,268,0);
		_scoreText.fontSize = 60;
		_scoreText.color = Color.white;

		_Black.enabled=true;
		_retry.SetActive (true);
		_Back.SetActive (true);
		_Continue.SetActive (false);
		_Stop.SetActive (false);
		_tweet.SetActive (true);

		_HighScoreText.color = Color.white;
		_HighScoreText.rectTransform.localPosition = new Vector3 (0,144,-50);
		lankDeside();
		_rankImage.SetActive (true);

		if (!oyasaiSaveFlg) {
			oyasaiSave ();
		}

		if (!highscoreFlg) {
			highScoreBehavior ();
		}

		// リターンキーでもう一度（btnRetryと同じくendress）
		if (Input.GetKey (KeyCode.Return)) {
			SceneManager.LoadScene ("endress");	
		}

	}
	private void oyasaiSave() {
		oyasaiValue.SaveItemTotals ();

		GameObject.Find("AdfurikunUtility").GetComponent<AdfurikunUtility>().showIntersAd(this.gameObject, 0);

		oyasaiSaveFlg = true;

	}

	/**
	 * ダメージ処理
	 */
		private void ApplyDamage(float point) {


		//ダメージ減算ルート
		if (Entrance.gameMode == Const.ConstParam.GameMode.ENDRESS && (point < 0f) && mutekiTimer < 0f) {
			switch (lifepPoint) {
			case 4:
				_Life03.sprite = _lifeFalse;
				gameTime -= 5f;
				lifepPoint--;
					mutekiTimer = 2f;
				break;
			case 3:
				_Life02.sprite = _lifeFalse;
					gameTime -= 5f;
				lifepPoint--;
					mutekiTimer = 2f;
				break;
			case 2:
				_Life01.sprite = _lifeFalse;
				lifepPoint--;
					mutekiTimer = 2f;
				break;
			case 1:
				_Life00.sprite = _lifeFalse;
				lifepPoint--;
				break;
			}
		}

		// Score changes on every call, including damage blocked by invulnerability or the game
		// mode.
		score += point;
		_scoreText.text = "Score: " + score.ToString ();
	}

	/**
	 * 残機増やす処理
	 */
	private void lifePlus() {
		// Relights the icon for the next life and counts up, capped at 4; at 0 lives no case
		// matches, so an ended round is not revived.
		switch (lifepPoint) {
		case 4:
			lifepPoint = 4;
			break;
		case 3:
			_Life03.sprite = _lifeTrue;
			lifepPoint++;
			break;
		case 2:
			_Life02.sprite = _lifeTrue;
			lifepPoint++;
			break;
		case 1:
			_Life01.sprite = _lifeTrue;
			lifepPoint++;
			break;
		}
	}

	/**
	 * リトライボタン
	 */ 
	public void btnRetry() {
		VolumeUIController.saveVolumeSettings ();
		SceneManager.LoadScene ("endress");
	}

	/**
	 * タイトルへ
	 */ 
	public void btnBack(string deside) {

		// Time.timeScale is global and survives the load, so it is restored before going to the
		// title.
		if (deside == "yes") {
			VolumeUIController.saveVolumeSettings ();
			Time.timeScale = 1f;
			SceneManager.LoadScene ("Start");
		}else if (deside == "no"){
			DialogWindow.SetActive (false);
			return;
		}
	}

	public void diarogShow(){
		DialogWindow.SetActive (true);
	}

	/**
	 * マウスイベント
	 */ 
	void ROnMouseDown () {
		
		_graphicRemon.transform.localScale = new Vector3 (1, 1, 0f);
		// Faces the sprite left when the touch is at or left of the character.
		if (this.transform.position.x - Camera.main.ScreenToWorldPoint (Input.mousePosition).x >= 0) {
			_graphicRemon.transform.localScale = new Vector3(-1, 1, 0);
		}

		//マウス座標置
			_movePoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Touches at or above this limit do not move the character, though its facing has
			// already changed.
			if (_movePoint.y >= Const.ConstParam.LIMIT_Touch_TOP_POS)
			{
				return;
			}

			Vector2 pos = new Vector2() ;
			// Moves up to 50 units toward the touch, then clamps x and y to the limits; assigning
			// the Vector2 sets z to 0, replacing the 90 used here.
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(_movePoint.x, _movePoint.y, 90f), 50);
			pos.x = Mathf.Clamp(transform.position.x, Const.ConstParam.LIMIT_LEFT_POS, Const.ConstParam.LIMIT_RIGHT_POS);
			pos.y = Mathf.Clamp(transform.position.y, Const.ConstParam.LIMIT_TOP_POS, Const.ConstParam.LIMIT_BOTM_POS);
			transform.position = pos;
	}

	/**
	 * 停止処理
	 */
	public void btnStop () {
		stopFlg = true;
		Time.timeScale = 0f;
		
		_Black.enabled=true;
		_retry.SetActive (true);
		_Back.SetActive (true);
		_Continue.SetActive (true);
		_volumeUI.SetActive (true);

		_Stop.SetActive (false);
		_StopContinue.SetActive (true);
		_tutorialBtn.SetActive (true);

		_timeText.color = Color.white;
		_scoreText.color = Color.white;
		_HighScoreText.color = Color.white;
	}

	/**
	 * ゲーム再開処理
	 */ 
	public void btnContinue () {
		stopFlg = false;
		Time.timeScale = 1;
		
		_Black.enabled=false;
		_retry.SetActive (false);
		_Back.SetActive (false);
		_Continue.SetActive (false);
		_volumeUI.SetActive (false);
		_Stop.SetActive (true);
		_StopContinue.SetActive (false);

		_timeText.color = Color.gray;
		_scoreText.color = Color.gray;
		_HighScoreText.color = Color.white;

		_tutorialBtn.SetActive (false);
		_tutorial.SetActive (false);
		_tutorialBlack.SetActive (false);
		VolumeUIController.saveVolumeSettings ();
	}

	/**
	 * tweetボタンクリック
	 */ 
	public void tweet_click() {
		// キャプチャを撮る処理を実施
		Time.timeScale = 1f;
		StartCoroutine("Share");
		Time.timeScale = 0f;
		// 保存先のパス
		// ファイルパスの作成
		string imagePath = "null";
		if (Application.platform == RuntimePlatform.Android) {
			imagePath = Application.persistentDataPath + "/img.png";
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			imagePath = Application.persistentDataPath + "/img.png";

		}
		StringBuilder builder = new StringBuilder ();
		builder.AppendFormat ("おやさい天国ぷちの『{0}』で{1}点取りました！ #おやさい天国ぷち ", tweetLevel, score.ToString ());
		SocialConnector.Share (builder.ToString (), "http://www.studio.example/oyasairedirect.html", imagePath);
	}

	/// <summary>
	/// シェア用のスクリーンショット。
	/// </summary>
	private IEnumerator Share()
	{
		GameObject.Find("AdfurikunUtility").GetComponent<AdfurikunUtility>().enabled = false;
		Application.CaptureScreenshot("img.png");
		yield return new WaitForSecondsRealtime(1.0f);
		GameObject.Find("AdfurikunUtility").GetComponent<AdfurikunUtility>().enabled = true;
	}

	/**
	 * チュートリアルボタン
	 */
	public void tutorialBtn () {
		// GameObject.Find sees only active objects, so this toggles the tutorial.
		if (GameObject.Find ("TutorialWindow")) {
			_tutorial.SetActive (false);
		} else {
			_tutorial.SetActive (true);
		}
		return;
	}

	/**
	 * ハイスコア用
	 */
	public void highScoreIkutu(){
		// The key picks which saved high score is loaded, saved and reported; the label goes into
		// the share text.
		if (Entrance.gameMode == Const.ConstParam.GameMode.EASY) {
			key = Const.ConstParam.HIGH_SCORE_EASY;
			tweetLevel = "かんたん";
		}else if (Entrance.gameMode == Const.ConstParam.GameMode.NORMAL) {
			key = Const.ConstParam.HIGH_SCORE_NORMAL;
			tweetLevel = "ふつう";
		}
		else if (Entrance.gameMode == Const.ConstParam.GameMode.HARD) {
			key = Const.ConstParam.HIGH_SCORE_HARD;
			tweetLevel = "むずかしい";
		}
		else if (Entrance.gameMode == Const.ConstParam.GameMode.ENDRESS) {
			key = Const.ConstParam.HIGH_SCORE_ENDRESS;
			tweetLevel = "チャレンジ";
		}
		highScore = playerData.LoadScore(key);
	}

	public void highScoreBehavior(){
		highscoreFlg = true;
		// Runs once per round through highscoreFlg; a beaten record shows the balloon, is saved
		// and is reported to the ranking.
		if(score > highScore){			
			_highScoreBalloon.SetActive(true);
			playerData.SaveScore(key, score);

			RankingUtility.ReportScore(key, (long)score);
		}
	}

	public void lankDeside() {
		// Bands: 0 or less V, 1–2999 D, 3000–9999 C, 10000–29999 B, 30000–49999 A, 50000 and up S;
		// e.g. 12000 picks B.
		if (score <= 0) {
			this._rankImage.GetComponent<Image> ().sprite = _lankImageV;
		}
		if (score >= 1 && score <= 2999) {
			this._rankImage.GetComponent<Image> ().sprite = _lankImageD;
		}
		if (score >= 3000 && score <= 9999) {
			this._rankImage.GetComponent<Image> ().sprite = _lankImageC;
		}
		if (score >= 10000 && score <= 29999) {
			this._rankImage.GetComponent<Image> ().sprite = _lankImageB;
		}
		if (score >= 30000 && score <= 49999) {
			this._rankImage.GetComponent<Image> ().sprite = _lankImageA;
		}
		if (score >= 50000) {
			this._rankImage.GetComponent<Image> ().sprite = _lankImageS;
		}
	}
	
	/**
	 * Androidバックボタン
	 */
	private void gamingAndroidBackBtn(){
		//ダイアログ表示
		     if (GameObject.Find ("DialogWindow")) {
			DialogWindow.SetActive (false);
			return;
		}
		     if (!stopFlg && gameTime >= 0f && lifepPoint > 0) {
			     btnStop();
			     return;
		}
		//チュートリアルウインドウ表示
		if (GameObject.Find ("TutorialWindow")) {
			_tutorial.SetActive (false);
			return;
		}
		//ゲーム再開
		if (stopFlg) {
			btnContinue ();
			return;
		}
		//これ以上戻れないストップキー
		if(gameTime <= 0f || lifepPoint <= 0){
			DialogWindow.SetActive(true);
			return;
		}
	}

	/**
	 * 時間の経過を秒から時間表示に
	 */
	private string jikanKeisan(){
		// Integer hours and minutes from float seconds; e.g. 3725.5 s gives HH 1 and MM 2, so
		// "01:02:05.50", while 75.25 s gives "01:15.25".
		int HH = (int)_keikaGameTime / (60 * 60);
		int MM = (int)_keikaGameTime / 60 % 60;

		StringBuilder sb = new StringBuilder ();
		if (HH > 0) {
			sb.Append (HH.ToString ("00") + ":");
		}
		if (HH > 0 || MM > 0) {
			sb.Append (MM.ToString ("00") + ":");
		}
		sb.Append ((_keikaGameTime % 60).ToString ("00.00"));
		return sb.ToString ();	
	}

 //むき
	public float mutekiTimer = 0f;
	public Animator mutekiAnimator;
	//むき用演出
	private void mutekianimatorCheck(){
		// At exactly 0 both checks pass, and the flag ends false.
		if (mutekiTimer >=0 && !mutekiAnimator.GetBool ("muteki")) {

			mutekiAnimator.SetBool ("muteki", true);
		}

		if (mutekiTimer <= 0) {
			mutekiAnimator.SetBool ("muteki", false);
		}
	}

}
