/*
 * Draws the level select menu with Unity's immediate-mode GUI whenever the menu manager's active
 * menu is 4. The menu is a horizontal strip of four stage panels that the player drags sideways,
 * and on release the strip snaps to the nearest panel. Each OnGUI call recomputes all sizes and
 * rectangles from the current screen, then applies the drag, then draws the panels, the three menu
 * buttons and the page dots. Progress lives in PlayerPrefs: a missing "SxLy_stars" key means a
 * locked level, 0 to 3 an open one, and the "stageNActive" flags gate stages 2 and 3, which cost
 * 2500 coins each. The snapped stage is also kept in PlayerPrefs, so it survives between sessions.
 */
using UnityEngine;
using System.Collections;

public class guiMenuLevelSelect : MonoBehaviour
{
	public GUISkin guiSkin;
	public Font fontJelly;
	public Font fontRockwell;
	
	private _guiMenuManager menuManager;
	
	/// <summary>
	/// Grid shape per stage: x is the row count (3) and y the column count (6), so each stage holds
	/// 18 levels numbered row by row.
	/// </summary>
	private static Vector2 v2_levelArraySize = new Vector2(3, 6);
	
	/// <summary>
	/// Half of the horizontal space left beside one stage panel; panels are spaced by this so the
	/// snapped panel sits centred on screen.
	/// </summary>
	private int i_stageOffsetX;
	private int i_buttonOffsetX;
	private int i_buttonOffsetY;
	
	//position control
	private int i_stagePositionNow;
	/// <summary>
	/// Negated, each i_stage_N is the container x that centres stage N; see m_calcOffsets for how
	/// they are derived.
	/// </summary>
	private int i_stage_1;
	private int i_stage_2;
	private int i_stage_3;
	private int i_stage_4;
	/// <summary>
	/// Container x that the snap eases toward while the mouse is up; it also chooses which dot
	/// texture is drawn.
	/// </summary>
	private int i_targetPosition;
	/// <summary>
	/// Two mouse x samples, plus the flag choosing which one the next call refreshes;
	/// m_dragContainer uses their difference as the drag step.
	/// </summary>
	private int i_mouseX_A;
	private int i_mouseX_B;
	private bool b_frameSwitch;
	
	//TEXTURES
	private Texture2D tex_elLevelSelectStage_1;
	private Texture2D tex_elLevelSelectStage_2;
	private Texture2D tex_elLevelSelectStage_3;
	private Texture2D tex_elLevelSelectStage_4;
	private Texture2D tex_elLevelSelectStageBuy_2;
	private Texture2D tex_elLevelSelectStageBuy_3;
	private Texture2D tex_elDots1;
	private Texture2D tex_elDots2;
	private Texture2D tex_elDots3;
	private Texture2D tex_elDots4;
	private Texture2D tex_elDots;
	private Texture2D tex_butHome;
	private Texture2D tex_butShop;
	private Texture2D tex_butOptions;
	private Texture2D tex_buttonLevelBuyNow;
	private Texture2D tex_butFB;
	private Texture2D tex_butTW;
	private Texture2D tex_butLevelLocked;
	private Texture2D tex_butLevelStar_0;
	private Texture2D tex_butLevelStar_1;
	private Texture2D tex_butLevelStar_2;
	private Texture2D tex_butLevelStar_3;
	
	//SIZES
	private Vector2 v2_sizeBgContainer;
	private Vector2 v2_sizeElLevelSelect;
	private Vector2 v2_sizeElDots;
	private Vector2 v2_sizeButLevelBuyNow;
	private Vector2 v2_sizeButLevel;
	//phone only
	private Vector2 v2_sizeButBig;
	private Vector2 v2_sizeButSmall;
	
