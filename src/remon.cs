/*
 * Runs one timed round: the object this sits on follows mouse or touch input, the static timer
 * counts down each frame, and pickups change score, time and bonus through methods that
 * SendMessage reaches by name. Start resets all round state through making, which also undoes a
 * Time.timeScale of 0 left by pause or results. Once time runs out, Update calls dispResult every
 * frame, and flags keep the pickup save, the ad and the high-score check to one run each. The
 * pause, retry, back, tutorial and Android back-key handlers switch the overlay objects on and
 * off.
 */
using UnityEngine;
using UnityEngine.UI;	
using UnityEngine.SceneManagement;
using System.Text;


public class remon : MonoBehaviour {

    [SerializeField]
    public GameObject _tutorial;
    public GameObject _tutorialBlack;
    public FoodCollectible oyasaiValue;
	public oyasaiCount _oyasaiCount;
	public Text _timeText;
	public Text _scoreText;
	public Slider _bonusSli;
	public Image _Black;
	public Transform _graphicRemon;
	public GameObject _retry;
    public GameObject _Back;
    public GameObject _Continue;
	public GameObject _Stop;
	public GameObject _StopContinue;
	public GameObject _volumeUI;
	public GameObject _tweet;
	public GameObject _tutorialBtn;
    public GameObject Megami;

	bool stopFlg = false;
    PlayerData playerData;
    public Text _HighScoreText;
    bool highscoreFlg;
    public GameObject _highScoreBalloon;


    public float speed = Const.ConstParam.DEF_CHAR_SPEED;

	// プレイヤーの移動位置初期化
	private Vector3 _movePoint = new Vector3();

    bool oyasaiSaveFlg;

	// ゲーム内で使撃要素
    public static float score = 0;
    public static float gameTime = Const.ConstParam.DEF_GAME_TIME;

    public static float bonusValue = 0;
    public static float bonusTime = 0;


    //Tweetデータのパラメータ指定 ロビーで選んだ難易度
    string tweetLevel = "Empty";

    public GameObject DialogWindow;
    public VolumeUIController VolumeUIController;

    // Use this for initialization
    void Start()
    {
        playerData = gameObject.AddComponent<PlayerData>();
        making();

    }

