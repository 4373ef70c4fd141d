using UnityEngine;

/// <summary>
/// Audio enable loops ingame.
/// Used for music and ambient of ingame levels.
/// </summary>
public class _audioEnableLoopsIngame : MonoBehaviour {
	
	//----------------------------------------------
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void LateUpdate () {
		// Both objects are looked up by name every frame, so each must exist in the scene. A
		// stopped track restarts, which makes it loop.
		if(GameObject.Find("_audioMusic").GetComponent<AudioSource>().isPlaying == false){
			GameObject.Find("_audioMusic").GetComponent<AudioSource>().Play();
		}
		
		if(GameObject.Find("_audioAmbient").GetComponent<AudioSource>().isPlaying == false){
			GameObject.Find("_audioAmbient").GetComponent<AudioSource>().Play();
		}
	}
}
