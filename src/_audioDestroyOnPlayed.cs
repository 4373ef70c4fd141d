using UnityEngine;

/// <summary>
/// Audio destroy on played.
/// Used for sound effects of ingame elements.
/// </summary>
public class _audioDestroyOnPlayed : MonoBehaviour {
	
	//private
	AudioSource source;
	
	//----------------------------------------------
	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () {
		// The object needs an AudioSource on it, or Update fails.
		source = gameObject.GetComponent<AudioSource>();
	}
	
	//----------------------------------------------
	/// <summary>
	/// Destroys the gameobject, if the sound has ended.
	/// </summary>
	void Update () {
		// This also destroys the object if its source never starts playing by the first Update.
		if(source.isPlaying == false){
			Destroy(gameObject);
		}
	}
}
