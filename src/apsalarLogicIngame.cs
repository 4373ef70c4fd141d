using UnityEngine;

/// <summary>
/// This logic component handles the level's analytics events.
/// </summary>
public class apsalarLogicIngame : MonoBehaviour {
	
	/// <summary>
	/// This stores whole seconds since startup, which apsalarSendSessionTime later reads and
	/// clears.
	/// </summary>
	void OnApplicationPause(){
		PlayerPrefs.SetInt("SessionTime",(int)Time.time);
	}
}
