/*
 * Holds the active menu index that other menu scripts on this object read. On start it fills in
 * stored preferences that have no value yet: menu number, language, music volume and effects
 * volume. Escape quits the application.
 */
using UnityEngine;

public class _guiMenuManager : MonoBehaviour
{
	public bool b_requesterActive;
	public int i_activeMenu=1;

	void Start()
	{
		if(PlayerPrefs.GetInt("menuNo",-1)==-1)
		{
			PlayerPrefs.SetInt("menuNo",1);
		}
		
		// A stored menu number of 3 or 4 opens that menu for this start only. The key is then
		// reset to 1, so the next start opens menu 1.
		if(PlayerPrefs.GetInt("menuNo")==3)
		{
			i_activeMenu=3;
			PlayerPrefs.SetInt("menuNo",1);
		}
		else if(PlayerPrefs.GetInt("menuNo")==4)
		{
			i_activeMenu=4;
			PlayerPrefs.SetInt("menuNo",1);
		}

		// Five system languages are mapped; any other starts in English.
		if(PlayerPrefs.GetInt("language",-1)==-1)
		{
			if(Application.systemLanguage==SystemLanguage.English)
			{
				PlayerPrefs.SetInt("language",1);
			}
			else if(Application.systemLanguage==SystemLanguage.German)
			{
				PlayerPrefs.SetInt("language",2);
			}
			else if(Application.systemLanguage==SystemLanguage.French)
			{
				PlayerPrefs.SetInt("language",3);
			}
			else if(Application.systemLanguage==SystemLanguage.Italian)
			{
				PlayerPrefs.SetInt("language",4);
			}
			else if(Application.systemLanguage==SystemLanguage.Japanese)
			{
				PlayerPrefs.SetInt("language",5);
			}
			else
			{
				PlayerPrefs.SetInt("language",1);
			}
		}

		// Volumes are written only when absent, so values already stored are kept.
		if(PlayerPrefs.GetFloat("vol_music",-1)==-1)
		{
			PlayerPrefs.SetFloat("vol_music",0.2f);
		}
		
		if(PlayerPrefs.GetFloat("vol_sfx",-1)==-1)
		{
			PlayerPrefs.SetFloat("vol_sfx",0.5f);
		}
		
	}
	
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
