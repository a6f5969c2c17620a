using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

//使用法等を記す///////

public class turorialEndress : MonoBehaviour {
	//チュートリアルページ
	[SerializeField]
	public GameObject _page1;
	public GameObject _page2;
	public GameObject _page3;

	public GameObject _black;
	public GameObject _main;
	public GameObject _closeButton;

	//チュートリアル用
	private int _pageCount;

	private List<GameObject> kusoPage;

	void Start () {
		//問題ページ登録
		kusoPage = new List<GameObject>();
		kusoPage.Add(_page1);
		kusoPage.Add(_page2);
		kusoPage.Add(_page3);
		//マジックナンバー初期化
		_pageCount = 0;
		//チュートリアル画面一枚目表示
		_page1.SetActive (true);
	}
		

	public void nextButton () {
		pageDotti (1);
	}


	/// <summary>
	/// ukeseme is the page step: +1 for next, -1 for back. The first active page counts as the
	/// current one, and page 0 is used if none is active.
	/// </summary>
	private void pageDotti (int ukeseme) {

		if (kusoPage == null || kusoPage.Count == 0) {
			return;
		}

		GameObject nowPage = kusoPage [0];
		foreach (GameObject key in kusoPage) {
			if (key.activeSelf) {
				nowPage = key;
				break;
			}
		}
		_pageCount = kusoPage.IndexOf (nowPage);
		//最初と最後のページより先には進まない
		if (_pageCount + ukeseme < 0 || _pageCount + ukeseme >= kusoPage.Count) {
			return;
		}
		kusoPage [_pageCount].SetActive (false);
		kusoPage [_pageCount + ukeseme].SetActive (true);
	}

	public void backButton () {
		pageDotti (-1);
	}

	public void closeBtn () {
		_page2.SetActive (false);
		_page3.SetActive (false);
		_black.SetActive (false);
		_main.SetActive (false);

		// Reset to page 1 so the tutorial reopens from the start.
		_pageCount = 0;
		_page1.SetActive (true);
	}
}
