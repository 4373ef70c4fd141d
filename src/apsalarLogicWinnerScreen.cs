using UnityEngine;

/// <summary>
/// This logic component handles the winner screen's analytics events.
/// </summary>
public class apsalarLogicWinnerScreen : MonoBehaviour
{
	//=====================================================================================================
	void OnApplicationPause(){
		// This overwrites the same SessionTime key as the other components, so the latest pause
		// wins.
		PlayerPrefs.SetInt("SessionTime",(int)Time.time);
	}
	//=====================================================================================================
}
