using UnityEngine;
using System.Collections;

/// <summary>
/// Pause overlay drawn only while the game state reports paused and not over. Layout is computed on
/// the first OnGUI call, using the screen size at that moment.
/// </summary>
public class guiIngamePause : MonoBehaviour {

	public GUISkin guiSkin;

	//button size / relative positions
	private Vector2 v2_sizeBackground = new Vector2( 0f, 0f );
	/// <summary>
	/// All sizes stay zero until m_calcSize runs from the first OnGUI call.
	/// </summary>
	private Vector2 v2_sizeBgOptions = new Vector2( 0f, 0f );
	private Vector2 v2_sizeSlider = new Vector2( 0f, 0f );
	private Vector2 v2_sizeButtonBig = new Vector2( 0f, 0f );
	private Vector2 v2_sizeButtonSmall = new Vector2( 0f, 0f );

	//gamestate object
	private _gameState gameState;

	//textures
	private Texture2D tex_background;
	private Texture2D tex_bgOptionsDE;
	private Texture2D tex_bgOptionsEN;
	private Texture2D tex_bgOptionsFR;
	private Texture2D tex_bgOptionsIT;
	private Texture2D tex_bgOptionsJP;
	private Texture2D tex_buttonContinue;
	private Texture2D tex_buttonReplay;
	private Texture2D tex_buttonMainMenu;
	
	//GUI background rectangles
	private Rect r_background;
	private Rect r_bgOptions;
	private Rect r_sliderMusic;
	private Rect r_sliderSFX;
	private Rect r_buttonContinue;
	private Rect r_buttonReplay;
	private Rect r_buttonMainMenu;

	//do once bool
	private bool b_doOnce = true;

	// Use this for initialization
	private void Start () {
		//find game state object
		gameState = GameObject.FindGameObjectWithTag( "GameState" ).GetComponent<_gameState>();
	}	
	
	/// <summary>
	/// OnGUI runs several times per frame, once per GUI event, so texture loading and layout are
	/// guarded to run only once.
	/// </summary>
	private void OnGUI () {
		//do once...
		if ( b_doOnce == true ) {
			//...load textures
			m_loadTextures();
			//...calculate sizes
			m_calcSize();
			//...calculate positions
			m_calcPositions();
			// Sizes and rectangles are not recomputed afterwards, so a later resolution or
			// orientation change keeps the old layout.
			b_doOnce = false;
		}
		// A game over hides the overlay even while the paused flag is still set.
		if ( gameState.b_gamePaused == true && gameState.b_gameOver == false ) {
			//assign skin
			GUI.skin = guiSkin;
			//GUI background
			GUI.DrawTexture( r_background, tex_background );
			//decide which language is enabled and draw options background accordingly
			if ( PlayerPrefs.GetInt( "language" ) == 1 ) {
				// Language ids 1 to 5 pick a panel. Any other value, including 0 from GetInt when
				// the key is missing, draws no options panel.
				GUI.DrawTexture( r_bgOptions, tex_bgOptionsEN );
			} else if ( PlayerPrefs.GetInt( "language" ) == 2 ) {
				GUI.DrawTexture( r_bgOptions, tex_bgOptionsDE );
			} else if ( PlayerPrefs.GetInt( "language" ) == 3 ) {
				GUI.DrawTexture( r_bgOptions, tex_bgOptionsFR );
			} else if ( PlayerPrefs.GetInt( "language" ) == 4 ) {
				GUI.DrawTexture( r_bgOptions, tex_bgOptionsIT );
			} else if ( PlayerPrefs.GetInt( "language" ) == 5 ) {
				GUI.DrawTexture( r_bgOptions, tex_bgOptionsJP );
			} 
			
			//adjust thumb size and padding according to options background
			guiSkin.horizontalSliderThumb.fixedHeight = ( int )( v2_sizeSlider.y * 0.5f );
			// The thumb is square at half the slider height, and the top padding equals that size.
			// For example, a 50 px slider gives a 25 px thumb and 25 px padding.
			guiSkin.horizontalSliderThumb.fixedWidth = ( int )( v2_sizeSlider.y * 0.5f );
			guiSkin.horizontalSlider.padding.top = ( int )( v2_sizeSlider.y * 0.5f );
	
			//player music volume slider
			PlayerPrefs.SetFloat( "vol_music", GUI.HorizontalSlider( r_sliderMusic, PlayerPrefs.GetFloat( "vol_music", 1.0f ), 0, 1.0f ) );
			//player sfx volume slider
			PlayerPrefs.SetFloat( "vol_sfx", GUI.HorizontalSlider( r_sliderSFX, PlayerPrefs.GetFloat( "vol_sfx", 1.0f ), 0, 1.0f ) );
			//quit menu
			//button continue
			if( GUI.Button( r_buttonContinue , tex_buttonContinue ) ) { 
				//play sound 2
				GameObject.Find( "_buttonSoundType_2" ).GetComponent<AudioSource>().Play();
				// Clearing the flag hides the overlay from the next GUI event on.
				gameState.b_gamePaused = false;
			}
			//button main menu
			if( GUI.Button( r_buttonMainMenu, tex_buttonMainMenu ) ) {
				//load level w/ sound
				StartCoroutine( loadLevel( "02_menues", 1 ) );
			}
			//button replay
			if( GUI.Button( r_buttonReplay , tex_buttonReplay ) ) { 
				//apsalar event type...
				apsalarEventCollection.apsalarLevelReloaded();
				//...and load level w/ sound no. 1
				StartCoroutine( loadLevel( Application.loadedLevelName, 1 ) );
			}
		} //end if game paused
	} //end OnGUI

