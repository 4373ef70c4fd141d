/*
 * Draws a foliage strip along the bottom of the menu screen at depth -1, above the depth 10
 * backdrop. The strip spans the screen width at a 2.4 to 1 aspect. Menus 2, 3 and 4 use
 * tex_bgFoilage, and every other menu uses tex_bgFoilageAndTrees.
 */
using UnityEngine;

public class guiMenuBackgroundFoilage : MonoBehaviour
{
	private _guiMenuManager menuManager;
	private Texture2D tex_bgFoilage;
	private Texture2D tex_bgFoilageAndTrees;
	private Vector2 v2_sizeBgFoilage;
	private Rect r_BgFoilage;
	
	void Start()
	{
		m_loadTextures();
		menuManager = gameObject.GetComponent<_guiMenuManager>();
	}
	void OnGUI()
	{
		m_calcSize();
		m_calcPositions();
		
		GUI.depth=-1;
		if(menuManager.i_activeMenu!=3 && menuManager.i_activeMenu!=2 && menuManager.i_activeMenu!=4)
		{
			GUI.DrawTexture(r_BgFoilage,tex_bgFoilageAndTrees);
		}else
		{
			GUI.DrawTexture(r_BgFoilage,tex_bgFoilage);
		}
			
	}
	void m_loadTextures()
	{
		tex_bgFoilage=Resources.Load("bg_menu_foilageShop")as Texture2D;
		tex_bgFoilageAndTrees=Resources.Load("bg_menu_foilage")as Texture2D;

	}
	void m_calcSize()
	{
		v2_sizeBgFoilage=new Vector2(Screen.width,Screen.width/2.4f);
	}
	void m_calcPositions()
	{
		r_BgFoilage=new Rect(0,Screen.height-v2_sizeBgFoilage.y,v2_sizeBgFoilage.x,v2_sizeBgFoilage.y);
	}
}
