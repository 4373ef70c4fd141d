/*
 * Draws the options panel whenever the manager's active-menu value is 2: a background image for
 * the selected language, music and effects volume sliders, a language button, and home and shop
 * buttons. Settings live in PlayerPrefs, and both volumes are read and written back on every GUI
 * pass. The language number is reread each pass, so a change shows on the next frame. Sizes and
 * rectangles are computed once, on the first visible pass; the slider, language button and label
 * rects are relative to the panel because they are drawn inside a GUI group.
 */
using UnityEngine;

public class guiMenuOptions : MonoBehaviour
{
	public GUISkin guiSkin;
	
	private _guiMenuManager menuManager;
	
	private Texture2D tex_bgOptionsDE;
	private Texture2D tex_bgOptionsEN;
	private Texture2D tex_bgOptionsFR;
	private Texture2D tex_bgOptionsIT;
	private Texture2D tex_bgOptionsJP;
	
	private Texture2D tex_butLanguage;
	private Texture2D tex_butHome;
	private Texture2D tex_butShop;
	
	private Rect r_butLanguage;
	private Rect r_butHome;
	private Rect r_butShop;
	private Rect r_elOptions;
	
	private Rect r_elSliderMusic;
	private Rect r_elSliderSFX;
	
	/// <summary>
	/// Numbers 1 to 5 select the English, German, French, Italian and Japanese backgrounds; the
	/// value is replaced from PlayerPrefs on each OnGUI.
	/// </summary>
	private int i_selectedLanguage = 1;
	
	private bool b_doOnce = true;
	
	private Vector2 v2_sizeBgOptions = new Vector2(0,0);
	private Vector2 v2_sizeButSmall = new Vector2(0,0);
	private Vector2 v2_sizeButLanguage = new Vector2(0,0);
	private Vector2 v2_sizeElSlider = new Vector2(0,0);
	
	// Use this for initialization
	void Start () 
	{
		m_loadTextures();
		menuManager = gameObject.GetComponent<_guiMenuManager>();
	}
	
	void OnGUI()
	{
		if(menuManager.i_activeMenu == 2)
		{	
			if(b_doOnce)
			{
				m_calcSize();
				m_calcPositions();
				b_doOnce = false;
			}
			
			GUI.skin=guiSkin;
			
			// GetInt returns 0 when the key is absent, and 0 falls to the default case in both
			// switches, so no background is drawn and the language button keeps the value at 0.
			i_selectedLanguage = PlayerPrefs.GetInt("language");
			
			// The slider thumb is a square 60% of the slider height, and the track's top padding
			// uses the same size; these lines change the assigned skin itself at runtime.
			guiSkin.horizontalSlider.padding.top = (int)(v2_sizeElSlider.y*0.6f);
			guiSkin.horizontalSliderThumb.fixedHeight = (int)(v2_sizeElSlider.y*0.6f);
			guiSkin.horizontalSliderThumb.fixedWidth = (int)(v2_sizeElSlider.y*0.6f);
			
			m_displayOptionGraphics();
			
			// Inside the group, rects are measured from the panel's top-left corner, not from the
			// screen's.
			GUI.BeginGroup(r_elOptions);	
					
				PlayerPrefs.SetFloat("vol_music",GUI.HorizontalSlider(r_elSliderMusic,PlayerPrefs.GetFloat("vol_music"),0,1.0f));
				PlayerPrefs.SetFloat("vol_sfx",GUI.HorizontalSlider(r_elSliderSFX,PlayerPrefs.GetFloat("vol_sfx"),0,1.0f));
					
				// The texture and label are drawn first; the button after them has no text and
				// only provides the click area over the same rect.
				GUI.DrawTexture(r_butLanguage, tex_butLanguage);
				
				m_displayOptionLabel();
				
				if(GUI.Button(r_butLanguage,string.Empty))
				{	m_playButtonSoundType_2();	
					m_changeLanguage();
				}
				
			GUI.EndGroup();
			
			
			if(GUI.Button(r_butHome,tex_butHome))
			{	m_playButtonSoundType_1();
				menuManager.i_activeMenu = 1;
			}
			
			if(GUI.Button(r_butShop,tex_butShop))
			{	m_playButtonSoundType_1();
				menuManager.i_activeMenu = 3;
			}
			
		}					
	}
	
	void m_displayOptionLabel()
	{
		// Font size is 70% of the language button height, with top padding 30% of that: at pad
		// height 720, the panel is 432 tall, the button 64.8, the font 45 and the padding 13.
		guiSkin.label.fontSize = (int)(0.7f*v2_sizeButLanguage.y);
		guiSkin.label.alignment = TextAnchor.MiddleCenter;
		guiSkin.label.padding.top = (int)(guiSkin.label.fontSize*0.3f);
		GUI.Label(r_butLanguage,PlayerPrefs.GetString("txtLanguage"));	
	}
	
	void m_displayOptionGraphics()
	{
		switch(i_selectedLanguage)
		{
			case 1:
			GUI.DrawTexture(r_elOptions, tex_bgOptionsEN);
			break;
			
			case 2:
			GUI.DrawTexture(r_elOptions, tex_bgOptionsDE);
			break;
			
			case 3:
			GUI.DrawTexture(r_elOptions, tex_bgOptionsFR);
			break;
			
			case 4:
			GUI.DrawTexture(r_elOptions, tex_bgOptionsIT);
			break;
			
			case 5:
			GUI.DrawTexture(r_elOptions, tex_bgOptionsJP);
			break;
			
			default:
			break;	
		}
		
	}
	
