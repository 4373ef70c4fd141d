using UnityEngine;

/// <summary>
/// These are static helpers that each send one event to Apsalar, so callers need no instance.
/// </summary>
public class apsalarEventCollection : MonoBehaviour
{
	//Sending messages to apsalar that a new version was installed
	//=====================================================================================================
	public static void apsalarSendProVersion(){
		// A value of -1 means not yet sent. Storing 0 afterwards makes this fire only once while
		// PlayerPrefs keeps the key.
		if(PlayerPrefs.GetInt("VersionTypeSent",-1)==-1)
		{
			Apsalar.SendEvent("Android Pro Version");
			PlayerPrefs.SetInt("VersionTypeSent",0);
		}
	}
	//=====================================================================================================
	
	
	//Sending messages to apsalar that a stage was bought
	//=====================================================================================================
	public static void apsalarSendStage2Bought(){
		// Event names are plain strings, so changing the text makes it a different event.
		Apsalar.SendEvent("Stage 2 Bought");
	}
	
	public static void apsalarSendStage3Bought(){
		Apsalar.SendEvent("Stage 3 Bought");
	}
	//=====================================================================================================
	
	
	//Send messages to apsalar that an amount of bombs was bougth
	//=====================================================================================================
	public static void apsalarSend5BombsBought(){
		Apsalar.SendEvent("Bombs Bought: 5");
	}
	
	public static void apsalarSend10BombsBought(){
		Apsalar.SendEvent("Bombs Bought: 10");
	}
	
	public static void apsalarSend25BombsBought(){
		Apsalar.SendEvent("Bombs Bought: 25");
	}
	
	public static void apsalarSend50BombsBought(){
		Apsalar.SendEvent("Bombs Bought: 50");
	}
	//=====================================================================================================
	
	
	//Send messages to apsalar that an amount of portals was bougth
	//=====================================================================================================
	public static void apsalarSend5PortalsBought(){
		Apsalar.SendEvent("Portals Bought: 5");
	}
	
	public static void apsalarSend10PortalsBought(){
		Apsalar.SendEvent("Portals Bought: 10");
	}
	
	public static void apsalarSend25PortalsBought(){
		Apsalar.SendEvent("Portals Bought: 25");
	}
	
	public static void apsalarSend50PortalsBought(){
		Apsalar.SendEvent("Portals Bought: 50");
	}
	//=====================================================================================================
	
	
	//Send messages to apsalar that a promocode was used
	//=====================================================================================================
	public static void apsalarSendPromocodeUsed(string s_code){
		// The code is appended as typed, so each distinct code becomes its own event name.
		Apsalar.SendEvent("Promocode used: " + s_code);
	}
	//=====================================================================================================
	
	
	//Send messages to apsalar that an audio setting was changed
	//=====================================================================================================
	public static void apsalarSendAudioMusic(){
		// A volume at or below 0.01 counts as off, and so does a missing key, which reads as 0.
		if (PlayerPrefs.GetFloat("vol_music")<=0.01f)
		{
			Apsalar.SendEvent("Audio Music is OFF");
		}else{
			Apsalar.SendEvent("Audio Music is ON");
		}
	}
	
	public static void apsalarSendAudioSFX(){
		if (PlayerPrefs.GetFloat("vol_sfx")<=0.01f)
		{
			Apsalar.SendEvent("Audio SFX is OFF");
		}else{
			Apsalar.SendEvent("Audio SFX is ON");
		}
	}
	//=====================================================================================================
	
	
	//Send messages to apsalar that a language was changed
	//=====================================================================================================
	public static void apsalarSendLanguage(){
		// A missing key defaults to 1 and is reported as EN. Values outside 1 to 5 send nothing.
		switch(PlayerPrefs.GetInt("language",1)){
			case 1:
			Apsalar.SendEvent("Language: EN");
			break;
			case 2:
			Apsalar.SendEvent("Language: DE");
			break;
			case 3:
			Apsalar.SendEvent("Language: FR");
			break;
			case 4:
			Apsalar.SendEvent("Language: IT");
			break;
			case 5:
			Apsalar.SendEvent("Language: JP");
			break;
		}
	}
	//=====================================================================================================
	
	
	//Send messages to apsalar when a level was lost/failed
	//=====================================================================================================
	public static void apsalarLevelFailed(){
		// The name is prefixed with the loaded scene, so a scene named Level3 sends "Level3 Lost".
		Apsalar.SendEvent(Application.loadedLevelName + " Lost");
	}
	//=====================================================================================================
	
