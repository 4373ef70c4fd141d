/*
 * Sets an AudioSource's volume to its own starting volume scaled by its channel's master volume.
 * The master value is read every frame from the object tagged "AudioMaster". sourceType picks the
 * channel, and its enum values 1–3 match the switch cases.
 */
using UnityEngine;

public class _audioSourceVolume : MonoBehaviour {
	float f_sourceVolume = 0f;
	AudioSource source;
	_audioMaster master;
	public whoAmI sourceType;
	public enum whoAmI {music = 1, sfx = 2, speach = 3};
	
	// Use this for initialization
	void Start () {
		source = gameObject.GetComponent<AudioSource>();
		master = GameObject.FindGameObjectWithTag("AudioMaster").GetComponent<_audioMaster>();
		// This baseline is captured once, and each later volume is built from it, e.g. a base of
		// 0.8 × a music volume of 0.5 gives 0.4.
		f_sourceVolume = source.volume;
	}
	
	// Update is called once per frame
	void Update() {
		m_checkVolume((int)sourceType);
		
		// Clears mute every frame, so muting this source from elsewhere lasts at most one frame.
		if(gameObject.GetComponent<AudioSource>() != null) {
			if(gameObject.GetComponent<AudioSource>().mute == true) {
				gameObject.GetComponent<AudioSource>().mute = false;
			}
		}
	}

	void m_checkVolume(int i) {
		switch(i) {
			case 1:
				if(source.volume != master.f_volMusic) {
					source.volume = master.f_volMusic * f_sourceVolume;
				}
				break;
			case 2:
				if(source.volume != master.f_volSFX) {
					source.volume = master.f_volSFX * f_sourceVolume;
				}
				break;
			case 3:
				if(source.volume != master.f_volSpeach) {
					source.volume = master.f_volSpeach * f_sourceVolume;
				}
				break;
			default:
				break;
		}
	}
}
