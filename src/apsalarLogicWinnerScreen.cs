using UnityEngine;

/// <summary>
/// Този логика компонент сещя случaите за събития в нивото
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