	//POSITIONS
	private Rect r_elLevelConainer;
	//level bgs
	private Rect r_elLevelSelectStage_1;
	private Rect r_elLevelSelectStage_2;
	private Rect r_elLevelSelectStage_3;
	private Rect r_elLevelSelectStage_4;
	//dots
	private Rect r_elDots;
	//levels
	private Rect[,] r_butLevel_stage1 = new Rect[(int)v2_levelArraySize.x,(int)v2_levelArraySize.y];
	private Rect[,] r_butLevel_stage2 = new Rect[(int)v2_levelArraySize.x,(int)v2_levelArraySize.y];
	private Rect[,] r_butLevel_stage3 = new Rect[(int)v2_levelArraySize.x,(int)v2_levelArraySize.y];
	//phone buttons
	private Rect r_butShop;
	private Rect r_butOptions;
	private Rect r_butHome;
	
	/// <summary>
	/// Loads textures before the first OnGUI draw and seeds missing progress keys: stage 1 level 1
	/// becomes open with 0 stars, and stages 2 and 3 start unbought. Existing values are kept,
	/// because -1 only comes back when a key is absent.
	/// </summary>
	void Start()
	{
		m_loadTextures();
		menuManager = gameObject.GetComponent<_guiMenuManager>();
		tex_elDots = tex_elDots1;
		//if not saved
		if(PlayerPrefs.GetInt("S1L1_stars", -1) == -1)
		{
			PlayerPrefs.SetInt("S1L1_stars", 0);
		}
		if(PlayerPrefs.GetInt("stage2Active", -1) == -1)
		{
			PlayerPrefs.SetInt("stage2Active", 0);
		}
		if(PlayerPrefs.GetInt("stage3Active", -1) == -1)
		{
			PlayerPrefs.SetInt("stage3Active", 0);
		}
	}
	
