/*
 * Runs a picture-book screen. Start loads the entry table from Resources and darkens the thumbnail
 * of each entry whose uppercased key has a PlayerPrefs count below 1, and btnPush fills the
 * preview panel for a clicked key. Thumbnails are found in the scene by the key plus "_thum", so
 * each table key needs a matching active object. From the second push on, the Close animator flag
 * and the animationWait coroutine replay the panel's close-and-open animation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class oyasaiBook : MonoBehaviour {
	

	[SerializeField]
	public 	GameObject _shortCake;
	public 	GameObject _holeCake;
	public 	GameObject _pasuta;
	public 	GameObject _tougarasi;
	public 	GameObject _kinoko;
	public 	GameObject _onion;
	public 	GameObject _cabbage;
	public 	GameObject _mame;
	public 	GameObject _tomato;
	public 	GameObject _mame_s;
	public 	GameObject _carrot;
	public 	GameObject _watermelon;
	public 	GameObject _orangeJuice;
	public 	GameObject _makaron;
	public 	Image _imageThumnail;
	public 	Text _objectName;
	public 	Text _objectComment;
	public	Text _addPoint;
	public	Text _getPoint;
	public 	GameObject _bookPreview;
	public 	Animator contentsShow;

	private int showCount;
	private Image _thumnailGetGameObject;

	private Entity_picBookDataXlsVer picBookDataXls;
	private int listKey;
	private string KeyValue;

	void Start () {
		showCount = 0;

		picBookDataXls = Resources.Load ("Data/picBookDataXlsVer") as Entity_picBookDataXlsVer;

		int maxKeys = picBookDataXls.param.Count;
		for(int i = 0 ; i <= maxKeys-1 ; i++){
		   KeyValue = picBookDataXls.param [i].KEYFIELD;
			kaikinCheck (KeyValue);
		}
	}

	public void btnPush(string KeyValue) {
		// Close is raised only once a panel has been shown; animationWait lowers it again 0.15 s
		// later.
		if (!contentsShow.GetBool ("Close") && showCount > 0) {
			contentsShow.SetBool ("Close", true);
		}
		StartCoroutine ("animationWait");


		// A stored count of 0 or none shows the entry as a black silhouette with a found count of
		// "0".
		if (PlayerPrefs.GetInt (KeyValue.ToUpper(), 0) == 0) {
			_thumnailGetGameObject = GameObject.Find(KeyValue + "_thum").GetComponent<Image>();
			_imageThumnail.sprite = _thumnailGetGameObject.sprite;
			_imageThumnail.color = new Color(0,0,0,255);
			_objectName.text = picBookDataXls.param[0].NAME;
			_objectComment.text = picBookDataXls.param[0].COMMENT;
			_addPoint.text = picBookDataXls.param[0].POINT;
			_getPoint.text = "0"; 
		}else{
			listKey = 0;
			// Linear search that leaves listKey at the index whose KEYFIELD equals KeyValue; e.g.
			// a match at param[2] stops when prams is 3 with listKey 2, and a match at param[0]
			// skips the loop and leaves 0. The key must be in the table.
			for (int prams = 1; picBookDataXls.param[prams-1].KEYFIELD != KeyValue; prams++) {
			listKey = prams;
			}
			_objectName.text = picBookDataXls.param[listKey].NAME;
			_objectComment.text = picBookDataXls.param[listKey].COMMENT;
			_addPoint.text = picBookDataXls.param[listKey].POINT;

			_thumnailGetGameObject = GameObject.Find(KeyValue + "_thum").GetComponent<Image>();
			_imageThumnail.sprite = _thumnailGetGameObject.sprite;
			_imageThumnail.color = new Color(255,255,255,255);
			_getPoint.text = PlayerPrefs.GetInt (KeyValue.ToUpper()).ToString ();
		}

		_bookPreview.SetActive (true);
	showCount++;
	}

private IEnumerator animationWait(){
		yield return new WaitForSeconds(0.15f);
		contentsShow.SetBool("Close",false);
}

public void kaikinCheck (string KeyValue){
	// A count of 1 or more marks the entry as found, so its thumbnail keeps its colour.
	if (PlayerPrefs.GetInt (KeyValue.ToUpper (), 0) >= 1) {
		return;
	}
	GameObject.Find (KeyValue + "_thum").GetComponent<Image>().color = new Color(0,0,0,255);
}
}
