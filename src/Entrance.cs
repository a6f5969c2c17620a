/*
 * Drives the title screen. On start it sets frame rate and time scale, sends first-time players to
 * the OP scene or calls showIntersAd otherwise, calls RankingUtility.Auth and resets the chosen
 * mode. Start buttons set the static gameMode, which GameProgress reads in the next scene, and
 * then load a game scene. Other buttons open overlay windows together with the dimming Black
 * panel, close them, open external pages or wipe saved data. Closing a window also saves the
 * volume sliders. The Android back key closes the first open window it finds or shows the quit
 * dialog.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

using UnityEngine.SocialPlatforms;  // ILeaderboard
using UnityEngine.SocialPlatforms.GameCenter;  // GameCenterPlatform

using Com.Adfurikun;
using UnityEngine.SceneManagement;
using Const;

using System.Collections.Generic;


public class Entrance : MonoBehaviour {
	public GoogleAnalyticsV3 googleAnalytics;	// GoogleAnalyticsの機能をインポートする


	//ゲームモードの値
	public static bool hardOn = false;
	/// <summary>
	/// Static so the value survives the scene load; GameProgress branches on it to pick its drop
	/// rates.
	/// </summary>
	public static Const.ConstParam.GameMode gameMode;
	
	public GameObject SettingWindow;
	public GameObject Black;
	public GameObject ReviewWindow;
	public GameObject tutorialWindow;
	public GameObject bookWindow;
	public GameObject DialogWindow;

	public VolumeUIController VolumeUIController;
	
	// アプリURL
	private string PrivacyUrl = "http://www.gamestudio.example/privacy";

	private WebViewObject webViewObject;

	private string url;
	
	
	// ゲームスタート時に1度だけ呼ばれる
	void Start () {

		// ゲームスピード
		Time.timeScale = 1f;

		//40FPS設定
		QualitySettings.vSyncCount = 0;
		// targetFrameRate only takes effect with vSyncCount set to 0.
		Application.targetFrameRate = 40 ;

		// フルスクリーンはさよなら
		if (Screen.fullScreen) {
			Screen.fullScreen = !Screen.fullScreen;
		}
		
		// オープニングフラグ
		if(PlayerPrefs.GetInt("OP_CHECK") == 0){ //初回起動はOPシーンに移動
			SceneManager.LoadScene("OP");
		}else{
		// 2回目以降はインタースティシャル広告を出す
			StartCoroutine("ShowInterstitial");
			GameObject.Find ("AdfurikunUtility").GetComponent<AdfurikunUtility> ().showIntersAd (gameObject, 0);
		}
		
		// Game Centerの認証
		RankingUtility.Auth();
		
		// The mode goes back to EASY every time the title loads, until a start button sets it
		// again.
		gameMode = Const.ConstParam.GameMode.EASY;
		hardOn = false;

		//シークレット
        PlayerPrefs.SetInt("SECRET", 1);
        PlayerPrefs.Save();
    }
	
	
	// インタースティシャル広告表示
	private IEnumerator ShowInterstitial()
	{
		// インターバル時間空けて表示する
		yield return new WaitForSeconds(0.5f);
		GameObject.Find ("AdfurikunUtility").GetComponent<AdfurikunUtility> ().showIntersAd (gameObject, 0);
		GameObject.Find ("AdfurikunUtility").GetComponent<AdfurikunUtility> ().showBannerAd(0);
	}
	
	
	// 毎フレーム呼ばれる
	void Update () {

		if( Input.GetKey( KeyCode.Return ) ) {
			// Holding Return loads the game scene in whatever mode is current, which is EASY after
			// Start.
			SceneManager.LoadScene("test");
		}

		//Android　バックキー
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyUp (KeyCode.Escape)) {
				androidBackBtn();
			}
        }
	}


	// プレイボタン
	public void btnStartEasy(){
		gameMode = Const.ConstParam.GameMode.EASY;
        SceneManager.LoadScene ("test");//ゲーム画面へ
    }
	public void btnStartNormal(){
		gameMode = Const.ConstParam.GameMode.NORMAL;
        SceneManager.LoadScene("test");//ゲーム画面へ
    }
	public void btnStartHard(){
		gameMode = Const.ConstParam.GameMode.HARD;
        SceneManager.LoadScene("test");//ゲーム画面へ
    }
    public void btnStartChallenge() {
        gameMode = Const.ConstParam.GameMode.ENDRESS;
        SceneManager.LoadScene("endress");//ゲーム画面へ
    }

    // プレイデータ削除
    public void btnDataDelete() {
        // Removes every PlayerPrefs key, including high scores, volume settings, OP_CHECK and
        // SECRET.
        PlayerPrefs.DeleteAll();
    }
    
    // 設定ボタン
    public void btnSetting(){
		SettingWindow.SetActive(true);
		Black.SetActive (true);
	}
	
	// 閉じるボタン
	public void btnClose(string windowKind){
		// windowKind must match one of these strings as set on the button; any other value returns
		// early and leaves Black and the volume settings untouched.
		switch(windowKind) {
			case "SettingWindow":
				SettingWindow.SetActive(false);
				break;
			case "ReviewWindow":
				ReviewWindow.SetActive(false);
				break;
			case "PictureBookWindow":
				bookWindow.SetActive(false);
				break;
			case "DialogWindow":
				DialogWindow.SetActive(false);
				break;
			case "TutorialWindow":
				tutorialWindow.SetActive(false);
				break;
			default:
				return;
		}
		// Black is hidden, and the sliders are saved, whichever window was closed.
		Black.SetActive (false);
		this.VolumeUIController.saveVolumeSettings ();
	}
	
    //	// ランキングボタン
    public void rankingShow(){
        RankingUtility.ShowLeaderboardUI ();
    }

    public void tutorialShow() {
        tutorialWindow.SetActive(true);
        Black.SetActive(true);
    }

    //	// 図鑑ボタン
    public void pictureBookShow(){
        bookWindow.SetActive(true);
        Black.SetActive(true);
    }

    //	// オープンURLボタン
    public void btnOpenURL(string pushURL){
		// Unknown keys return without opening a page.
		switch(pushURL) {
			case "tottoko":
				url = "http://www.gamestudio-jp.example/tottokoredirect.html";
				break;
			case "kokotto":
				url = "http://www.gamestudio-jp.example/cocotteredirect.html";
				break;
			case "oblatec":
				url = "http://www.gamestudio.example/";
				break;
			case "oyasaiReview":
				url = "http://www.gamestudio-jp.example/oyasairedirect.html";
				break;
			default:
				return;
		}

		Application.OpenURL(url);
    }

	//	// プライバシーポリシーボタン
	public void privacyShow(){
		Application.OpenURL(PrivacyUrl);
		Debug.Log("プライバシーポリシー表示");
    }
	//	// オープニングボタン
	public void openingShow(){
        SceneManager.LoadScene("OP");
    }

	//	// 口コミボタン
    public void btnReview(){
		ReviewWindow.SetActive (true);
		Black.SetActive (true);
    }


	//	// ゲーム終了ボタン
	public void appQuit(){
		Application.Quit();
	}

	//Android　バックキー
	void androidBackBtn(){
		// GameObject.Find returns only active objects, so this finds the overlay that is shown
		// now, checked in this fixed order. With none open, the quit dialog appears, and a second
		// press closes it.
		if(GameObject.Find("SettingWindow")){
			btnClose("SettingWindow");
		}else if(GameObject.Find("ReviewWindow")) {
			btnClose("ReviewWindow");
		}else if(GameObject.Find("PictureBookWindow")) {
			btnClose("PictureBookWindow");
		}else if(GameObject.Find("DialogWindow")) {
			btnClose("DialogWindow");
		}else if(GameObject.Find("TutorialWindow")) {
			btnClose("TutorialWindow");
		}else{
			DialogWindow.SetActive(true);
		}
	}
	
	
	public void debugBtn() {
		
		StartCoroutine ("Share");
		string path = "aaa";
		
		if (Application.platform == RuntimePlatform.Android) {
			path = Application.persistentDataPath + "img.png";
		}
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			path = Application.persistentDataPath + "img.png";
		}
	}
	
	// Shareイメージ用のスクリーンショットを撮る
	IEnumerator Share() {
		
		// Writes the screen to img.png, then the coroutine waits one second before it ends.
		Application.CaptureScreenshot("img.png");
		
		yield return new WaitForSeconds(1.0f);
	}



	
}
