/*
 * Marks the opening as seen in PlayerPrefs when it starts, and returns to the title scene on skip.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//オープニング
public class opening : MonoBehaviour {

	void Start () {
		//見たことを保存（次回からタイトルへ）
		PlayerPrefs.SetInt ("OP_CHECK", 1);
		PlayerPrefs.Save ();
	}

	//スキップボタン
	public void btnSkip () {
		SceneManager.LoadScene ("Start");
	}
}
