/*
 * Plays numbered sound effects through a static: Start records this instance and its AudioSource,
 * so Popoyu works only after Start has run.
 */
using UnityEngine;

public class AudioHit : MonoBehaviour {

	//効果音（番号順）
	public AudioClip[] _seList;

	private static AudioHit audioHit;
	private AudioSource _audioSource;

	void Start () {
		audioHit = this;
		_audioSource = GetComponent<AudioSource> ();
	}

	//番号の効果音を鳴らす
	public static void Popoyu (int kind) {
		audioHit._audioSource.PlayOneShot (audioHit._seList [kind]);
	}
}