	/// <summary>
	/// Unity may call OnGUI several times per frame, for layout and repaint events, so the layout
	/// and drag steps below run once per call, not once per frame. Sizes come first because offsets
	/// and positions read them. Positions run before offsets, so rectangles use the offsets of the
	/// previous call, and on the very first call those offsets are 0.
	/// </summary>
	void OnGUI()
	{
		if(menuManager.i_activeMenu == 4)
		{
			GUI.skin = guiSkin;
			// Font size scales with the level button: a 1080 px tall screen gives buttons 118.8 px
			// wide and labels of 83 px.
			guiSkin.label.fontSize = (int)(v2_sizeButLevel.x * 0.7f);
			m_calcSize();
			m_calcPositions();
			m_calcOffsets();
			
			// r_elLevelConainer was already built from the old position, so a drag step here shows
			// up on the next call.
			m_dragContainer();
			
			m_drawLevelBgs();
			m_drawButtons();
			m_drawDots();
		}
	}
#region GUI_SUBROUTINES
	/// <summary>
	/// Everything here is drawn inside the container group, whose x is the scroll position. Panel
	/// rectangles are therefore strip coordinates, and each panel's buttons are nested again in
	/// that panel's own group.
	/// </summary>
	private void m_drawLevelBgs()
	{
		GUI.BeginGroup(r_elLevelConainer);
		
		GUI.DrawTexture(r_elLevelSelectStage_1, tex_elLevelSelectStage_1);
		GUI.BeginGroup(r_elLevelSelectStage_1);
		m_levelStatus(1, r_butLevel_stage1);
		GUI.EndGroup();
		
		// Stage 2 shows its level grid once bought; until then it shows the locked panel and a buy
		// button.
		if(PlayerPrefs.GetInt("stage2Active") == 1)
		{
			GUI.DrawTexture(r_elLevelSelectStage_2, tex_elLevelSelectStage_2);
			GUI.BeginGroup(r_elLevelSelectStage_2);
			m_levelStatus(2, r_butLevel_stage2);
			GUI.EndGroup();
		}
		else
		{
			GUI.DrawTexture(r_elLevelSelectStage_2, tex_elLevelSelectStageBuy_2);
			// The buy button is centred horizontally on the panel, and its top sits a quarter of
			// its height above the panel centre.
			if(GUI.Button(new Rect(r_elLevelSelectStage_2.center.x-v2_sizeButLevelBuyNow.x*0.5f, r_elLevelSelectStage_2.center.y-v2_sizeButLevelBuyNow.y*0.25f, v2_sizeButLevelBuyNow.x, v2_sizeButLevelBuyNow.y), tex_buttonLevelBuyNow))
			{
				// Buying needs at least 2500 coins: it sets the stage flag, opens level 1 with 0
				// stars, deducts the price, plays sound 2 and fires the purchase event. With fewer
				// coins nothing is spent, and the manager's b_requesterActive flag is raised
				// instead.
				if(PlayerPrefs.GetInt("itemCoins") >= 2500)
				{
					PlayerPrefs.SetInt("stage2Active", 1);
					PlayerPrefs.SetInt("S2L1_stars", 0);
					PlayerPrefs.SetInt("itemCoins", PlayerPrefs.GetInt("itemCoins")-2500);
					m_playButtonSoundType_2();
					apsalarEventCollection.apsalarSendStage2Bought();
				}
				else
				{
					menuManager.b_requesterActive = true;
				}
			}
		}
		
		if(PlayerPrefs.GetInt("stage3Active") == 1)
		{
			GUI.DrawTexture(r_elLevelSelectStage_3, tex_elLevelSelectStage_3);
			GUI.BeginGroup(r_elLevelSelectStage_3);
			m_levelStatus(3, r_butLevel_stage3);
			GUI.EndGroup();
		}
		else
		{
			GUI.DrawTexture(r_elLevelSelectStage_3, tex_elLevelSelectStageBuy_3);
			if(GUI.Button(new Rect(r_elLevelSelectStage_3.center.x-v2_sizeButLevelBuyNow.x*0.5f, r_elLevelSelectStage_3.center.y-v2_sizeButLevelBuyNow.y*0.25f, v2_sizeButLevelBuyNow.x, v2_sizeButLevelBuyNow.y), tex_buttonLevelBuyNow))
			{
				// Same purchase flow as for stage 2, applied to stage 3 and its own keys.
				if(PlayerPrefs.GetInt("itemCoins") >= 2500)
				{
					PlayerPrefs.SetInt("stage3Active", 1);
					PlayerPrefs.SetInt("S3L1_stars", 0);
					PlayerPrefs.SetInt("itemCoins", PlayerPrefs.GetInt("itemCoins")-2500);
					m_playButtonSoundType_2();
					apsalarEventCollection.apsalarSendStage3Bought();
				}
				else
				{
					menuManager.b_requesterActive = true;
				}
			}
		}
		
		// Stage 4 always shows the same panel: a localised text read from the "txtComingSoon" pref
		// and two buttons that open external pages.
		GUI.DrawTexture(r_elLevelSelectStage_4, tex_elLevelSelectStage_4);
		// The skin is shared, so this smaller font would carry into later labels; it is reset to
		// fontJelly at 0.7 before the group ends.
		GUI.skin.label.font = fontRockwell;
		guiSkin.label.fontSize = (int)(v2_sizeButLevel.x * 0.4f);
		GUI.Label(new Rect(r_elLevelSelectStage_4.x+r_elLevelSelectStage_4.width*0.4f, Screen.height*0.2f, r_elLevelSelectStage_4.width*0.55f, r_elLevelSelectStage_4.height*0.35f), PlayerPrefs.GetString("txtComingSoon"));
		if(GUI.Button(new Rect(r_elLevelSelectStage_4.center.x,Screen.height*0.45f, v2_sizeButLevel.x, v2_sizeButLevel.y), tex_butFB))
		{
			Application.OpenURL("http://www.gamestudio.example/jellyjiggle/app_redirect.php");
		}
		if(GUI.Button(new Rect(r_elLevelSelectStage_4.center.x+2.5f*v2_sizeButLevel.x,Screen.height*0.45f, v2_sizeButLevel.x, v2_sizeButLevel.y), tex_butTW))
		{
			Application.OpenURL("https://twitter.com/ExampleGameStudio");

		}
		
		GUI.skin.label.font = fontJelly;
		guiSkin.label.fontSize = (int)(v2_sizeButLevel.x * 0.7f);
		GUI.EndGroup();
	}
	
	
	/// <summary>
	/// Draws one stage's 3 by 6 grid, reading the stars for levels 1 to 18 in row order. A missing
	/// key (-1) draws a plain locked texture that cannot be clicked. A value of 0 to 3 draws a
	/// clickable button showing that many stars, which loads the level with sound 2. Open levels
	/// also get their number as a label over the button.
	/// </summary>
	private void m_levelStatus(int i_stage, Rect[,] r_button)
	{
		int i_levelCount = 1;
		for(int i = 0; i < v2_levelArraySize.x; i++)
		{
			for(int j = 0; j < v2_levelArraySize.y; j++)
			{
				// Example: for stage 2, row 1, column 0 is level 7, so the key read is
				// "S2L7_stars".
				int i_stars = PlayerPrefs.GetInt("S"+i_stage.ToString()+"L"+ i_levelCount.ToString() + "_stars", -1);
				switch(i_stars)
				{
				case -1:
					GUI.DrawTexture(r_button[i,j], tex_butLevelLocked);
					break;
				case 0:
					if(GUI.Button(r_button[i,j], tex_butLevelStar_0))
						StartCoroutine(loadLevel("S"+i_stage.ToString()+"L"+ i_levelCount.ToString(), 2));
					break;
				case 1:
					if(GUI.Button(r_button[i,j], tex_butLevelStar_1))
						StartCoroutine(loadLevel("S"+i_stage.ToString()+"L"+ i_levelCount.ToString(), 2));
					break;
				case 2:
					if(GUI.Button(r_button[i,j], tex_butLevelStar_2))
						StartCoroutine(loadLevel("S"+i_stage.ToString()+"L"+ i_levelCount.ToString(), 2));
					break;
				case 3:
					if(GUI.Button(r_button[i,j], tex_butLevelStar_3))
						StartCoroutine(loadLevel("S"+i_stage.ToString()+"L"+ i_levelCount.ToString(), 2));
					break;
				}
				if(i_stars != -1) 
					GUI.Label(r_button[i,j], i_levelCount.ToString());
				i_levelCount++;
			}
		}
	}
	//phone buttons
	private void m_drawButtons()
	{
		// Each button plays sound 1 and switches the manager's active menu: 3 for shop, 2 for
		// options, 1 for home. This screen then stops drawing, since it only draws for menu 4.
		if(GUI.Button(r_butShop, tex_butShop))
		{
			m_playButtonSoundType_1();
			menuManager.i_activeMenu = 3;
		}
		if(GUI.Button(r_butOptions, tex_butOptions))
		{
			m_playButtonSoundType_1();
			menuManager.i_activeMenu = 2;
		}
		if(GUI.Button(r_butHome, tex_butHome))
		{
			m_playButtonSoundType_1();
			menuManager.i_activeMenu = 1;			
		}
	}
#endregion
#region CONTROLLS_SUBROUTINES
	
