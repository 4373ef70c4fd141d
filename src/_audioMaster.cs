using UnityEngine;

/// <summary>
/// Audio master.
/// Survives all scene loads, so settings could be read in every scene.
/// </summary>
public class _audioMaster : MonoBehaviour {
	
	public float f_volMusic = 1.0f;
	public float f_volSFX	= 1.0f;
	public float f_volSpeach= 1.0f;
	
	//----------------------------------------------
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake () {
		// A missing key reads as 0, so an unset volume becomes 0 rather than 1.
		if(f_volMusic != PlayerPrefs.GetFloat("vol_music")){
			// A stored value outside 0 to 1 falls back to 1. Because the stored key keeps the bad
			// value, Update sets 1 again every frame.
			if(PlayerPrefs.GetFloat("vol_music") >= 0 && PlayerPrefs.GetFloat("vol_music") <= 1){
				f_volMusic = PlayerPrefs.GetFloat("vol_music");
			}else{
				f_volMusic = 1.0f;	
			}
		}
		
		if(f_volSFX != PlayerPrefs.GetFloat("vol_sfx")){
			if(PlayerPrefs.GetFloat("vol_sfx") >= 0 && PlayerPrefs.GetFloat("vol_sfx") <= 1){
				f_volSFX = PlayerPrefs.GetFloat("vol_sfx");
			}else{
				f_volSFX = 1.0f;	
			}
		}
		
		if(f_volSpeach != PlayerPrefs.GetFloat("vol_speach")){
			if(PlayerPrefs.GetFloat("vol_speach") >= 0 && PlayerPrefs.GetFloat("vol_speach") <= 1){
				f_volSpeach = PlayerPrefs.GetFloat("vol_speach");
			}else{
				f_volSpeach = 1.0f;	
			}
		}
	}
	
	//----------------------------------------------
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () {
		// This polls PlayerPrefs every frame, so a volume saved in any scene takes effect here.
		if(f_volMusic != PlayerPrefs.GetFloat("vol_music")){
			if(PlayerPrefs.GetFloat("vol_music") >= 0 && PlayerPrefs.GetFloat("vol_music") <= 1){
				f_volMusic = PlayerPrefs.GetFloat("vol_music");
			}else{
				f_volMusic = 1.0f;	
			}
		}
		
		if(f_volSFX != PlayerPrefs.GetFloat("vol_sfx")){
			if(PlayerPrefs.GetFloat("vol_sfx") >= 0 && PlayerPrefs.GetFloat("vol_sfx") <= 1){
				f_volSFX = PlayerPrefs.GetFloat("vol_sfx");
			}else{
				f_volSFX = 1.0f;	
			}
		}
		
		if(f_volSpeach != PlayerPrefs.GetFloat("vol_speach")){
			if(PlayerPrefs.GetFloat("vol_speach") >= 0 && PlayerPrefs.GetFloat("vol_speach") <= 1){
				f_volSpeach = PlayerPrefs.GetFloat("vol_speach");
			}else{
				f_volSpeach = 1.0f;	
			}
		}
	}
}
