/*
 * Parses promo codes made of '#'-separated entries, each a key and a value joined by '.', and
 * stores the rewards in PlayerPrefs. L.2 or L.3 unlocks that stage and resets its first level's
 * stars. C, B and P add a count to coins, bombs and teleports. For example, "L.2#C.50" unlocks
 * stage 2 and adds 50 coins.
 */
using UnityEngine;
using System.Collections.Generic;

public class promoCodeParser : MonoBehaviour {

	static Dictionary<string, int> unlockLevelPackages;
	
	void Start () {
		// An empty code splits into one empty entry whose key matches no case, so nothing is
		// stored.
		m_parseCode(string.Empty);
	}
	
	
	public static void m_parseCode(string s_code)
	{
		char entrySeparator = '#';
		char valueSeparator = '.';
		
		int stage2 = 0;
		int stage3 = 0;
		int coins = 0;
		int bombs = 0;
		int teleports = 0;
		
		string[] entries = s_code.Split(entrySeparator);
		
		foreach(string s in entries)
		{
			string[] keyValue = s.Split(valueSeparator);
			
			switch(keyValue[0])
			{
			case "L":
				if(keyValue[1] == "2"){stage2 = 1;}
				else if(keyValue[1] == "3"){stage3 = 1;}
				break;
			case "C":
				coins = int.Parse(keyValue[1]);
				break;
			case "B":
				bombs = int.Parse(keyValue[1]);
				break;
			case "P":
				teleports = int.Parse(keyValue[1]);
				break;
			}
		}
		
		
		#region ASSIGN PARSED VALUES

		if(stage2 == 1){
			PlayerPrefs.SetInt("stage2Active", 1);
			PlayerPrefs.SetInt("S2L1_stars", 0);
		}
		if(stage3 == 1){
			PlayerPrefs.SetInt("stage3Active", 1);
			PlayerPrefs.SetInt("S3L1_stars", 0);
		}
		
		// Only positive amounts are added, onto the saved total, which defaults to 0.
		if(coins > 0){PlayerPrefs.SetInt("itemCoins", PlayerPrefs.GetInt("itemCoins", 0) + coins);}
		if(bombs > 0){PlayerPrefs.SetInt("itemBomb", PlayerPrefs.GetInt("itemBomb", 0) + bombs);}
		if(teleports > 0){PlayerPrefs.SetInt("itemTeleport", PlayerPrefs.GetInt("itemTeleport", 0) + teleports);}

		#endregion
		
	}

}