	void m_changeLanguage()
	{
		// Cycles 1→2→3→4→5→1 and saves the result; any other value is saved unchanged.
		switch(i_selectedLanguage)
		{
			case 1:
			i_selectedLanguage = 2;
			break;
			
			case 2:
			i_selectedLanguage = 3;
			break;
			
			case 3:
			i_selectedLanguage = 4;
			break;
			
			case 4:
			i_selectedLanguage = 5;
			break;
			
			case 5:
			i_selectedLanguage = 1;
			break;
			
			default:
			break;
		}
		
		PlayerPrefs.SetInt("language",i_selectedLanguage);
	}
	
	void m_loadTextures()
	{
		tex_bgOptionsDE = Resources.Load("el_shared_gameoptions_de") as Texture2D;	
		tex_bgOptionsEN = Resources.Load("el_shared_gameoptions_en") as Texture2D;	
		tex_bgOptionsFR = Resources.Load("el_shared_gameoptions_fr") as Texture2D;	
		tex_bgOptionsIT = Resources.Load("el_shared_gameoptions_it") as Texture2D;	
		tex_bgOptionsJP = Resources.Load("el_shared_gameoptions_jp") as Texture2D;	
		
		tex_butLanguage = Resources.Load("but_shared_language_light") as Texture2D;	
		tex_butHome = Resources.Load("but_shared_home_small_dark") as Texture2D;	
		tex_butShop = Resources.Load("but_shared_shop_small_dark") as Texture2D;	
		
	}
	
	void m_calcSize()
	{
		// The panel is 0.84 times as wide as it is tall. On a phone it grows from 60% to 80% of
		// screen height, and the language button grows from 15% to 17% of panel height.
		v2_sizeBgOptions.x = Screen.height*0.84f*0.60f;
		v2_sizeBgOptions.y = Screen.height*0.60f;
		
		v2_sizeButLanguage.x = v2_sizeBgOptions.x*0.8f;
		v2_sizeButLanguage.y = v2_sizeBgOptions.y*0.15f;
				
		//size of small button on a pad
		v2_sizeButSmall.x = Screen.height*0.10f;
		v2_sizeButSmall.y = Screen.height*0.10f;
		
		v2_sizeElSlider.x = v2_sizeBgOptions.x*0.85f;
		v2_sizeElSlider.y = v2_sizeBgOptions.y*0.07f;

		if(Screen.width<guiTextCollection.i_maxPhoneScreenWidth)
		{	
			v2_sizeBgOptions.x = Screen.height*0.84f*0.80f;
			v2_sizeBgOptions.y = Screen.height*0.80f;

			//size of small button on a phone
			v2_sizeButSmall.x = Screen.height*0.13f;
			v2_sizeButSmall.y = Screen.height*0.13f;	
			
			v2_sizeElSlider.x = v2_sizeBgOptions.x*0.85f;
			v2_sizeElSlider.y = v2_sizeBgOptions.y*0.07f;
			
			v2_sizeButLanguage.x = v2_sizeBgOptions.x*0.8f;
			v2_sizeButLanguage.y = v2_sizeBgOptions.y*0.17f;
		}		

	}
	
	void m_calcPositions()
	{
		// The panel is right-aligned with a margin of 5% of its own width, and its top sits at 10%
		// of screen height.
		r_elOptions = new Rect(Screen.width-v2_sizeBgOptions.x*1.05f,Screen.height*0.1f,v2_sizeBgOptions.x,v2_sizeBgOptions.y);
		r_butLanguage = new Rect(v2_sizeBgOptions.x*0.5f-v2_sizeButLanguage.x*0.5f,v2_sizeBgOptions.y*0.8f,v2_sizeButLanguage.x,v2_sizeButLanguage.y);
		// Home spans a quarter of screen width plus 0.5 to 1.5 button widths, and shop spans minus
		// 1.5 to 0.5, leaving a one-button gap centred on the quarter-width point.
		r_butHome = new Rect(Screen.width*0.25f+v2_sizeButSmall.x*0.5f,Screen.height*0.79f,v2_sizeButSmall.x,v2_sizeButSmall.y);
		r_butShop = new Rect(Screen.width*0.25f-v2_sizeButSmall.x*1.5f,Screen.height*0.79f,v2_sizeButSmall.x,v2_sizeButSmall.y);	
		
		// Both sliders are centred horizontally in the panel, at 22.8% and 41.5% of the panel's
		// height.
		r_elSliderMusic = new Rect(v2_sizeBgOptions.x*0.5f-v2_sizeElSlider.x*0.5f,v2_sizeBgOptions.y*0.228f,v2_sizeElSlider.x,v2_sizeElSlider.y);
		r_elSliderSFX = new Rect(v2_sizeBgOptions.x*0.5f-v2_sizeElSlider.x*0.5f,v2_sizeBgOptions.y*0.415f,v2_sizeElSlider.x,v2_sizeElSlider.y);
	}
	
	void m_playButtonSoundType_1()
	{
		GameObject.Find("_buttonSoundType_1").GetComponent<AudioSource>().Play();	
	}
	
	void m_playButtonSoundType_2()
	{
		GameObject.Find("_buttonSoundType_2").GetComponent<AudioSource>().Play();	
	}
}