    // Update is called once per frame
    void Update()
    {

        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                gamingAndroidBackBtn();
            }
        }

        // stopFlg, not timeScale, halts this block: at timeScale 0 deltaTime is 0, but mouse input
        // would still move the player.
        if (!stopFlg)
        {

            // After results, Update keeps running at timeScale 0, so this branch repeats every
            // frame.
            if (gameTime <= 0)
            {
                dispResult();
                return;
            }

            // The value is shown before it is decreased, so the display is one frame behind; 9.5
            // shows as 09.50.
            _timeText.text = gameTime.ToString("00.00");

            gameTime -= Time.deltaTime;

            if (Input.GetKey(KeyCode.Space))
            {
                speed = Const.ConstParam.HIGH_CHAR_SPEED;

            }
            else
            {
                speed = Const.ConstParam.DEF_CHAR_SPEED;
            }

            setSliderValue();

            if (Input.GetMouseButton(0))
            {
                ROnMouseDown();
            }

        }

    } //End of update


    void getPlusPoint(float point)
    {
        gameTime += point;
    }

    void getBonusPoint()
    {
        bonusValue++;
        _bonusSli.value = bonusValue;
    }

	/// <summary>
	/// While a bonus runs, this overwrites the count getBonusPoint wrote with
	/// GameProgress.bonusTime, every frame.
	/// </summary>
	void setSliderValue()
	{
		if (GameProgress.isBonus)
		{
			_bonusSli.value = GameProgress.bonusTime;
		}
	}

	void making()
	{
		_oyasaiCount.Reset();
        gameTime = Const.ConstParam.DEF_GAME_TIME;
        GameProgress.bonusTime = Const.ConstParam.DEF_BONUS_TIME;
		bonusValue = 0;
        _bonusSli.value = 0;
		GameProgress.isBonus = false;
		score = 0;

		_scoreText.text = "Score: 0";
        _scoreText.GetComponent<RectTransform>().localPosition = new Vector3(0, 528, -50);
        _scoreText.fontSize = 70;
        _scoreText.color = Color.gray;

        _timeText.text = gameTime.ToString();
        _timeText.color = Color.gray;

        _Back.SetActive(false);
		_Black.enabled = false;

        // Time.timeScale is global and survives scene loads, so a retry from the paused or result
        // screen would otherwise start frozen.
        Time.timeScale = 1;
        _retry.SetActive(false);
        _Continue.SetActive(false);
        _Stop.SetActive(true);
        _volumeUI.SetActive(false);
		_tweet.SetActive(false);
		_StopContinue.SetActive(false);
        _HighScoreText.enabled = false;
        _highScoreBalloon.SetActive(false);

		stopFlg = false;
        GameProgress.megamiPoint = 0;

        oyasaiSaveFlg = false;
	}

	void dispResult()
	{

        // Freezing time stops physics, so pickups can no longer change the score after the round
        // ends.
        Time.timeScale = 0;
		_timeText.text = "00.00";
        _timeText.color = Color.white;

		_scoreText.GetComponent<RectTransform>().localPosition = new Vector3(0, 268, 0);
		_scoreText.fontSize = 80;
        _scoreText.color = Color.white;

        _Black.enabled = true;
        _retry.SetActive(true);
        _Back.SetActive(true);
        _Continue.SetActive(false);
        _Stop.SetActive(false);
		_tweet.SetActive(true);

        // Without this flag, the per-frame calls would make SaveItemTotals add this round's counts
        // again on every frame.
        if (!oyasaiSaveFlg)
        {
            oyasaiSave();
        }
        
        if (!highscoreFlg)
        {
            highScoreBehavior();
        }
        
        if (Input.GetKey(KeyCode.Return))
        {
            SceneManager.LoadScene("test");
        }

    }


    // 野菜を保存。
    void oyasaiSave()
    {
        oyasaiValue.SaveItemTotals();

        //プラグインを呼ぶ
        //メソッドが複数の名前空間に定義されている、のエラーを回避するため。
        GameObject.Find("AdfurikunUtility").GetComponent<AdfurikunUtility>().showIntersAd(this.gameObject, 0);

        oyasaiSaveFlg = true;

    }


	void ApplyDamage(float point)
	{
		score += point;
        _scoreText.text = "Score: " + score.ToString();

    }


    public void btnRetry()
    {
        this.VolumeUIController.saveVolumeSettings();
        SceneManager.LoadScene("test");
    }

    public void btnBack(string deside)
    {
        if(deside == "yes")
        {
            this.VolumeUIController.saveVolumeSettings();
            Time.timeScale = 1;
            SceneManager.LoadScene("Start");

        }else if(deside == "no"){
            DialogWindow.SetActive(false);
            return;
        }
    }

    public void diarogShow()
    {
        DialogWindow.SetActive(true);
    }

    /// <summary>
    /// Sets the sprite's x scale to -1 when the tap is at or left of the player, and to 1
    /// otherwise. This flip happens even when the tap is then ignored for being at or above
    /// LIMIT_Touch_TOP_POS.
    /// </summary>
    void ROnMouseDown()
	{
        _graphicRemon.transform.localScale = new Vector3(1, 1, 0);

        // 画面タップした時、タップしていない方を向く処理
        if (transform.position.x - Camera.main.ScreenToWorldPoint(Input.mousePosition).x >= 0)
        {
            _graphicRemon.transform.localScale = new Vector3(-1, 1, 0);
        }
        _movePoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);

        if (_movePoint.y >= Const.ConstParam.LIMIT_Touch_TOP_POS)
        {
            return;
        }

        Vector2 pos;
		pos = new Vector2();

		// MoveTowards moves at most 50 units per call, so a player at (0,0) tapping (3,-2) reaches
		// it in one frame, before clamping.
		transform.position = Vector3.MoveTowards(transform.position, new Vector3(_movePoint.x, _movePoint.y, 90), 50);

		pos.x = Mathf.Clamp (transform.position.x, Const.ConstParam.LIMIT_LEFT_POS, Const.ConstParam.LIMIT_RIGHT_POS);
        pos.y = Mathf.Clamp(transform.position.y, Const.ConstParam.LIMIT_TOP_POS, Const.ConstParam.LIMIT_BOTM_POS);

        // Assigning the clamped Vector2 sets z to 0, replacing the 90 passed to MoveTowards.
        transform.position = pos;

    }

	/// <summary>
	/// btnStop and btnContinue switch the same overlay objects in opposite directions, and
	/// btnContinue also closes the tutorial.
	/// </summary>
	public void btnStop()
	{
		stopFlg = true;
		Time.timeScale = 0;
		_Black.enabled = true;
        _retry.SetActive(true);
        _Back.SetActive(true);
        _Continue.SetActive(true);
		_volumeUI.SetActive(true);
        _Stop.SetActive(false);
		_StopContinue.SetActive(true);
        _tutorialBtn.SetActive(true);

        _timeText.color = Color.white;
        _scoreText.color = Color.white;
    }

  public  void btnContinue()
	{
		stopFlg = false;
		Time.timeScale = 1;
		_Black.enabled = false;
        _retry.SetActive(false);
        _Back.SetActive(false);
        _Continue.SetActive(false);
        _volumeUI.SetActive(false);
        _Stop.SetActive(true);
		_StopContinue.SetActive(false);

        _timeText.color = Color.gray;
        _scoreText.color = Color.gray;

        _tutorialBtn.SetActive(false);
        _tutorial.SetActive(false);
        _tutorialBlack.SetActive(false);
       
        // Volume changes made while paused are saved on resume, as they are on retry and back.
        this.VolumeUIController.saveVolumeSettings();
	}

    void gameModeCheck()
    {
        if(Entrance.gameMode == Const.ConstParam.GameMode.EASY)
        {
            tweetLevel = "かんたん";
        }
        else if (Entrance.gameMode == Const.ConstParam.GameMode.NORMAL)
        {
            tweetLevel = "ふつう";
        }
        else if (Entrance.gameMode == Const.ConstParam.GameMode.HARD)
        {
            tweetLevel = "むずかしい";
        }
        return;

    }

    // Tweetボタン押下
    public void tweet_click()
    {
        StringBuilder tweetBuilder = new StringBuilder();
        // tweetLevel is set by highScoreBehavior, which runs in the same dispResult call that
        // shows the tweet button; modes other than the three listed keep "Empty".
        tweetBuilder.AppendFormat("おやさい天国ぷちの『{0}』で{1}点取りました！ #おやさい天国ぷち ", tweetLevel, score.ToString());

        SocialConnector.Share(tweetBuilder.ToString(), "http://www.studio.example/oyasairedirect.html");
    }
    public void tutorialBtn()
    {
        //ゲームシーン画面のチュートリアルボタンが押されたとき
        if (GameObject.Find("TutorialWindow"))
        {
            _tutorial.SetActive(false);
            return;
        }

        _tutorial.SetActive(true);
    }

    /// <summary>
    /// Picks the score key for the current difficulty and compares the round's score with the
    /// stored best. Only a higher score is saved locally and reported to the ranking. highscoreFlg
    /// is set first, so dispResult calls this once per round.
    /// </summary>
    public void highScoreBehavior()
    {
        string difficult = string.Empty;
        highscoreFlg = true;

        if (Entrance.gameMode == Const.ConstParam.GameMode.EASY)
        {
            difficult = Const.ConstParam.HIGH_SCORE_EASY;
            tweetLevel = "かんたん";
        }
        else if (Entrance.gameMode == Const.ConstParam.GameMode.NORMAL)
        {
            difficult = Const.ConstParam.HIGH_SCORE_NORMAL;
            tweetLevel = "ふつう";
        }
        else if (Entrance.gameMode == Const.ConstParam.GameMode.HARD)
        {
            difficult = Const.ConstParam.HIGH_SCORE_HARD;
            tweetLevel = "むずかしい";
        }
     
        // 記録されているハイスコアをロード
        float highScore = playerData.LoadScore(difficult);

        // スコアが記録されているより高かったら
        if (score > highScore)
        {
            _highScoreBalloon.SetActive(true);
            // 結果を保存（ローカルとランキング）
            playerData.SaveScore(difficult, score);
            // The cast to long drops any fractional part of score.
            RankingUtility.ReportScore(difficult, (long)score);
        }

        // Shows the best loaded before the save, so a new 250 over an old 200 reads HighScore:200
        // beside the balloon.
        _HighScoreText.text = "HighScore:" + highScore;
        _HighScoreText.enabled = true;
    }


    /// <summary>
    /// Checks run in priority order and each handled case returns. An open dialog closes first,
    /// then a running round pauses, then an open tutorial closes, then a paused round resumes. On
    /// the result screen the back dialog opens. GameObject.Find sees only active objects, so these
    /// tests ask whether a window is showing.
    /// </summary>
    void gamingAndroidBackBtn()
    {
        if (GameObject.Find("DialogWindow"))
        {
            DialogWindow.SetActive(false);
            return;
        }else if(stopFlg == false && gameTime >= 0)
        {
            btnStop();
            return;
            
        }else if (GameObject.Find("TutorialWindow"))
        {
            _tutorial.SetActive(false);
            return;
        }else if (stopFlg)
        {
            btnContinue();
            return;

        }
        else if(gameTime <= 0)
        {
            DialogWindow.SetActive(true);
            return;
        }

    }


}
