/*
 * Draws the menu backdrop at depth 10 each GUI pass: sky, a slowly turning sun and hills, then a
 * logo or, in menus 3 and 4, a coin icon with the stored coin count. Textures load from Resources
 * once at start. Sizes and rects are recomputed from the screen every pass, so they follow
 * resolution changes. At start the coin key is set to 0 when it is absent or not positive.
 */
using UnityEngine;

public class guiMenuBackground : MonoBehaviour
{
	_guiMenuManager menuManager;

	Texture2D tex_bgSky;
	Texture2D tex_bgSun;
	Texture2D tex_bgHills;
	Texture2D tex_bgLogoMain;
	Texture2D tex_bgLogoOptions;
	
	Texture2D tex_elCoin;
	
	Vector2 v2_sizeBgSky;
	Vector2 v2_sizeBgSun;
	Vector2 v2_sizeBgHills;
	Vector2 v2_sizeBgLogoMain;
	Vector2 v2_sizeBgLogoOptions;
	
	Vector2 v2_sizeElCoin;
	Vector2 v2_sizeElCoinAmount;
	
	Rect r_BgSky;
	Rect r_BgSun;
	Rect r_BgHills;
	Rect r_BgLogoMain;
	Rect r_BgLogoOptions;
	
	Rect r_ElCoin;
	Rect r_ElCoinAmount;
	
	float f_sunRotation=0;
	float f_sunRotationSpeed=4;
	
	public GUISkin guiSkin;
	void Start()
	{
		m_loadTextures();
		menuManager = gameObject.GetComponent<_guiMenuManager>();
		
		if(PlayerPrefs.GetInt("itemCoins",-1)<=0)
		{
			PlayerPrefs.SetInt("itemCoins",0);
		}
	}
	void OnGUI()
	{
		m_calcSize();
		m_calcPositions();
		
		GUI.skin=guiSkin;
		// The coin label's font size matches the coin icon's height.
		guiSkin.label.fontSize=(int)v2_sizeElCoinAmount.y;
		
		GUI.depth=10;
		
		GUI.DrawTexture(r_BgSky,tex_bgSky);

		m_sunRotation();
	
		GUI.DrawTexture(r_BgHills,tex_bgHills);
	
		//showing the game logo only in the main menu
		if(menuManager.i_activeMenu==1)
		{
			GUI.DrawTexture (r_BgLogoMain,tex_bgLogoMain);	
		}else if(menuManager.i_activeMenu==2)
		{
			GUI.DrawTexture (r_BgLogoOptions,tex_bgLogoOptions);	
		}
		if(menuManager.i_activeMenu == 3 || menuManager.i_activeMenu == 4)
		{
			GUI.DrawTexture(r_ElCoin,tex_elCoin);
			// The count is zero padded to seven digits, so 42 shows as 0000042.
			GUI.Label (r_ElCoinAmount,string.Format("{0:0000000}",PlayerPrefs.GetInt("itemCoins")));
		}
		
	}
	
	void m_sunRotation()
	{
		//handles sun rotation
		if(f_sunRotation>=360)
		{
			f_sunRotation=0;
		}else
		{
			f_sunRotation+=Time.deltaTime*f_sunRotationSpeed;
		}
		// The rotation changes the GUI matrix, so it is reversed after drawing to keep later draws
		// upright.
		GUIUtility.RotateAroundPivot(f_sunRotation,r_BgSun.center);
		GUI.DrawTexture(r_BgSun,tex_bgSun);
		GUIUtility.RotateAroundPivot(-f_sunRotation,r_BgSun.center);
	}
	
	void m_loadTextures()
	{
		tex_bgSky=Resources.Load("bg_menu_sky")as Texture2D;
		tex_bgSun=Resources.Load("bg_menu_sun")as Texture2D;
		tex_bgHills=Resources.Load("bg_menu_hills")as Texture2D;
		tex_bgLogoMain=Resources.Load("bg_menu_logoMain")as Texture2D;
		tex_bgLogoOptions=Resources.Load("bg_menu_logoOptions")as Texture2D;
		tex_elCoin=Resources.Load("el_symbol_coin")as Texture2D;
	}
	void m_calcSize()
	{
		v2_sizeBgSky=new Vector2(Screen.width,Screen.height);
		v2_sizeBgSun=new Vector2(Screen.width,Screen.width);
		v2_sizeBgHills=new Vector2(Screen.width,Screen.width/1.66f);
		v2_sizeBgLogoMain=new Vector2(Screen.width*0.8f,Screen.width*0.8f/2.85f);
		v2_sizeBgLogoOptions=new Vector2(Screen.height*0.7f,Screen.height*0.7f);
		
		// The coin icon is 1.35 times as tall as it is wide, and the amount box is five icons
		// wide.
		v2_sizeElCoin=new Vector2(Screen.height*0.05f,Screen.height*.05f*1.35f);
		v2_sizeElCoinAmount=new Vector2(v2_sizeElCoin.x*5,v2_sizeElCoin.y);
	}
	void m_calcPositions()
	{
		r_BgSky=new Rect(0,0,v2_sizeBgSky.x,v2_sizeBgSky.y);
		r_BgHills=new Rect(0,Screen.height-v2_sizeBgHills.y,v2_sizeBgHills.x,v2_sizeBgHills.y);
		// The sun is a square as wide as the screen, pushed 35% of its width past the left edge,
		// with its top 24% of its size above the hills' top.
		r_BgSun=new Rect(-v2_sizeBgSun.x*0.35f,r_BgHills.y-v2_sizeBgSun.x*0.24f,v2_sizeBgSun.x,v2_sizeBgSun.y);
		r_BgLogoMain=new Rect(Screen.width*0.5f-v2_sizeBgLogoMain.x*0.5f,Screen.height*0.4f-v2_sizeBgLogoMain.y*0.5f,v2_sizeBgLogoMain.x,v2_sizeBgLogoMain.y);		
		r_BgLogoOptions=new Rect(Screen.width*0.02f,Screen.height*0.45f-v2_sizeBgLogoOptions.y*0.5f,v2_sizeBgLogoOptions.x,v2_sizeBgLogoOptions.y);
		
		r_ElCoin=new Rect(Screen.width*0.5f+6.5f*v2_sizeElCoin.x,Screen.height*0.05f,v2_sizeElCoin.x,v2_sizeElCoin.y);
		r_ElCoinAmount=new Rect(Screen.width*0.5f+8*v2_sizeElCoin.x,Screen.height*0.05f,v2_sizeElCoinAmount.x,v2_sizeElCoinAmount.y);
	}	
}
