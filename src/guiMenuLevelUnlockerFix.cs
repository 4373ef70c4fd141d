/*
 * Each frame, for a bought stage 2 or 3, sets that stage's first-level stars to 0 when the key is
 * missing or not above zero.
 */
using UnityEngine;

public class guiMenuLevelUnlockerFix : MonoBehaviour 
{
	// Update is called once per frame
	void Update () 
	{
		if(PlayerPrefs.GetInt("stage2Active") == 1 && PlayerPrefs.GetInt("S2L1_stars", -1) <= 0)
		{
			PlayerPrefs.SetInt("S2L1_stars", 0);
		}
		if(PlayerPrefs.GetInt("stage3Active") == 1 && PlayerPrefs.GetInt("S3L1_stars", -1) <= 0)
		{
			PlayerPrefs.SetInt("S3L1_stars", 0);
		}
	}
}
