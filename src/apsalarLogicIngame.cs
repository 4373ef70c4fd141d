using UnityEngine;

/// <summary>
/// Този логика компонент за процес в логиката по събитията в нивото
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
