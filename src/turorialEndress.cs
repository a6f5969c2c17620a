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

	private List<GameObject> pages;

	void Start () {
		//問題ページ登録
		pages = new List<GameObject>();
		pages.Add(_page1);
		pages.Add(_page2);
		pages.Add(_page3);
		//マジックナンバー初期化
		_pageCount = 0;
		//チュートリアル画面一枚目表示
		_page1.SetActive (true);
	}
		

	public void nextButton () {
		pageDotti (1);
	}


	/// <summary>
	/// Step is +1 for next, -1 for back. The first active page counts as the
	/// current one, and page 0 is used if none is active.
	/// </summary>
	private void pageDotti (int step) {

		if (pages == null || pages.Count == 0) {
			return;
		}

		GameObject nowPage = pages [0];
		foreach (GameObject key in pages) {
			if (key.activeSelf) {
				nowPage = key;
				break;
			}
		}
		_pageCount = pages.IndexOf (nowPage);
		//最初と最後のページより先には進まない
		if (_pageCount + step < 0 || _pageCount + step >= pages.Count) {
			return;
		}
		pages [_pageCount].SetActive (false);
		pages [_pageCount + step].SetActive (true);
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