	/// <summary>
	/// Picks the dot texture whose stage matches the current snap target. While the target matches
	/// no stage, the last texture stays, and that starts as the first stage's texture, set in
	/// Start.
	/// </summary>
	private void m_drawDots()
	{
		//set dots according to actual stage
		if(i_targetPosition == -i_stage_1)
		{
			tex_elDots = tex_elDots1;
		}
		else if(i_targetPosition == -i_stage_2)
		{
			tex_elDots = tex_elDots2;
		}
		else if(i_targetPosition == -i_stage_3)
		{
			tex_elDots = tex_elDots3;
		}
		else if(i_targetPosition == -i_stage_4)
		{
			tex_elDots = tex_elDots4;
		}
			
		GUI.DrawTexture(r_elDots, tex_elDots);
	}
	
	
	/// <summary>
	/// Moves the strip by the mouse drag while button 0 is held, and otherwise eases it toward the
	/// snapped stage. The target stage passes from the drag branch to the release branch through
	/// the "LevelSelectTargetPosition" pref.
	/// </summary>
	private void m_dragContainer()
	{
		bool releaseSwitch = true;
		
		if(Input.GetMouseButtonDown(0))
		{
			// A press clears the stored target and sets both samples to the current x, so the
			// first drag step is zero rather than a jump from an old sample.
			PlayerPrefs.SetInt("LevelSelectTargetPosition", 0);
			i_mouseX_A = (int)Input.mousePosition.x;
			i_mouseX_B = (int)Input.mousePosition.x;
		}
		
		if(Input.GetMouseButton(0))
		{
			releaseSwitch = false;
		}
		
		
		// Each call refreshes only one of the two samples, taking turns. The newer sample minus the
		// older one is then the x change since the call before.
		if(b_frameSwitch)
		{
			i_mouseX_A = (int)Input.mousePosition.x;
			b_frameSwitch = false;
		}
		else
		{
			i_mouseX_B = (int)Input.mousePosition.x;
			b_frameSwitch = true;
		}
		
		if(Input.GetMouseButton(0))
		{
			// The nearest stage is stored before the step is applied, so the snap goal follows
			// wherever the drag has got to.
			m_findNewTargetPosition();
			i_stagePositionNow = i_stagePositionNow + (b_frameSwitch ? i_mouseX_B - i_mouseX_A : i_mouseX_A - i_mouseX_B);
		}
		
		if(releaseSwitch)
		{
			//snap to middle
			switch(PlayerPrefs.GetInt("LevelSelectTargetPosition"))
			{
			// Value 0 has no case, so the target stays as it was. Because this also runs when
			// there has been no press, a target stored in an earlier session is picked up on the
			// first calls.
			case 1:
				i_targetPosition = -i_stage_1;
				break;
			case 2:
				i_targetPosition = -i_stage_2;
				break;
			case 3:
				i_targetPosition = -i_stage_3;
				break;
			case 4:
				i_targetPosition = -i_stage_4;
				break;
			}
		
			int i_stagePositionNow_temp = i_stagePositionNow;
			// Lerp with Time.deltaTime moves a small share of the remaining gap each frame. With
			// 40 px left and dt 0.016 the step is 0.64 px, which the int cast drops. The branch
			// below then forces a 1 px step so the snap still moves, and none once it is there.
			i_stagePositionNow = (int)Mathf.Lerp(i_stagePositionNow, i_targetPosition, Time.deltaTime);
			if(i_stagePositionNow_temp == i_stagePositionNow)
			{
				if(i_targetPosition < i_stagePositionNow)
				{
					i_stagePositionNow -= 1;
				}
				else if(i_targetPosition > i_stagePositionNow)
				{
					i_stagePositionNow += 1;
				}
			}
		}
	}
	
