using UnityEngine;

/// <summary>
/// Audio enable loops menu.
/// Used for menu music.
/// </summary>
public class _audioEnableLoopsMenu : MonoBehaviour {
	
	//----------------------------------------------
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void LateUpdate () {
		// _musicMenu must exist in the menu scene; it restarts whenever it stops, which makes it
		// loop.
		if(GameObject.Find("_musicMenu").GetComponent<AudioSource>().isPlaying == false){
			GameObject.Find("_musicMenu").GetComponent<AudioSource>().Play();
		}
	}
}
