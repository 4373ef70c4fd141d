/*
 * Draws a not-enough-coins message box whenever the manager's b_requesterActive flag is set.
 * Unlike the other menus, it recomputes its layout on every GUI pass, and its depth of -1 draws it
 * in front of GUI scripts with a higher depth. OK clears the flag and switches to menu 3; a left
 * click outside OK only clears the flag.
 */
using UnityEngine;

public class guiMenuRequester : MonoBehaviour 
{
	public GUISkin guiSkin;
		
	private _guiMenuManager menuManager;
	
	private Texture2D tex_elRequesterBox;
	private Texture2D tex_butRequesterOK;
	// Use this for initialization
	void Start ()
	{
		menuManager = gameObject.GetComponent<_guiMenuManager>();
		m_loadTextures();
	}
	
	void OnGUI()
	{	
		GUI.skin = guiSkin;
		GUI.depth = -1;
		// Sets the label size on the shared skin on every pass, even while the box is hidden: 4%
		// of screen height.
		guiSkin.label.fontSize = (int)(0.4f*(Screen.height*0.1f));
		
		//requester has to be active
		if(menuManager.b_requesterActive)
		{
			// The box has a 1.66:1 aspect at 35% of screen height, and OK is half the box width at
			// 3.33:1. At height 720 the box is 418x252 and the button 209x63.
			Vector2 v2_sizeBgRequester = new Vector2(Screen.height*0.35f*1.66f,Screen.height*0.35f);
			Vector2 v2_sizeButRequester = new Vector2(v2_sizeBgRequester.x*0.5f,v2_sizeBgRequester.x*0.5f/3.33f);
			Rect r_elRequester = new Rect(Screen.width*0.5f-v2_sizeBgRequester.x*0.5f,Screen.height*0.5f-v2_sizeBgRequester.y*0.5f,v2_sizeBgRequester.x,v2_sizeBgRequester.y);
			Rect r_butRequesterOK = new Rect(r_elRequester.center.x-v2_sizeButRequester.x*0.5f,r_elRequester.center.y+r_elRequester.height*0.55f-v2_sizeButRequester.y*1.3f,v2_sizeButRequester.x,v2_sizeButRequester.y);
			
			Vector2 v2_labelSize = new Vector2(r_elRequester.width*0.8f,r_elRequester.height*0.8f);
			Rect r_Label = new Rect(r_elRequester.center.x-v2_labelSize.x*0.5f, r_elRequester.center.y-v2_labelSize.y*0.5f,v2_labelSize.x, v2_labelSize.y);
			

			GUI.DrawTexture(r_elRequester, tex_elRequesterBox);
			GUI.Label(r_Label, PlayerPrefs.GetString("txtRequesterNotEnoughCoins"));
			if(GUI.Button(r_butRequesterOK,tex_butRequesterOK))
			{
				menuManager.b_requesterActive = false;
				menuManager.i_activeMenu = 3;
			}
			
						
			if(Input.GetMouseButtonDown(0))
			{	//if menu is active and there is a click not on the button : close menu
				// Input.mousePosition counts y from the bottom while GUI rects count from the top,
				// so y is flipped before the Contains test.
				if(r_butRequesterOK.Contains(new Vector2(Input.mousePosition.x,Screen.height-Input.mousePosition.y))==false)
				{
					menuManager.b_requesterActive = false;
				}
			}
			
		}

	}
	
	void m_loadTextures()
	{
		tex_elRequesterBox = Resources.Load("el_menu_requester") as Texture2D;	
		tex_butRequesterOK = Resources.Load("but_menu_requester_ok") as Texture2D;	
	}
}