	//subroutine for loading textures
	private void m_loadTextures () {
		// Textures load on the first OnGUI call, not in Start. A missing resource or a non-texture
		// asset leaves the field null.
		tex_background = Resources.Load( "bg_inGameOptions_color" ) as Texture2D;
		tex_bgOptionsDE = Resources.Load( "el_inGameOptions_de" ) as Texture2D;
		tex_bgOptionsEN = Resources.Load( "el_inGameOptions_en" ) as Texture2D;
		tex_bgOptionsFR = Resources.Load( "el_inGameOptions_fr" ) as Texture2D;
		tex_bgOptionsIT = Resources.Load( "el_inGameOptions_it" ) as Texture2D;
		tex_bgOptionsJP = Resources.Load( "el_inGameOptions_jp" ) as Texture2D;
		tex_buttonContinue = Resources.Load( "but_shared_play_large_light" ) as Texture2D;
		tex_buttonReplay = Resources.Load( "but_shared_replay_small_dark" ) as Texture2D;
		tex_buttonMainMenu = Resources.Load( "but_shared_exit_small_dark" ) as Texture2D;
	}

	//subroutine for size calculation
	private void m_calcSize () {
		//background
		v2_sizeBackground.x = Screen.width;		
		v2_sizeBackground.y = Screen.height;
		//options background
		v2_sizeBgOptions.x = Screen.height * 0.5f;		
		// Everything is sized from screen height, so panel and buttons stay square whatever the
		// aspect ratio. Height 768 gives a 384x384 panel and a 345.6x38.4 slider.
		v2_sizeBgOptions.y = Screen.height * 0.5f;
		//slider
		v2_sizeSlider.x = Screen.height * 0.45f;		
		v2_sizeSlider.y = Screen.height * 0.05f;
		//button big
		v2_sizeButtonBig.x = Screen.height * 0.15f;		
		v2_sizeButtonBig.y = Screen.height * 0.15f;
		//button small
		v2_sizeButtonSmall.x = Screen.height * 0.1f;
		// Small buttons are later placed between 1.5 and 2.5 of their widths either side of
		// centre, so replay and main menu mirror each other.
		v2_sizeButtonSmall.y = Screen.height * 0.1f;
		//phone size correction
		if ( Screen.width < guiTextCollection.i_maxPhoneScreenWidth ) {
			//options background
			v2_sizeBgOptions.x = Screen.height * 0.65f;		
			// The phone branch overrides every size except the full-screen background.
			v2_sizeBgOptions.y = Screen.height * 0.65f;
			//slider
			v2_sizeSlider.x = v2_sizeBgOptions.x * 0.87f;		
			// The phone slider follows the panel. Height 640 gives a 416 px panel and a
			// 361.92x41.6 slider.
			v2_sizeSlider.y = v2_sizeBgOptions.y * 0.1f;
			//button big
			v2_sizeButtonBig.x = Screen.height * 0.2f;		
			v2_sizeButtonBig.y = Screen.height * 0.2f;
			//button small
			v2_sizeButtonSmall.x = Screen.height * 0.15f;
			v2_sizeButtonSmall.y = Screen.height * 0.15f;
		}
	}

