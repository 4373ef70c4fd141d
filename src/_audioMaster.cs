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
		// A missing key reads as 1, so an unset volume stays at full.
		if(f_volMusic != PlayerPrefs.GetFloat("vol_music", 1.0f)){
			// A stored value outside 0 to 1 falls back to 1. Because the stored key keeps the bad
			// value, Update sets 1 again every frame.
			if(PlayerPrefs.GetFloat("vol_music", 1.0f) >= 0 && PlayerPrefs.GetFloat("vol_music", 1.0f) <= 1){
				f_volMusic = PlayerPrefs.GetFloat("vol_music", 1.0f);
			}else{
				f_volMusic = 1.0f;	
			}
		}
		
		if(f_volSFX != PlayerPrefs.GetFloat("vol_sfx", 1.0f)){
			if(PlayerPrefs.GetFloat("vol_sfx", 1.0f) >= 0 && PlayerPrefs.GetFloat("vol_sfx", 1.0f) <= 1){
				f_volSFX = PlayerPrefs.GetFloat("vol_sfx", 1.0f);
			}else{
				f_volSFX = 1.0f;	
			}
		}
		
		if(f_volSpeach != PlayerPrefs.GetFloat("vol_speach", 1.0f)){
			if(PlayerPrefs.GetFloat("vol_speach", 1.0f) >= 0 && PlayerPrefs.GetFloat("vol_speach", 1.0f) <= 1){
				f_volSpeach = PlayerPrefs.GetFloat("vol_speach", 1.0f);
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
		if(f_volMusic != PlayerPrefs.GetFloat("vol_music", 1.0f)){
			if(PlayerPrefs.GetFloat("vol_music", 1.0f) >= 0 && PlayerPrefs.GetFloat("vol_music", 1.0f) <= 1){
				f_volMusic = PlayerPrefs.GetFloat("vol_music", 1.0f);
			}else{
				f_volMusic = 1.0f;	
			}
		}
		
		if(f_volSFX != PlayerPrefs.GetFloat("vol_sfx", 1.0f)){
			if(PlayerPrefs.GetFloat("vol_sfx", 1.0f) >= 0 && PlayerPrefs.GetFloat("vol_sfx", 1.0f) <= 1){
				f_volSFX = PlayerPrefs.GetFloat("vol_sfx", 1.0f);
			}else{
				f_volSFX = 1.0f;	
			}
		}
		
		if(f_volSpeach != PlayerPrefs.GetFloat("vol_speach", 1.0f)){
			if(PlayerPrefs.GetFloat("vol_speach", 1.0f) >= 0 && PlayerPrefs.GetFloat("vol_speach", 1.0f) <= 1){
				f_volSpeach = PlayerPrefs.GetFloat("vol_speach", 1.0f);
			}else{
				f_volSpeach = 1.0f;	
			}
		}
	}
}
