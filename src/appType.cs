/*
 * Writes edition flags into PlayerPrefs on Awake, based on the gameType chosen in the inspector,
 * and then seeds stage unlocks, starting item counts and drop rates for that edition. The three
 * Pro editions unlock stages 2 and 3 and grant 10 bombs and 10 teleports. The free editions grant
 * 2 of each. Each grant is guarded by its own flag key so it happens only once per device, while
 * the drop rates are rewritten on every Awake.
 */
using UnityEngine;

/// <summary>
/// Use this to assign what kind of game is on this platform.
/// </summary>
public class appType : MonoBehaviour {
	
	//public
	public enum appTypeList{
		appAndroidFree = 1,
		appAndroidPro = 2,
		appAndroidProSamsung = 3,
		appiOSFree = 4,
		appiOSPro = 5
	}
	
	public appTypeList gameType = appTypeList.appAndroidFree;
	
	//----------------------------------------------
	/// <summary>
    /// Awake this instance.
    /// </summary>
	void Awake () {
		
		// Each edition writes all three flags, so switching edition overwrites any older values.
		// For example, appAndroidProSamsung gives ProVersion 1, iOSGui 0 and SamsungVersion 1.
		if(gameType == appTypeList.appAndroidFree){
			PlayerPrefs.SetInt("ProVersion", 0);
			PlayerPrefs.SetInt("iOSGui", 0);
			PlayerPrefs.SetInt("SamsungVersion", 0);
		}else if(gameType == appTypeList.appAndroidPro){
			PlayerPrefs.SetInt("ProVersion", 1);
			PlayerPrefs.SetInt("iOSGui", 0);
			PlayerPrefs.SetInt("SamsungVersion", 0);
		}else if(gameType == appTypeList.appAndroidProSamsung){
			PlayerPrefs.SetInt("ProVersion", 1);
			PlayerPrefs.SetInt("iOSGui", 0);
			PlayerPrefs.SetInt("SamsungVersion", 1);
		}else if(gameType == appTypeList.appiOSFree){
			PlayerPrefs.SetInt("ProVersion", 0);
			PlayerPrefs.SetInt("iOSGui", 1);
			PlayerPrefs.SetInt("SamsungVersion", 0);
		}else if(gameType == appTypeList.appiOSPro){
			PlayerPrefs.SetInt("ProVersion", 1);
			PlayerPrefs.SetInt("iOSGui", 1);
			PlayerPrefs.SetInt("SamsungVersion", 0);
		}
		
		if(gameType == appTypeList.appAndroidPro || gameType == appTypeList.appiOSPro || gameType == appTypeList.appAndroidProSamsung){
			// The first level's stars are reset to 0 only on the launch that unlocks the stage, so
			// progress made after that is kept.
			if(PlayerPrefs.GetInt("stage2Active", 0) != 1){
				PlayerPrefs.SetInt("stage2Active", 1);
				PlayerPrefs.SetInt("S2L1_stars", 0);	
			}
			if(PlayerPrefs.GetInt("stage3Active", 0) != 1){
				PlayerPrefs.SetInt("stage3Active", 1);
				PlayerPrefs.SetInt("S3L1_stars", 0);
			}
			
			// This sets itemBomb to 10 rather than adding to it. The paid and free grants use
			// separate flag keys, so each can happen once on the same device.
			if(PlayerPrefs.GetInt("payedBombs", 0) == 0){
				PlayerPrefs.SetInt("payedBombs", 1);
				PlayerPrefs.SetInt("itemBomb", 10);
			}
			
			if(PlayerPrefs.GetInt("payedPortals", 0) == 0){
				PlayerPrefs.SetInt("payedPortals", 1);
				PlayerPrefs.SetInt("itemTeleport", 10);
			}
			
			// Pro editions get 20 and 30 and free editions get 40 and 10. These are written on
			// every launch.
			PlayerPrefs.SetInt("DropRateUniques", 20);
			PlayerPrefs.SetInt("DropRateCoins", 30);
		}else{
			PlayerPrefs.SetInt("DropRateUniques", 40);
			PlayerPrefs.SetInt("DropRateCoins", 10);
			
			if(PlayerPrefs.GetInt("freeBombs", 0) == 0){
				PlayerPrefs.SetInt("freeBombs", 1);
				PlayerPrefs.SetInt("itemBomb", 2);
			}
			
			if(PlayerPrefs.GetInt("freePortals", 0) == 0){
				PlayerPrefs.SetInt("freePortals", 1);
				PlayerPrefs.SetInt("itemTeleport", 2);
			}
		}
	}
}
