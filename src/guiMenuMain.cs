/*
 * Draws the main menu whenever the shared menu manager's active-menu value is 1. The menu has a
 * large play button centred near the bottom, shop and options buttons on either side of it, and
 * two social buttons in the top corners. Textures are loaded in Start, and button sizes and
 * rectangles are worked out on the first visible OnGUI pass. Each button plays one of two named
 * scene sounds, then either sets the manager's menu number (4 play, 3 shop, 2 options) or opens an
 * external page.
 */
using UnityEngine;

public class guiMenuMain : MonoBehaviour
{
	public GUISkin guiSkin;
	
	private _guiMenuManager menuManager;
	
	private Texture2D tex_butPlay;
	private Texture2D tex_butOptions;
	private Texture2D tex_butShop;
	private Texture2D tex_butFacebook;
	private Texture2D tex_butTwitter;
	
	private Rect r_butPlay;
	private Rect r_butOptions;
	private Rect r_butShop;
	private Rect r_butFacebook;
	private Rect r_butTwitter;
	
	private bool b_doOnce = true;
	
	private Vector2 v2_sizeButLarge = new Vector2(0,0);
	private Vector2 v2_sizeButSmall = new Vector2(0,0);
	private Vector2 v2_sizeButFbTw = new Vector2(0,0);

	// Use this for initialization
	void Start () 
	{
		m_loadTextures();
		menuManager = gameObject.GetComponent<_guiMenuManager>();
	}
	
	void OnGUI()
	{	if(menuManager.i_activeMenu == 1)
		{	
			// Sizes must come before positions because m_calcPositions reads them; since this runs
			// once, a later resolution change is not picked up.
			if(b_doOnce)
			{
				m_calcSize();
				m_calcPositions();
				b_doOnce = false;
			}
			
			GUI.skin=guiSkin;
			
			if(GUI.Button(r_butPlay,tex_butPlay))
			{	m_playButtonSoundType_2();
				menuManager.i_activeMenu = 4;	
			}
			
			if(GUI.Button(r_butShop,tex_butShop))
			{	m_playButtonSoundType_1();
				menuManager.i_activeMenu = 3;	
			}
			
			if(GUI.Button(r_butOptions,tex_butOptions))
			{	m_playButtonSoundType_1();
				menuManager.i_activeMenu = 2;
			}

			if(GUI.Button(r_butTwitter,tex_butTwitter))
			{	m_playButtonSoundType_2();
				Application.OpenURL("https://twitter.com/ExampleStudio");
			}
						
			if(GUI.Button(r_butFacebook,tex_butFacebook))
			{	m_playButtonSoundType_2();
				Application.OpenURL("http://www.studio.example/jellyjiggle/app_redirect.php");
				print("FACEBOOK");
			}
		}					
	}
	
	void m_loadTextures()
	{
		tex_butPlay = Resources.Load("but_shared_play_large_light") as Texture2D;	
		tex_butOptions = Resources.Load("but_shared_options_small_dark") as Texture2D;	
		tex_butShop = Resources.Load("but_shared_shop_small_dark") as Texture2D;	
		tex_butFacebook = Resources.Load("but_mainMenu_facebook_green") as Texture2D;	
		tex_butTwitter = Resources.Load("but_levelScreen_twitter_green") as Texture2D;	
		
	}
	
	/// <summary>
	/// Sizes are fractions of screen height, so the buttons stay square. Screens narrower than the
	/// phone threshold get larger buttons: at height 720, play is 108 px on a pad and 144 px on a
	/// phone.
	/// </summary>
	void m_calcSize()
	{
		v2_sizeButLarge.x = Screen.height*0.15f;
		v2_sizeButLarge.y = Screen.height*0.15f;
				
		//size of small button on a pad
		v2_sizeButSmall.x = Screen.height*0.1f;
		v2_sizeButSmall.y = Screen.height*0.1f;
		
		v2_sizeButFbTw.x = Screen.height*0.10f;
		v2_sizeButFbTw.y = Screen.height*0.10f;

		if(Screen.width<guiTextCollection.i_maxPhoneScreenWidth)
		{
			//size of large button on a phone
			v2_sizeButLarge.x = Screen.height*0.2f;
			v2_sizeButLarge.y = Screen.height*0.2f;
	
			//size of small button on a phone
			v2_sizeButSmall.x = Screen.height*0.15f;
			v2_sizeButSmall.y = Screen.height*0.15f;	
		}		

	}
	
	void m_calcPositions()
	{
		// Play is centred horizontally, with its centre at 80% of screen height; at 1280x720 on a
		// pad it is 108 px wide at x=586, y=522.
		r_butPlay = new Rect(Screen.width*0.5f-v2_sizeButLarge.x*0.5f,Screen.height*0.80f-v2_sizeButLarge.y*0.5f,v2_sizeButLarge.x,v2_sizeButLarge.y);
		
		// Shop's right edge sits 1.5 large widths left of centre and options' left edge 1.5 large
		// widths right of it, leaving a one-large-width gap on each side of play.
		r_butShop = new Rect(Screen.width*0.5f-(v2_sizeButLarge.x*1.5f+v2_sizeButSmall.x),Screen.height*0.80f-v2_sizeButSmall.y*0.5f,v2_sizeButSmall.x,v2_sizeButSmall.y);
		r_butOptions = new Rect(Screen.width*0.5f+v2_sizeButLarge.x*1.5f,Screen.height*0.80f-v2_sizeButSmall.y*0.5f,v2_sizeButSmall.x,v2_sizeButSmall.y);

		r_butTwitter = new Rect(Screen.width*0.05f-v2_sizeButFbTw.x*0.5f,Screen.width*0.05f-v2_sizeButFbTw.x*0.5f,v2_sizeButFbTw.x,v2_sizeButFbTw.y);
		
		r_butFacebook = new Rect(Screen.width*0.95f-v2_sizeButFbTw.x*0.5f,Screen.width*0.05f-v2_sizeButFbTw.x*0.5f,v2_sizeButFbTw.x,v2_sizeButFbTw.y);
	}
	
	/// <summary>
	/// Looks the sound object up by name on every click, so an object with that name and an
	/// AudioSource must exist in the scene.
	/// </summary>
	void m_playButtonSoundType_1()
	{
		GameObject.Find("_buttonSoundType_1").GetComponent<AudioSource>().Play();	
	}
	
	void m_playButtonSoundType_2()
	{
		GameObject.Find("_buttonSoundType_2").GetComponent<AudioSource>().Play();	
	}
}
