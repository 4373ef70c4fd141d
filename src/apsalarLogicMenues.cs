using UnityEngine;

/// <summary>
/// This logic component sends the events of apsalarEventCollection.cs when a scene starts.
/// </summary>
public class apsalarLogicMenues : MonoBehaviour {
	/// <summary>
	/// This runs at every scene start. The session time reported is whatever the last pause stored.
	/// </summary>
	void Start () {
		apsalarEventCollection.apsalarSendAudioMusic();
		apsalarEventCollection.apsalarSendAudioSFX();
		apsalarEventCollection.apsalarSendLanguage();
		apsalarEventCollection.apsalarSendSessionTime();
		apsalarEventCollection.apsalarSendProVersion();
	}
	
	void OnApplicationPause(){
		PlayerPrefs.SetInt("SessionTime",(int)Time.time);
	}
}
