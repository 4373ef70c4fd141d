/*
 * Asks the plugin for an app-review prompt on start, unless the SamsungVersion preference equals
 * 1.
 */
using UnityEngine;

public class rateMeAndroid : MonoBehaviour {

	string s_Title 		= "Rate This App";
	string s_Text 		= "Please help us and rate our App";
	
	void Start () {
		if(PlayerPrefs.GetInt("SamsungVersion") != 1)
		{
			EtceteraAndroid.askForReview(1, 12, 3, s_Title, s_Text, false);
		}
	}
}
