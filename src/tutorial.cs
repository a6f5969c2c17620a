using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

//使用法等を記す///////

public class tutorial : MonoBehaviour {
	//チュートリアルページ
	[SerializeField]
	public GameObject _page1;
	public GameObject _page2;
	public GameObject _page3;
	public GameObject _page4;

	public GameObject _black;
	public GameObject _main;


	public GameObject _startButton;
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
		kusoPage.Add(_page4);
		//マジックナンバー初期化
		_pageCount = 0;
		//チュートリアル画面一枚目表示
		_page1.SetActive (true);
	}

	public void nextButton () {
		pageDotti (1);
	}


	/// <summary>
	/// Step is +1 or -1. The current page is the first active one, or page 0 if none is active.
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
		_page4.SetActive (false);
		_black.SetActive (false);
		_main.SetActive (false);

		// Reset to the first of the four pages, so the next time it opens it starts there.
		_pageCount = 0;
		_page1.SetActive (true);
	}
}
