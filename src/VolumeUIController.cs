/*
 * Loads the three volume sliders from saved settings when the scene starts, and writes their
 * values back when saveVolumeSettings is called, which Entrance.btnClose does on each close.
 */
using UnityEngine;
using DrariTra;
using UnityEngine.UI;

public class VolumeUIController : MonoBehaviour {


	[SerializeField]
	private Slider sliderBGM;

	[SerializeField]
	private Slider sliderSE;

	[SerializeField]
	private Slider sliderVOICE;

	private PlayerData playerData;

	void Start () {
		// The PlayerData component is added at run time, so saveVolumeSettings works only after
		// Start has run.
		playerData = this.gameObject.AddComponent<PlayerData> ();
		sliderBGM.value = playerData.LoadVolumeSetting (Const.ConstParam.BGM_VOLUME);
		sliderSE.value = playerData.LoadVolumeSetting (Const.ConstParam.SE_VOLUME);
		sliderVOICE.value = playerData.LoadVolumeSetting (Const.ConstParam.VOICE_VOLUME);
	}

	public void saveVolumeSettings(){
		playerData.SaveVolumeSetting (Const.ConstParam.BGM_VOLUME,sliderBGM.value);
		playerData.SaveVolumeSetting (Const.ConstParam.SE_VOLUME,sliderSE.value);
		playerData.SaveVolumeSetting (Const.ConstParam.VOICE_VOLUME,sliderVOICE.value);
	}


}