	/// <summary>
	/// Stores which of the four stage positions is nearest to the current container x, as 1 to 4.
	/// The comparisons are strict, so on an exact tie no branch matches and the pref keeps its
	/// previous value, which is 0 right after a press. Example: with i_stage_2 at 1422 and the
	/// position at -1300, the gap to stage 2 is 122, smaller than the gap to stage 1 (1299), so 2
	/// is stored.
	/// </summary>
	private void m_findNewTargetPosition()
	{
		if(Mathf.Abs(i_stagePositionNow+i_stage_1) < Mathf.Abs(i_stagePositionNow+i_stage_2)
			&& Mathf.Abs(i_stagePositionNow+i_stage_1) < Mathf.Abs(i_stagePositionNow+i_stage_3)
			&& Mathf.Abs(i_stagePositionNow+i_stage_1) < Mathf.Abs(i_stagePositionNow+i_stage_4))
		{
			PlayerPrefs.SetInt("LevelSelectTargetPosition", 1);	
		}
		else if(Mathf.Abs(i_stagePositionNow+i_stage_2) < Mathf.Abs(i_stagePositionNow+i_stage_1)
			&& Mathf.Abs(i_stagePositionNow+i_stage_2) < Mathf.Abs(i_stagePositionNow+i_stage_3)
			&& Mathf.Abs(i_stagePositionNow+i_stage_2) < Mathf.Abs(i_stagePositionNow+i_stage_4))
		{
			PlayerPrefs.SetInt("LevelSelectTargetPosition", 2);	
		}
		else if(Mathf.Abs(i_stagePositionNow+i_stage_3) < Mathf.Abs(i_stagePositionNow+i_stage_1)
			&& Mathf.Abs(i_stagePositionNow+i_stage_3) < Mathf.Abs(i_stagePositionNow+i_stage_2)
			&& Mathf.Abs(i_stagePositionNow+i_stage_3) < Mathf.Abs(i_stagePositionNow+i_stage_4))
		{
			PlayerPrefs.SetInt("LevelSelectTargetPosition", 3);	
		}
		else if(Mathf.Abs(i_stagePositionNow+i_stage_4) < Mathf.Abs(i_stagePositionNow+i_stage_1)
			&& Mathf.Abs(i_stagePositionNow+i_stage_4) < Mathf.Abs(i_stagePositionNow+i_stage_2)
			&& Mathf.Abs(i_stagePositionNow+i_stage_4) < Mathf.Abs(i_stagePositionNow+i_stage_3))
		{
			PlayerPrefs.SetInt("LevelSelectTargetPosition", 4);		
		}
	}
	
#endregion
#region SETTINGS_SUBROUTINES
	/// <summary>
	/// On a 1920 by 1080 screen the panel is 1257.12 wide, so i_stageOffsetX is 331 and i_stage_2
	/// is 1422. Panel 2 starts at 1753.62 in the strip, and 1753.62 - 1422 is about 331, the same
	/// margin panel 1 has at container x 0.
	/// </summary>
	private void m_calcOffsets()
	{
		i_stageOffsetX = ((int)(Screen.width-v2_sizeElLevelSelect.x)/2);
		// i_stage_1 is 1, not 0, so stage 1's snap target is -1, one pixel left of the centred x.
		i_stage_1 = 1;
		i_stage_2 = (int)(v2_sizeElLevelSelect.x + 0.5f*i_stageOffsetX);
		i_stage_3 = (int)(2*v2_sizeElLevelSelect.x + 1f*i_stageOffsetX);
		i_stage_4 = (int)(3*v2_sizeElLevelSelect.x + 1.5f*i_stageOffsetX);
		// Six columns leave seven equal gaps across the panel width, and the spare vertical space
		// is divided by 10. At 1080 px height this gives 77 px and 29 px.
		i_buttonOffsetX = (int)((v2_sizeElLevelSelect.x-v2_levelArraySize.y*v2_sizeButLevel.x)/7);
		i_buttonOffsetY = (int)((v2_sizeElLevelSelect.y-v2_levelArraySize.x*v2_sizeButLevel.y)/10);
	}
	
	
	/// <summary>
	/// All textures come from Resources folders by name and are loaded once, from Start.
	/// </summary>
	private void m_loadTextures()
	{
		tex_elDots1 = Resources.Load("el_levelScreen_point_stage1") as Texture2D;
		tex_elDots2 = Resources.Load("el_levelScreen_point_stage2") as Texture2D;
		tex_elDots3 = Resources.Load("el_levelScreen_point_stage3") as Texture2D;
		tex_elDots4 = Resources.Load("el_levelScreen_point_stage4") as Texture2D;
		
		tex_elLevelSelectStage_1 = Resources.Load("el_levelScreen_stage1_active") as Texture2D;
		tex_elLevelSelectStage_2 = Resources.Load("el_levelScreen_stage2_active") as Texture2D;
		tex_elLevelSelectStage_3 = Resources.Load("el_levelScreen_stage3_active") as Texture2D;
		tex_elLevelSelectStage_4 = Resources.Load("el_levelScreen_stage4") as Texture2D;
		tex_elLevelSelectStageBuy_2 = Resources.Load("el_levelScreen_stage2") as Texture2D;
		tex_elLevelSelectStageBuy_3 = Resources.Load("el_levelScreen_stage3") as Texture2D;
		tex_butHome = Resources.Load("but_shared_home_small_dark") as Texture2D;
		tex_butShop = Resources.Load("but_shared_shop_large_light") as Texture2D;
		tex_butOptions = Resources.Load("but_shared_options_small_dark") as Texture2D;
		tex_butFB = Resources.Load("but_levelScreen_facebook") as Texture2D;
		tex_butTW = Resources.Load("but_levelScreen_twitter") as Texture2D;
		
		tex_buttonLevelBuyNow = Resources.Load("but_menu_levelUnlock") as Texture2D;
		
		tex_butLevelLocked = Resources.Load("but_shared_level_closed_dark") as Texture2D;
		tex_butLevelStar_0 = Resources.Load("but_shared_level_open_nostars_light") as Texture2D;
		tex_butLevelStar_1 = Resources.Load("but_shared_level_open_1star_light") as Texture2D;
		tex_butLevelStar_2 = Resources.Load("but_shared_level_open_2star_light") as Texture2D;
		tex_butLevelStar_3 = Resources.Load("but_shared_level_open_3star_light") as Texture2D;
	}
	
