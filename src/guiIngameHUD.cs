/*
 * Draws the in-game HUD and turns its on-screen pad into move commands. Start must run first: it
 * loads the textures and looks up the game state, the input hub and the camera twister that OnGUI
 * reads. On each OnGUI pass, while the game is neither paused nor over, it works out sizes from
 * the screen height, then positions from those sizes. It then draws the icon bar, the coin total,
 * the counters, the timer, three buttons and a pad turned by 45 degrees. The pad's arrows map to
 * move directions that depend on the twister's turn status.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class guiIngameHUD : MonoBehaviour {
	
	//Textures
	public GUISkin guiSkin;
	
	/// <summary>
	/// Set in Start from the object tagged "GameState"; if no such object exists, GetComponent is
	/// called on null and Start throws.
	/// </summary>
	private _gameState gameState;
	private _inputCentral inputCentral;
	/// <summary>
	/// Its i_turnStatus picks which pad mapping m_manageTouchInput uses.
	/// </summary>
	private _camTwister camTwist;
	
	/// <summary>
	/// Filled once by m_loadTextures; Resources.Load followed by "as Texture2D" leaves a field null
	/// if the asset is missing or is not a texture.
	/// </summary>
	private Texture2D tex_elIconbar;
	private Texture2D tex_elInputNormal;
	private Texture2D tex_elInputUp;
	private Texture2D tex_elInputDown;
	private Texture2D tex_elInputLeft;
	private Texture2D tex_elInputRight;
	private Texture2D tex_elCoin;
	private Texture2D tex_butReplay;
	private Texture2D tex_butPause;
	private Texture2D tex_butRevert;
	
	//Size Values
	private Vector2 v2_sizeElIconBar;
	private Vector2 v2_sizeElInput;
	private Vector2 v2_sizeElInputVertical;
	private Vector2 v2_sizeElInputHorizontal;
	private Vector2 v2_sizeElCoin;
	private Vector2 v2_sizeButIngame;
	/// <summary>
	/// Also serves as the size of the time and revert labels in m_calcPositions.
	/// </summary>
	private Vector2 v2_sizeTextPushes;
	private Vector2 v2_sizeTextReverts;
	private Vector2 v2_sizeTextTime;
	
	//Pos Values
	private Rect r_elIconBar;
	private Rect r_elInput;
	private Rect r_elInputUp;
	private Rect r_elInputDown;
	private Rect r_elInputLeft;
	private Rect r_elInputRight;
	private Rect r_elCoin;
	private Rect r_elCoinText;
	private Rect r_butRevert;
	private Rect r_butReplay;
	private Rect r_butPause;
	private Rect r_textPushes;
	private Rect r_textReverts;
	private Rect r_textTime;
	
	
	
	/*========================INITS=========================================*/
	void Start(){
		m_loadTextures();
		gameState = GameObject.FindGameObjectWithTag("GameState").GetComponent<_gameState>();
		inputCentral = GameObject.FindGameObjectWithTag("GameState").GetComponent<_inputCentral>();
		// FindObjectOfType gives back one active _camTwister; if there is none this stays null and
		// m_manageTouchInput throws on every pass.
		camTwist = FindObjectOfType(typeof(_camTwister)) as _camTwister;
	}
	
	/*========================RENDERING/PRESENTATION========================*/
	void OnGUI() {
		if(!gameState.b_gamePaused && !gameState.b_gameOver){
			// Sizes must come first because m_calcPositions reads them; redoing both on every pass
			// lets the layout follow changes to the screen size.
			m_calcSize();
			m_calcPositions();
			
			GUI.skin = guiSkin;
		
			if(!gameState.b_gamePaused && !gameState.b_gameOver){
			GUI.skin = guiSkin;
			
			//MAIN IN GAME ELEMENTS
			GUI.DrawTexture(r_elIconBar, tex_elIconbar);
			// This changes the shared skin's label style, so it sets the font of every label drawn
			// with this skin. For example, at a screen height of 768 the bar is 53.76 high, giving
			// font size 40.
			guiSkin.label.fontSize = (int)(v2_sizeElIconBar.y*0.75f);
			GUI.DrawTexture(r_elCoin, tex_elCoin);		
			// The shown coin total is the sum of two PlayerPrefs counters, each 0 if unset.
			GUI.Label(r_elCoinText, (PlayerPrefs.GetInt("CollectedCoinsIngame",0)+PlayerPrefs.GetInt("itemCoins",0)).ToString());
			m_showPushes();
			m_showReverts();
			m_showTime();
			if(GUI.Button(r_butReplay, tex_butReplay)){
				apsalarEventCollection.apsalarLevelReloaded();
				// Sound 1 plays, and after a short wait the current scene is reloaded through the
				// loading scene.
				StartCoroutine(this.loadLevel(Application.loadedLevelName,1));
			}
			
			if(GUI.Button(r_butPause, tex_butPause)){
				GameObject.Find("_buttonSoundType_1").GetComponent<AudioSource>().Play();
				// Once set, the check at the top of OnGUI hides the whole HUD; this class never
				// clears the flag.
				gameState.b_gamePaused = true;
			}
			
			if(GUI.Button(r_butRevert, tex_butRevert)){
				gameState.m_revertLastPush();
			}
			
			//TOUCH INPUT HANDLING
			m_manageTouchInput();
				
			}
		}
	}
	
	/*========================METHODS========================*/
	//Loading
	void m_loadTextures () {
		tex_elIconbar = Resources.Load("el_inGameMenu_iconBar") as Texture2D;
		tex_elInputNormal = Resources.Load("but_inGameMenu_gamepad2_normal") as Texture2D;
		tex_elInputUp = Resources.Load("but_inGameMenu_gamepad2_up") as Texture2D;
		tex_elInputDown = Resources.Load("but_inGameMenu_gamepad2_down") as Texture2D;
		tex_elInputLeft = Resources.Load("but_inGameMenu_gamepad2_left") as Texture2D;
		tex_elInputRight = Resources.Load("but_inGameMenu_gamepad2_right") as Texture2D;
		tex_butReplay = Resources.Load("but_inGameMenu_replay_mini_dark") as Texture2D;
		tex_butPause = Resources.Load("but_inGameMenu_pause_mini_dark") as Texture2D;
		tex_butRevert = Resources.Load("but_inGameMenu_revert_mini_dark") as Texture2D;
		tex_elCoin = Resources.Load("el_symbol_coin") as Texture2D;
	}
	/// <summary>
	/// Every size scales with Screen.height, so the HUD keeps its proportions across resolutions.
	/// The tablet values are set first, and the phone branch overwrites them.
	/// </summary>
	void m_calcSize () {
		//Calculate sizes for iPad
		v2_sizeElIconBar.x = Screen.height*0.07f*8.86f;
		v2_sizeElIconBar.y = Screen.height*0.07f;
		v2_sizeButIngame.x = Screen.height*0.07f;
		v2_sizeButIngame.y = Screen.height*0.07f;
		v2_sizeTextPushes.x = Screen.height*0.07f*4.0f;
		v2_sizeTextPushes.y = Screen.height*0.07f;
		v2_sizeElInput.x = Screen.height*0.23f;
		v2_sizeElInput.y = Screen.height*0.23f;
		v2_sizeElInputHorizontal.x = Screen.height*0.11f;
		v2_sizeElInputHorizontal.y = Screen.height*0.11f;
		v2_sizeElInputVertical.x = Screen.height*0.11f;
		v2_sizeElInputVertical.y = Screen.height*0.11f;
		//Calculate sizes for iPhone
		if(Screen.width < guiTextCollection.i_maxPhoneScreenWidth){
			v2_sizeElIconBar.x = Screen.height*0.09f*8.86f;
			v2_sizeElIconBar.y = Screen.height*0.09f;
			v2_sizeButIngame.x = Screen.height*0.1f;
			v2_sizeButIngame.y = Screen.height*0.1f;
			v2_sizeTextPushes.x = Screen.height*0.08f*4.0f;
			v2_sizeTextPushes.y = Screen.height*0.08f;
			
			v2_sizeElInput.x = Screen.height*0.43f;
			v2_sizeElInput.y = Screen.height*0.43f;
			v2_sizeElInputHorizontal.x = v2_sizeElInput.x*0.5f;
			v2_sizeElInputHorizontal.y = v2_sizeElInput.x*0.5f;
			v2_sizeElInputVertical.x = v2_sizeElInput.x*0.5f;
			v2_sizeElInputVertical.y = v2_sizeElInput.x*0.5f;
		}
		// Computed after the branch, so the coin takes 80% of whichever bar height was chosen.
		v2_sizeElCoin.x = v2_sizeElIconBar.y*0.8f;
		v2_sizeElCoin.y = v2_sizeElIconBar.y*0.8f;
	}
	/// <summary>
	/// Every rect depends on the sizes from m_calcSize and on the current screen, so this must run
	/// after it on each pass.
	/// </summary>
	void m_calcPositions () {
		//Calculate pos for iPad
		r_elIconBar = new Rect(0, //x Pos
								(Screen.height)*0.03f, //y Pos
								v2_sizeElIconBar.x,
								v2_sizeElIconBar.y	
							 );
		// The three counters sit at fixed fractions of the bar width: reverts at 0.11, pushes at
		// 0.39 and time at 0.65.
		r_textPushes = new Rect(v2_sizeElIconBar.x*0.39f, //x Pos
								(Screen.height)*0.043f, //y Pos
								v2_sizeTextPushes.x,
								v2_sizeTextPushes.y	
							 );
		r_textTime = new Rect(v2_sizeElIconBar.x*0.65f, //x Pos
								(Screen.height)*0.043f, //y Pos
								v2_sizeTextPushes.x,
								v2_sizeTextPushes.y	
							 );
		r_textReverts = new Rect(v2_sizeElIconBar.x*0.11f, //x Pos
								(Screen.height)*0.043f, //y Pos
								v2_sizeTextPushes.x,
								v2_sizeTextPushes.y	
							 );
		//Calculate pos for iPhone
		if(Screen.width < guiTextCollection.i_maxPhoneScreenWidth){
			r_textPushes = new Rect(v2_sizeElIconBar.x*0.39f, //x Pos
									(Screen.height)*0.05f, //y Pos
									v2_sizeTextPushes.x,
									v2_sizeTextPushes.y	
								 );
			r_textTime = new Rect(v2_sizeElIconBar.x*0.65f, //x Pos
									(Screen.height)*0.05f, //y Pos
									v2_sizeTextPushes.x,
									v2_sizeTextPushes.y	
								 );
			r_textReverts = new Rect(v2_sizeElIconBar.x*0.11f, //x Pos
									(Screen.height)*0.05f, //y Pos
									v2_sizeTextPushes.x,
									v2_sizeTextPushes.y	
								 );
		}
		// The buttons form a column at the right edge, inset by 0.2 button widths. At a tablet
		// height of 768 the button size is 53.76, so replay is at y 153.6, pause at 218.1 and
		// revert at 347.1. That leaves a gap of about two slots above revert.
		r_butReplay = new Rect((Screen.width)-v2_sizeButIngame.x*1.2f,//x Pos
								(Screen.height)*0.2f, //y Pos
								v2_sizeButIngame.x,
								v2_sizeButIngame.y
							 );
		r_butPause = new Rect((Screen.width)-v2_sizeButIngame.x*1.2f,//x Pos
								((Screen.height)*0.2f)+1.2f*v2_sizeButIngame.y, //y Pos
								v2_sizeButIngame.x,
								v2_sizeButIngame.y
							);
		r_butRevert = new Rect((Screen.width)-v2_sizeButIngame.x*1.2f,//x Pos
								((Screen.height)*0.2f)+(3.6f*v2_sizeButIngame.y), //y Pos
								v2_sizeButIngame.x,
								v2_sizeButIngame.y
							);
		// The pad square sits in the bottom-left corner with its bottom edge on the screen's
		// bottom.
		r_elInput = new Rect(v2_sizeElInput.x*0.01f,//x Pos
								(Screen.height)-v2_sizeElInput.y*1.0f, //y Pos
								v2_sizeElInput.x,
								v2_sizeElInput.y
							 );
		// The arrow rects are laid out inside the unrotated pad square. m_manageTouchInput rotates
		// the GUI matrix 45 degrees about the pad's centre, and that turns both the drawing and
		// the hit areas, which puts these rects at the diagonals.
		r_elInputUp = new Rect(v2_sizeElInput.x*0.26f,//x Pos
								(Screen.height)-v2_sizeElInput.y*1.13f, //y Pos
								v2_sizeElInputVertical.x,
								v2_sizeElInputVertical.y
							 );
		r_elInputDown = new Rect(v2_sizeElInput.x*0.26f,//x Pos
								(Screen.height)-v2_sizeElInput.y*0.35f, //y Pos
								v2_sizeElInputVertical.x,
								v2_sizeElInputVertical.y
							 );
		r_elInputLeft = new Rect(-(v2_sizeElInput.x*0.15f),//x Pos
								(Screen.height)-v2_sizeElInput.y*0.26f-v2_sizeElInputHorizontal.y, //y Pos
								v2_sizeElInputHorizontal.x,
								v2_sizeElInputHorizontal.y
							 );
		r_elInputRight = new Rect((v2_sizeElInput.x*0.68f),//x Pos
								(Screen.height)-v2_sizeElInput.y*0.26f-v2_sizeElInputHorizontal.y, //y Pos
								v2_sizeElInputHorizontal.x,
								v2_sizeElInputHorizontal.y
							 );
		// The text starts 2.7 coin widths from the right edge and is 3 coin widths wide, so it
		// runs 0.3 coin widths past the edge. Its y is shared with the pushes counter.
		r_elCoinText = new Rect((Screen.width)-v2_sizeElCoin.x*2.7f, //x Pos
								r_textPushes.y+0,
								v2_sizeElCoin.x*3.0f,
								v2_sizeElCoin.y		
							 );	
		// The icon sits 3.8 coin widths from the right edge, which leaves a gap of 0.1 coin widths
		// before the text, and it is dropped slightly below the bar's top.
		r_elCoin = new Rect((Screen.width)-v2_sizeElCoin.x*3.8f, //x Pos
								r_elIconBar.y+v2_sizeElCoin.y*0.1f,
								v2_sizeElCoin.x,
								v2_sizeElCoin.y		
							 );	
	}
	/// <summary>
	/// Values of 1000 or more show as 999. Shorter strings are zero-padded to three characters, so
	/// 7 becomes "007" and 42 becomes "042".
	/// </summary>
	void m_showPushes () {
		string s_pushes = "0";
		if(gameState.i_lvlPushes<1000){
			s_pushes = gameState.i_lvlPushes.ToString();
		}else{
			s_pushes = "999";	
		}
		int add0s = 3 - s_pushes.Length;
	    switch (add0s) {
	    	case 1:
	    		s_pushes = s_pushes.Insert(0, "0");
	    		break;
	    	case 2:
	    		s_pushes = s_pushes.Insert(0, "00");
	    		break;
	    	case 3:
	    		s_pushes = s_pushes.Insert(0, "000");
	    		break;	
	    }
		GUI.Label(r_textPushes, s_pushes);
	}
	/// <summary>
	/// Splits the time into minutes, seconds and hundredths. For example, 75.456 gives 1, 15 and 45
	/// (7545.6 mod 100), which shows as "01:15:45".
	/// </summary>
	void m_showTime () {
		float t = gameState.f_lvlTime;
	    int minutes = (int)(t / 60f);
	    int seconds = (int)(t % 60f);
	    int fraction = (int)((t * 100f) % 100f);
	    Color defaultColor = guiSkin.label.normal.textColor;
		// At 30 or below the text is red. The old colour is restored right after drawing, because
		// the style belongs to the shared skin and would otherwise tint every later label.
		if(gameState.f_lvlTime <= 30.0f){
			guiSkin.label.normal.textColor = Color.red;
		}
	    GUI.Label(r_textTime, string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, fraction));
		guiSkin.label.normal.textColor = defaultColor;
	}
	/// <summary>
	/// Pads to two digits, so 5 becomes "05"; unlike pushes there is no upper limit, so 100 shows
	/// as "100".
	/// </summary>
	void m_showReverts () {
		string s_availReverts = gameState.i_lvlReverts.ToString();
		int add0s = 2 - s_availReverts.Length;
	    switch (add0s) {
	    	case 1:
	    		s_availReverts = s_availReverts.Insert(0, "0");
	    		break;
	    	case 2:
	    		s_availReverts = s_availReverts.Insert(0, "00");
	    		break;
	    }
		GUI.Label(r_textReverts, s_availReverts);
	}
	/// <summary>
	/// Each pass checks the arrows in the order up, down, left, right and acts only on the first
	/// one held. That arrow's texture replaces the whole pad image. GUI.RepeatButton reports true
	/// on every pass while held, so TouchDirection is called again and again for as long as the
	/// arrow is pressed. If i_turnStatus is not 1 to 4, no pad is drawn and touches are ignored.
	/// </summary>
	void m_manageTouchInput () {
		GUIUtility.RotateAroundPivot(45.0f, new Vector2(r_elInput.x+r_elInput.width/2, r_elInput.y+r_elInput.height/2));
		if(camTwist.i_turnStatus == 1){
			//manage gamepad layout for camSide=1
			if(GUI.RepeatButton(r_elInputUp, string.Empty)){	//top
				GUI.DrawTexture(r_elInput, tex_elInputUp);
				inputCentral.TouchDirection(_cubeBehavior.listDirection.up);
			}else{
				if(GUI.RepeatButton(r_elInputDown, string.Empty)){	//down
					GUI.DrawTexture(r_elInput, tex_elInputDown);
					inputCentral.TouchDirection(_cubeBehavior.listDirection.down);
				}else{
					if(GUI.RepeatButton(r_elInputLeft, string.Empty)){	//left
						GUI.DrawTexture(r_elInput, tex_elInputLeft);
						inputCentral.TouchDirection(_cubeBehavior.listDirection.left);
					}else{
						if(GUI.RepeatButton(r_elInputRight, string.Empty)){	//right
							GUI.DrawTexture(r_elInput, tex_elInputRight);
							inputCentral.TouchDirection(_cubeBehavior.listDirection.right);
						}else{
							GUI.DrawTexture(r_elInput, tex_elInputNormal);
						}
					}
				}
			}
		}
		// Compared with status 1, the mapping turns a quarter: up gives right, right gives down,
		// down gives left and left gives up.
		if(camTwist.i_turnStatus == 2){
			//manage gamepad layout for camSide=2
			if(GUI.RepeatButton(r_elInputUp, string.Empty)){	//top
				GUI.DrawTexture(r_elInput, tex_elInputUp);
				inputCentral.TouchDirection(_cubeBehavior.listDirection.right);
			}else{
				if(GUI.RepeatButton(r_elInputDown, string.Empty)){	//down
					GUI.DrawTexture(r_elInput, tex_elInputDown);
					inputCentral.TouchDirection(_cubeBehavior.listDirection.left);
				}else{
					if(GUI.RepeatButton(r_elInputLeft, string.Empty)){	//left
						GUI.DrawTexture(r_elInput, tex_elInputLeft);
						inputCentral.TouchDirection(_cubeBehavior.listDirection.up);
					}else{
						if(GUI.RepeatButton(r_elInputRight, string.Empty)){	//right
							GUI.DrawTexture(r_elInput, tex_elInputRight);
							inputCentral.TouchDirection(_cubeBehavior.listDirection.down);
						}else{
							GUI.DrawTexture(r_elInput, tex_elInputNormal);
						}
					}
				}
			}
		}
		// Every arrow gives its opposite direction.
		if(camTwist.i_turnStatus == 3){
			//manage gamepad layout for camSide=3
			if(GUI.RepeatButton(r_elInputUp, string.Empty)){	//top
				GUI.DrawTexture(r_elInput, tex_elInputUp);
				inputCentral.TouchDirection(_cubeBehavior.listDirection.down);
			}else{
				if(GUI.RepeatButton(r_elInputDown, string.Empty)){	//down
					GUI.DrawTexture(r_elInput, tex_elInputDown);
					inputCentral.TouchDirection(_cubeBehavior.listDirection.up);
				}else{
					if(GUI.RepeatButton(r_elInputLeft, string.Empty)){	//left
						GUI.DrawTexture(r_elInput, tex_elInputLeft);
						inputCentral.TouchDirection(_cubeBehavior.listDirection.right);
					}else{
						if(GUI.RepeatButton(r_elInputRight, string.Empty)){	//right
							GUI.DrawTexture(r_elInput, tex_elInputRight);
							inputCentral.TouchDirection(_cubeBehavior.listDirection.left);
						}else{
							GUI.DrawTexture(r_elInput, tex_elInputNormal);
						}
					}
				}
			}
		}
		// Turns the other way from status 2: up gives left, left gives down, down gives right and
		// right gives up.
		if(camTwist.i_turnStatus == 4){
			//manage gamepad layout for camSide=4
			if(GUI.RepeatButton(r_elInputUp, string.Empty)){	//top
				GUI.DrawTexture(r_elInput, tex_elInputUp);
				inputCentral.TouchDirection(_cubeBehavior.listDirection.left);
			}else{
				if(GUI.RepeatButton(r_elInputDown, string.Empty)){	//down
					GUI.DrawTexture(r_elInput, tex_elInputDown);
					inputCentral.TouchDirection(_cubeBehavior.listDirection.right);
				}else{
					if(GUI.RepeatButton(r_elInputLeft, string.Empty)){	//left
						GUI.DrawTexture(r_elInput, tex_elInputLeft);
						inputCentral.TouchDirection(_cubeBehavior.listDirection.down);
					}else{
						if(GUI.RepeatButton(r_elInputRight, string.Empty)){	//right
							GUI.DrawTexture(r_elInput, tex_elInputRight);
							inputCentral.TouchDirection(_cubeBehavior.listDirection.up);
						}else{
							GUI.DrawTexture(r_elInput, tex_elInputNormal);
						}
					}
				}
			}
		}
		// Undoes the earlier rotation about the same pivot so that later GUI drawing is not
		// turned; the two calls must stay paired.
		GUIUtility.RotateAroundPivot(-45.0f, new Vector2(r_elInput.x+r_elInput.width/2, r_elInput.y+r_elInput.height/2));
	}
	
	
	
	//Load Methods
	IEnumerator loadLevel(string s_levelName, int i_soundNo){
		if(i_soundNo == 1)
			GameObject.Find("_buttonSoundType_1").GetComponent<AudioSource>().Play();
		else if(i_soundNo == 2)
			GameObject.Find("_buttonSoundType_2").GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(0.3f);
		PlayerPrefs.SetString("LevelToLoad", s_levelName);
		Application.LoadLevel("04_loadingScreen");
   	}
}