	//Send messages to apsalar when a bomb was used
	//=====================================================================================================
	public static void apsalarLevelBombUsed(){
		Apsalar.SendEvent(Application.loadedLevelName + " A Bomb Has Been Used");
	}
	//=====================================================================================================
	
	
	//Send messages to apsalar when a portal was used
	//=====================================================================================================
	public static void apsalarLevelPortalUsed(){
		Apsalar.SendEvent(Application.loadedLevelName + " A Portal Has Been Used");
	}
	//=====================================================================================================
	
	
	//Send messages to apsalar when a level was reloaded
	//=====================================================================================================
	public static void apsalarLevelReloaded(){
		Apsalar.SendEvent(Application.loadedLevelName + " Reloaded");
	}
	//=====================================================================================================
	
	
	//Send messages to apsalar when a level was won with perfect push count
	//=====================================================================================================
	public static void apsalarLevelPerfectPushes(){
		// The name comes from the stored lastLevel key rather than the loaded scene, so that key
		// must be written before this runs.
		Apsalar.SendEvent(PlayerPrefs.GetString("lastLevel") + " Solved Perfectly");
	}
	//=====================================================================================================
	
	
	//Send messages to apsalar when a level was won without reverting a push
	//=====================================================================================================
	public static void apsalarLevelNoRevertsUsed(){
		Apsalar.SendEvent(PlayerPrefs.GetString("lastLevel") + " No Reverts Used");
	}
	//=====================================================================================================
	
	
	//Send messages to apsalar when a player leaves the game, send session time
	//=====================================================================================================
	public static void apsalarSendSessionTime(){
		// SessionTime holds whole seconds written on pause. Zero or a missing key means there is
		// nothing to report.
		if(PlayerPrefs.GetInt("SessionTime",0)>0){
			// The thresholds are in seconds: 300 is 5 minutes and 3600 is 60 minutes.
			float[] f_sessionLimits = new float[5]{300, //5min
				600,//10min
				1200,//20min
				3600,//60min
				7200 //120min
			};
			// Each branch takes what is below its upper bound: 299 falls into the first branch and
			// 300 into the second. From 20 to 30 minutes there is no label, so it counts as 30-60.
			if(PlayerPrefs.GetInt("SessionTime",0) < f_sessionLimits[0]){
				//0-5 mins
				Apsalar.SendEvent("Session Time: 0-5 Minutes");
			}else if(PlayerPrefs.GetInt("SessionTime",0) < f_sessionLimits[1]){
				//5-10 mins
				Apsalar.SendEvent("Session Time: 5-10 Minutes");
			}else if(PlayerPrefs.GetInt("SessionTime",0) < f_sessionLimits[2]){
				//10-20 mins
				Apsalar.SendEvent("Session Time: 10-20 Minutes");
			}else if(PlayerPrefs.GetInt("SessionTime",0) < f_sessionLimits[3]){
				//30-60 mins
				Apsalar.SendEvent("Session Time: 30-60 Minutes");
			}else if(PlayerPrefs.GetInt("SessionTime",0) < f_sessionLimits[4]){
				//60-120 mins
				Apsalar.SendEvent("Session Time: 60-120 Minutes");
			}else if(PlayerPrefs.GetInt("SessionTime",0) >= f_sessionLimits[4]){
				//More than 120 mins
				Apsalar.SendEvent("Session Time: >120 Minutes");
			}
			// The value is reset after sending so the same duration is not reported again at the
			// next menu start.
			PlayerPrefs.SetInt("SessionTime",0);
		}
	}
	//=====================================================================================================
	
}
