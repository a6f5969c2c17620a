/*
 * Wraps PlayerPrefs float reads and writes for high scores and volume levels, saving to disk after
 * each write.
 */
using UnityEngine;

public class PlayerData : MonoBehaviour {

	// ハイスコアを保存
	public void SaveScore(string key,float score){
		PlayerPrefs.SetFloat (key, score);
		PlayerPrefs.Save();
	}

	// ハイスコアを読み込み
	public float LoadScore(string key){
		// A score that was never saved reads as 0.
		return PlayerPrefs.GetFloat (key, 0);
	}


	//　音量情報の保存
	public void SaveVolumeSetting(string key,float score){
		PlayerPrefs.SetFloat (key,score);
		PlayerPrefs.Save ();
	}

	//　音量情報の読み込み
	public float LoadVolumeSetting(string key){
		// A volume that was never saved reads as 1.
		return PlayerPrefs.GetFloat(key,1);
	}






}