	/// <summary>
	/// All sizes derive from screen height, so the layout keeps its proportions on any resolution;
	/// the stage panel is 60% of the height at a 1.94 aspect ratio. Screens narrower than
	/// guiTextCollection.i_maxPhoneScreenWidth get larger menu buttons.
	/// </summary>
	private void m_calcSize()
	{
		v2_sizeButSmall.x = Screen.height * 0.1f;
		v2_sizeButSmall.y = Screen.height * 0.1f;
		v2_sizeButBig.x = Screen.height * 0.15f;
		v2_sizeButBig.y = Screen.height * 0.15f;
		v2_sizeElLevelSelect.x = Screen.height * 0.6f * 1.94f;
		v2_sizeElLevelSelect.y = Screen.height * 0.6f;
		v2_sizeElDots.x = Screen.height * 0.03f * 5;
		v2_sizeElDots.y = Screen.height * 0.03f;
		v2_sizeButLevel.x = Screen.height * 0.11f;
		v2_sizeButLevel.y = Screen.height * 0.11f;
		v2_sizeButLevelBuyNow.x = v2_sizeElLevelSelect.y * 0.3f;
		v2_sizeButLevelBuyNow.y = v2_sizeElLevelSelect.y * 0.3f * 1.2f;
		
		if(Screen.width < guiTextCollection.i_maxPhoneScreenWidth)
		{
			v2_sizeButSmall.x = Screen.height * 0.13f;
			v2_sizeButSmall.y = Screen.height * 0.13f;
			v2_sizeButBig.x = Screen.height * 0.2f;
			v2_sizeButBig.y = Screen.height * 0.2f;
		}
		
		// The container spans four panels plus margins. It reads i_stageOffsetX from the previous
		// call, because m_calcOffsets runs later in OnGUI.
		v2_sizeBgContainer.x = (int)(4*v2_sizeElLevelSelect.x + 8*i_stageOffsetX);
		v2_sizeBgContainer.y = (int)v2_sizeElLevelSelect.y;
	}
	
	
	private void m_calcPositions()
	{
		//phone buttons
		r_butHome = new Rect(Screen.width * 0.33f-v2_sizeButSmall.x*0.5f, Screen.height * 0.83f-v2_sizeButSmall.y*0.5f, v2_sizeButSmall.x, v2_sizeButSmall.y);
		r_butOptions = new Rect(Screen.width * 0.66f, Screen.height * 0.83f-v2_sizeButSmall.y*0.5f, v2_sizeButSmall.x, v2_sizeButSmall.y);
		r_butShop = new Rect(Screen.width * 0.5f-v2_sizeButBig.x*0.5f, Screen.height * 0.88f-v2_sizeButBig.y*0.5f, v2_sizeButBig.x, v2_sizeButBig.y);
		//dots
		r_elDots = new Rect(Screen.width*0.5f-v2_sizeElDots.x*0.25f, Screen.height*0.72f, v2_sizeElDots.x, v2_sizeElDots.y);
		//level screen
		r_elLevelConainer = new Rect(i_stagePositionNow, Screen.height*0.1f, v2_sizeBgContainer.x, v2_sizeBgContainer.y);
		// Panel n starts at (n-1) panel widths plus (n+1)/2 margins, so the gap between
		// neighbouring panels is half a margin.
		r_elLevelSelectStage_1 = new Rect(i_stageOffsetX, 0, v2_sizeElLevelSelect.x, v2_sizeElLevelSelect.y);
		r_elLevelSelectStage_2 = new Rect(v2_sizeElLevelSelect.x + 1.5f*i_stageOffsetX, 0, v2_sizeElLevelSelect.x, v2_sizeElLevelSelect.y);
		r_elLevelSelectStage_3 = new Rect(2*v2_sizeElLevelSelect.x + 2*i_stageOffsetX, 0, v2_sizeElLevelSelect.x, v2_sizeElLevelSelect.y);
		r_elLevelSelectStage_4 = new Rect(3*v2_sizeElLevelSelect.x + 2.5f*i_stageOffsetX, 0, v2_sizeElLevelSelect.x, v2_sizeElLevelSelect.y);
		for(int i = 0; i < v2_levelArraySize.x; i++)
		{
			for(int j = 0; j < v2_levelArraySize.y; j++)
			{
				// The grid starts 30% down the panel, with a gap before each button: column j sits
				// at (j+1) gaps plus j button widths.
				r_butLevel_stage1[i,j] = new Rect((j+1)*i_buttonOffsetX+j*v2_sizeButLevel.x, (i+1)*i_buttonOffsetY+i*v2_sizeButLevel.y + v2_sizeElLevelSelect.y*0.3f, v2_sizeButLevel.x, v2_sizeButLevel.y);
				r_butLevel_stage2[i,j] = new Rect((j+1)*i_buttonOffsetX+j*v2_sizeButLevel.x, (i+1)*i_buttonOffsetY+i*v2_sizeButLevel.y + v2_sizeElLevelSelect.y*0.3f, v2_sizeButLevel.x, v2_sizeButLevel.y);
				r_butLevel_stage3[i,j] = new Rect((j+1)*i_buttonOffsetX+j*v2_sizeButLevel.x, (i+1)*i_buttonOffsetY+i*v2_sizeButLevel.y + v2_sizeElLevelSelect.y*0.3f, v2_sizeButLevel.x, v2_sizeButLevel.y);
			}
		}
	}	
#endregion
	
#region AUDIO
	/// <summary>
	/// The sound helpers look up the player object by name on each click and expect an AudioSource
	/// on it.
	/// </summary>
	private void m_playButtonSoundType_1()
	{
		GameObject.Find("_buttonSoundType_1").GetComponent<AudioSource>().Play();
	}
	private void m_playButtonSoundType_2()
	{
		GameObject.Find("_buttonSoundType_2").GetComponent<AudioSource>().Play();
	}
#endregion
	
    /// <summary>
    /// Plays the chosen sound and waits 0.3 s so it is heard. It then passes the level name through
    /// the "LevelToLoad" pref and switches to the loading scene. Any sound number other than 1 or 2
    /// plays nothing.
    /// </summary>
    IEnumerator loadLevel(string s_levelName, int i_soundNo)
    {
        if (i_soundNo == 1)
        {
            GameObject.Find("_buttonSoundType_1").GetComponent<AudioSource>().Play();
        }
        else if (i_soundNo == 2)
        {
            GameObject.Find("_buttonSoundType_2").GetComponent<AudioSource>().Play();
        }
        yield return new WaitForSeconds(0.3f);
        PlayerPrefs.SetString("LevelToLoad", s_levelName);
        Application.LoadLevel("04_loadingScreen");
    }
	
}
