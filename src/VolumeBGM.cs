/*
 * Sets three mixer parameters from 0–1 values, mapped linearly to -80–0; Mathf.Lerp clamps the
 * input, so 0.5 gives -40.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class volumeBGM : MonoBehaviour {

	[SerializeField]
	private AudioMixer mixer;

	public Slider bgm;

	public float BGMVolume{
		set{
			mixer.SetFloat("PrmBGM", Mathf.Lerp(-80,0,value));
		}
	}

	public float SEVolume{
		set{
			mixer.SetFloat("prmSE", Mathf.Lerp(-80,0,value));
		}
	}

	public float VoiceVolume{
		set{
			mixer.SetFloat("prmVoice", Mathf.Lerp(-80,0,value));
		}
	}

}
