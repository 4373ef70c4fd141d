/*
 * Starts an asynchronous load of the scene named by the LevelToLoad preference. Meanwhile it shows
 * a Loading label whose trailing dots cycle from none to three.
 */
using UnityEngine;
using System.Collections;

public class guiLoadingScreen : MonoBehaviour
{
	public GUISkin guiSkin;
	private int i_sizeSymbol;
	private bool b_coroutine;
	private string s_text = "Loading";
	private string s_symbol=".";
	private string s_empty=" ";
	private float f_speedSymbol=0.3f;
	
	private float f_waitTime=3f;
	
	void Start()
	{
		StartCoroutine(loadNext());
	}

	IEnumerator showScreen()
	{
		yield return new WaitForSeconds(f_waitTime);
	}
	
	IEnumerator loadNext()
	{
		yield return Application.LoadLevelAsync(PlayerPrefs.GetString("LevelToLoad"));
	}
	
	void OnGUI()
	{
		// Only one counting coroutine runs at a time. It clears the flag when done, so the dot
		// count steps every 0.3 seconds and wraps from 3 back to 0.
		if(!b_coroutine)
		{
			StartCoroutine(m_countUp());
			b_coroutine=true;
		}
		
		GUI.skin=guiSkin;
		GUI.skin.label.fontSize=(int)(Screen.width*0.1f);
		GUI.skin.label.alignment=TextAnchor.MiddleLeft;
		
		Vector2 v2_size=new Vector2(Screen.width*0.5f,Screen.height*0.5f);
		Rect r_text=new Rect(Screen.width*0.5f-v2_size.x*0.25f,Screen.height*0.5f-v2_size.y*0.5f,v2_size.x,v2_size.y);
		
		switch(i_sizeSymbol)
		{
			case 0:
				// Spaces stand in for missing dots, so the left-aligned label keeps the same
				// length.
				GUI.Label(r_text,s_text+s_empty+s_empty+s_empty);
				break;
			case 1:
				GUI.Label(r_text,s_text+s_symbol+s_empty+s_empty);
				break;
			case 2:
				GUI.Label(r_text,s_text+s_symbol+s_symbol+s_empty);
				break;
			case 3:
				GUI.Label(r_text,s_text+s_symbol+s_symbol+s_symbol);
				break;
		}
	}
	IEnumerator m_countUp()
	{
		yield return new WaitForSeconds(f_speedSymbol);
		
		if(i_sizeSymbol<3)
		{			
			i_sizeSymbol+=1;
		}else
		{
			i_sizeSymbol=0;
		}	
		
		b_coroutine=false;
	}
}