	//subroutine for position calculation
	private void m_calcPositions () {
		//gui background 
		r_background = new Rect( 0, 0, Screen.width, Screen.height );
		//options background
		r_bgOptions = new Rect( Screen.width * 0.5f - v2_sizeBgOptions.x * 0.5f, Screen.height * 0.06f, v2_sizeBgOptions.x, v2_sizeBgOptions.y );
		//music slider
		r_sliderMusic = new Rect( ( Screen.width * 0.5f - v2_sizeSlider.x * 0.5f ), Screen.height * 0.244f, v2_sizeSlider.x, v2_sizeSlider.y );
		//sfx slider
		r_sliderSFX = new Rect( Screen.width * 0.5f - v2_sizeSlider.x * 0.5f, Screen.height * 0.39f, v2_sizeSlider.x, v2_sizeSlider.y );
		//button continue
		r_buttonContinue = new Rect( Screen.width * 0.5f - v2_sizeButtonBig.x * 0.5f, Screen.height * 0.75f, v2_sizeButtonBig.x, v2_sizeButtonBig.y );
		//button mainMenu
		r_buttonMainMenu = new Rect( Screen.width * 0.5f + v2_sizeButtonSmall.x * 1.5f, Screen.height * 0.764f, v2_sizeButtonSmall.x, v2_sizeButtonSmall.y );
		//button replay
		r_buttonReplay = new Rect( Screen.width * 0.5f - ( v2_sizeButtonSmall.x * 1.5f + v2_sizeButtonSmall.x ), Screen.height * 0.764f, v2_sizeButtonSmall.x, v2_sizeButtonSmall.y );
		//phone position correction
		if ( Screen.width < guiTextCollection.i_maxPhoneScreenWidth ) {
			//music slider
			r_sliderMusic = new Rect( ( Screen.width * 0.5f - v2_sizeSlider.x * 0.5f ), Screen.height * 0.305f, v2_sizeSlider.x, v2_sizeSlider.y );
			//sfx slider
			r_sliderSFX = new Rect( Screen.width * 0.5f - v2_sizeSlider.x * 0.5f, Screen.height * 0.495f, v2_sizeSlider.x, v2_sizeSlider.y );
		}
	}
	
	//subroutine for playing sound no. 1
	private void m_playButtonSoundType_1 () {
		GameObject.Find( "_buttonSoundType_1" ).GetComponent<AudioSource>().Play();
	} //end m_playButtonSoundType_1
	
	//subroutine for playing sound no. 2
	private void m_playButtonSoundType_2 () {
		GameObject.Find( "_buttonSoundType_2" ).GetComponent<AudioSource>().Play();
	} //end m_playButtonSoundType_2
	
	//load level
	private IEnumerator loadLevel( string s_levelName, int i_soundNo ) {
		// Any other sound number plays nothing, but the level still loads after the delay.
		if ( i_soundNo == 1 ) {
			//play sound 1
			GameObject.Find( "_buttonSoundType_1" ).GetComponent<AudioSource>().Play();
		} else if ( i_soundNo == 2 ) {
			//play sound 2
			GameObject.Find( "_buttonSoundType_2" ).GetComponent<AudioSource>().Play();
		}  
		//delay
		yield return new WaitForSeconds( 0.3f );
		//load level
		PlayerPrefs.SetString( "LevelToLoad", s_levelName );
		// The target level name is stored in PlayerPrefs before the loading screen scene is
		// loaded.
		Application.LoadLevel( "04_loadingScreen" );
	} //end loadLevel
	
} //end class
