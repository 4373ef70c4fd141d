/*
 * Shows the end-of-level result screen and writes its outcome to PlayerPrefs. Start reads the
 * finished level's values from PlayerPrefs, works out stars and score, loads the textures and adds
 * this level's collected coins to the saved total. OnGUI recomputes the layout on every call,
 * draws the screen and drives two coroutine step loops: countScore counts the score and the coin
 * display up, then countStars reveals one star per step. Each step clears its running flag after
 * its wait so that the next OnGUI call starts another step. Once the stars are done, the best star
 * count is saved, the slogan grows in, and the buttons unlock the next level and leave through the
 * loading-screen scene.
 */
using UnityEngine;
using System.Collections;

public class guiWinnerScreen : MonoBehaviour {
	// textures and font
	public GUISkin guiSkin;
	// Sounds for score countdown, star awarding and slogan
	public AudioClip soundCounter;
	public AudioClip soundStar;
	public AudioClip soundAwsome;
	public AudioClip soundTryAgain;
	public AudioClip soundWellDone;
	public AudioClip soundWoohoo;
	// variables for star object
	float f_turnspeedRays = 3;
	float f_turnspeedStars = -3;
	float f_turnRadRays = 0;
	float f_turnRadStars = 0;
	// internal logic
	bool b_starCompleted = true;
	bool b_starNoRevert = false;
	bool b_starPerfectPushes = false;
	bool b_showStarCompleted = false;
	bool b_showStarNoRevert = false;
	bool b_showStarPerfectPushes = false;
	int i_score = 0;
	int i_counterScore = 0;
	bool b_scoreFinished = false;
	bool b_starsFinished = false;
	bool b_scoreRoutineRunning = false;
	bool b_starsRoutineRunning = false;
	/// <summary>
	/// Starts at 1 for the completion star; m_calcStarAmount adds one for no reverts and one for
	/// perfect pushes, giving 1 to 3. It picks the slogan and the value saved per level.
	/// </summary>
	int i_starAmount = 1;
	/// <summary>
	/// Coin count on screen; Start sets it to the saved total, and countScore raises it step by
	/// step.
	/// </summary>
	int i_coinsCurrent = 0;

	// Test values
	int i_countingSpeedScore = 100;
	float f_countingWaitTime = 0.000001f;
	bool b_saveScore = true;
	/// <summary>
	/// Shared by every slogan case, so only one slogan sound plays for the whole screen.
	/// </summary>
	bool b_playSloganSoundOnce = true;
	
	//
	Texture2D tex_background;
	Texture2D tex_bgRays;
	Texture2D tex_bgStars;
	Texture2D tex_bgSlogan_awsome;
	Texture2D tex_bgSlogan_pleaseWait;
	Texture2D tex_bgSlogan_tryAgain;
	Texture2D tex_bgSlogan_wellDone;
	Texture2D tex_bgSlogan_woohoo;
	Texture2D tex_bgScoreMoveSymbol;
	Texture2D tex_bgStarsEmpty;
	Texture2D tex_elCoin;
	
	Texture2D tex_buttonHome;
	Texture2D tex_buttonContinue;
	Texture2D tex_buttonReplay;
	// stars on load
	Texture2D tex_starDone;
	Texture2D tex_starRevert;
	Texture2D tex_starPushes;
	// object for no more stars 
	Texture2D tex_goToShop;
	
	// sizes
	Vector2 v2_sizeBackground;
	Vector2 v2_sizeBgRays;
	Vector2 v2_sizeBgStars;
	Vector2 v2_sizeBgSlogan;
	Vector2 v2_sizeBgScoreMoveSymbol;
	Vector2 v2_sizeBgStarsEmpty;
	Vector2 v2_sizeButtonLarge;
	Vector2 v2_sizeButtonSmall;
	Vector2 v2_sizeStarBig;
	Vector2 v2_sizeStarSmall;
	Vector2 v2_sizeTextScore;
	Vector2 v2_sizeTextTime;
	Vector2 v2_sizeTextReverts;
	Vector2 v2_sizeTextPushes;
	Vector2 v2_sizeElCoin;
	Vector2 v2_sizeTextCoin;
	/// <summary>
	/// Starts at zero size; m_displaySlogan grows it toward the slogan size once the stars are
	/// finished.
	/// </summary>
	Rect r_bgSloganJumpIn = new Rect(0,0,0,0);
	
	// position
	Rect r_background;
	Rect r_bgRays;
	Rect r_bgStars;
	Rect r_bgSlogan;
	Rect r_bgScoreMoveSymbol;
	Rect r_bgStarsEmpty;
	Rect r_buttonHome;
	Rect r_buttonReplay;
	Rect r_buttonContinue;
	Rect r_star_1;
	Rect r_star_2;
	Rect r_star_3;
	Rect r_textScore;
	Rect r_textTime;
	Rect r_textPushes;
	Rect r_textReverts;
	Rect r_elCoin;
	Rect r_textCoin;

	//
	void Start () {
		//
		i_coinsCurrent = PlayerPrefs.GetInt("itemCoins", 0);
		
		// calculations
		m_calcStarAmount();
		// Both calculations read pushes, pushesPerfect and revertUsed (and levelTime and
		// revertsLeft for the score) from PlayerPrefs. The coin total above is read before
		// m_addCollectedCoins runs, so the display starts at the old total and counts up.
		m_calcScoreAmount();
		
		// loading
		m_loadTextures ();
		
		// gather up all coins picked up this level
		m_addCollectedCoins();
		
		// see if player completed it without reverts
		if(PlayerPrefs.GetInt("revertUsed") == 0 )
			apsalarEventCollection.apsalarLevelNoRevertsUsed();
		
		// see if player completed it with perfect pushes
		if(PlayerPrefs.GetInt("pushes") <= PlayerPrefs.GetInt("pushesPerfect"))
			apsalarEventCollection.apsalarLevelPerfectPushes();
	}

	//
	void OnGUI () {
		// sizes and positions follow the current screen
		m_calcSize();
		m_calcPositions();
		GUI.skin = guiSkin;
		
		// background
		m_rotateStarsAndStripes();
		GUI.DrawTexture(r_background, tex_background);
		GUI.DrawTexture(r_bgScoreMoveSymbol, tex_bgScoreMoveSymbol);
		GUI.DrawTexture(r_bgStarsEmpty, tex_bgStarsEmpty);
		GUI.DrawTexture(r_elCoin, tex_elCoin);
		GUI.Label(r_textCoin, i_coinsCurrent.ToString());
		
		//
		m_displaySlogan();
		
		// level data
		guiSkin.label.fontSize = (int)(0.9f*v2_sizeBgScoreMoveSymbol.y);
		m_displayPushes();
		m_displayTime();
		m_displayReverts();
		m_displayScore();
		m_displayStars();
		
		// count up score first, then the stars
		if(!b_scoreFinished && !b_scoreRoutineRunning) {
			b_scoreRoutineRunning = true;
			StartCoroutine(countScore());
		}
		// Stars start only after the score is fully counted, and they use the same flag scheme as
		// the score.
		if(b_scoreFinished && !b_starsFinished && !b_starsRoutineRunning) {
			b_starsRoutineRunning = true;
			StartCoroutine(countStars());
		}
		
		// save stars only once
		if(b_saveScore && b_starsFinished) {
			b_saveScore = false;
			m_saveLevelStars();
		}
		
		// buttons
		if(b_starsFinished) {
			// For "S2L17", the stage part is "2L17", the level is parsed from "17" and the stage
			// from the first char "2". Only one stage digit is read.
			string s_activeLevel = PlayerPrefs.GetString("lastLevel");
			string s_stagePart = s_activeLevel.Remove(0, 1);
			int i_levelNo = int.Parse(s_activeLevel.Remove(0, 3));
			int i_stageNo = int.Parse(s_stagePart.Remove(1, s_stagePart.Length-1));
			
			// Finishing with a star, or having one saved from an earlier play, writes a 0-star
			// entry for the next level of the same stage unless it has one. Level 18 is the last
			// in a stage, so it has no next level.
			if(i_starAmount > 0 || PlayerPrefs.GetInt(s_activeLevel+"_stars") > 0) {
				// The default of -1 tells a missing key from a stored 0, so a next level that
				// already has stars keeps them. Finishing "S2L17" writes S2L18_stars = 0 if it is
				// missing.
				if(i_levelNo < 18 && PlayerPrefs.GetInt("S"+i_stageNo.ToString()+"L"+(i_levelNo+1).ToString()+"_stars", -1) == -1)
					PlayerPrefs.SetInt("S"+i_stageNo.ToString()+"L"+(i_levelNo+1).ToString()+"_stars", 0);
			}
			
			// A level counts as passed if it earned a star now or has stars saved from before.
			if(i_starAmount > 0 || PlayerPrefs.GetInt(s_activeLevel+"_stars") > 0) {
				// last level of a stage leads back to the level selection
				if(i_levelNo == 18) {
					// After level 18, stages 1 and 2 point the level selection at the next stage;
					// for stage 3 the stored target is left unchanged.
					if(i_stageNo < 3)
						PlayerPrefs.SetInt("LevelSelectTargetPosition", i_stageNo+1);
					// Written before any button is pressed, so it is set for both Continue and
					// Home, which load the same menu scene.
					PlayerPrefs.SetInt("menuNo", 4);
					if(GUI.Button(r_buttonContinue, tex_buttonContinue)) {
						StartCoroutine(loadLevel("02_menues",1));
					}
				}
				else if(GUI.Button(r_buttonContinue, tex_buttonContinue)) {
					StartCoroutine(loadLevel("S"+i_stageNo.ToString()+"L"+(i_levelNo+1).ToString(),1));
				}
				//
				if(GUI.Button(r_buttonReplay, tex_buttonReplay)) {
					StartCoroutine(loadLevel(PlayerPrefs.GetString("lastLevel"),1));
				}
			}
			else if(GUI.Button(r_buttonContinue, tex_buttonReplay)) {
				StartCoroutine(loadLevel(PlayerPrefs.GetString("lastLevel"),1));
			}
			//
			if(GUI.Button(r_buttonHome, tex_buttonHome)) {
				StartCoroutine(loadLevel("02_menues",1));
			}
		}
	}

	/////////
	// activity methods
	/////////
	
	private void m_addCollectedCoins() {
		// Missing keys count as 0. loadLevel later resets CollectedCoinsIngame to 0, so the same
		// coins are not added again on the next result screen.
		PlayerPrefs.SetInt("itemCoins", PlayerPrefs.GetInt("itemCoins", 0) +PlayerPrefs.GetInt("CollectedCoinsIngame", 0) );
	}
	
	/// <summary>
	/// Resources.Load with "as Texture2D" gives null for a missing or non-texture asset, and
	/// GUI.DrawTexture then receives null.
	/// </summary>
	private void m_loadTextures() {
		//
		tex_background = Resources.Load("bg_winnerScreen_color") as Texture2D; 
		tex_bgRays = Resources.Load("bg_winnerScreen_rays") as Texture2D; 
		tex_bgStars = Resources.Load("bg_winnerScreen_stars") as Texture2D; 
		tex_bgSlogan_awsome = Resources.Load("el_winnerScreen_text_awesome")as Texture2D;
		tex_bgSlogan_pleaseWait = Resources.Load("el_winnerScreen_text_pleasewait") as Texture2D;
		tex_bgSlogan_tryAgain = Resources.Load("el_winnerScreen_text_tryagain")as Texture2D;
		tex_bgSlogan_wellDone = Resources.Load("el_winnerScreen_text_welldone")as Texture2D;
		tex_bgSlogan_woohoo = Resources.Load("el_winnerScreen_text_woohoo")as Texture2D;
		//
		tex_bgScoreMoveSymbol = Resources.Load("el_winnerScreen_iconBar")as Texture2D;
		//
		tex_bgStarsEmpty = Resources.Load("el_winnerScreen_starcount")as Texture2D;
		
		// buttons
		tex_buttonHome = Resources.Load("but_shared_home_small_dark") as Texture2D;
		tex_buttonContinue = Resources.Load("but_shared_play_large_light") as Texture2D;
		tex_buttonReplay = Resources.Load("but_shared_replay_small_dark") as Texture2D;
		// stars
		tex_starDone = Resources.Load("el_winnerScreen_icon_star_success_glow") as Texture2D;
		tex_starRevert = Resources.Load("el_winnerScreen_icon_star_reverts_glow") as Texture2D;
		tex_starPushes = Resources.Load("el_winnerScreen_icon_star_moves_glow") as Texture2D;
		//
		tex_goToShop = Resources.Load("but_shared_shop_large_light") as Texture2D;
		//
		tex_elCoin = Resources.Load("el_symbol_coin") as Texture2D;
	}
	
	
	private void m_calcSize () {	
		// 
		v2_sizeBackground.x = Screen.width;
		v2_sizeBackground.y = Screen.height;
		//
		v2_sizeBgRays.x = Screen.height*1.5f;
		v2_sizeBgRays.y = Screen.height*1.5f;
		//
		v2_sizeBgStars.x = Screen.height*0.5f;
		v2_sizeBgStars.y = Screen.height*0.5f;
		//
		v2_sizeBgSlogan.x = (Screen.height*0.2f)*5.33f;
		v2_sizeBgSlogan.y = Screen.height*0.2f;
		// 
		v2_sizeBgScoreMoveSymbol.x = (Screen.height*0.08f)*13.16f;
		v2_sizeBgScoreMoveSymbol.y = Screen.height*0.08f;
		//
		v2_sizeBgStarsEmpty.x = (Screen.height*0.15f)*2.89f;
		v2_sizeBgStarsEmpty.y = Screen.height*0.15f;
		
		// buttons home and replay
		v2_sizeButtonLarge.x = Screen.height*0.15f;
		v2_sizeButtonLarge.y = Screen.height*0.15f;
		v2_sizeButtonSmall.x = Screen.height*0.1f;
		v2_sizeButtonSmall.y = Screen.height*0.1f;
		
		//
		v2_sizeStarBig.x = Screen.height*0.2f;
		v2_sizeStarBig.y = Screen.height*0.2f;
		v2_sizeStarSmall.x = Screen.height*0.168f;
		v2_sizeStarSmall.y = Screen.height*0.168f;
		
		//
		v2_sizeTextScore.x = (Screen.height*0.07f)*7;
		v2_sizeTextScore.y = Screen.height*0.07f;
		v2_sizeTextTime.x = (Screen.height*0.07f)*5;
		v2_sizeTextTime.y = Screen.height*0.07f;
		v2_sizeTextPushes.x = (Screen.height*0.07f)*5;
		v2_sizeTextPushes.y = Screen.height*0.07f;
		v2_sizeTextReverts.x = (Screen.height*0.07f)*2;
		v2_sizeTextReverts.y = Screen.height*0.07f;
		
		v2_sizeElCoin.x = v2_sizeTextScore.y*0.47f; 	// image is 386 x 818 so ratio is 0,4718826 so 52/110 would look still good
		v2_sizeElCoin.y = v2_sizeTextScore.y;
		
		v2_sizeTextCoin.x = v2_sizeElCoin.x*5;
		v2_sizeTextCoin.y = v2_sizeElCoin.y; 
		
		// for phone screens scale buttons a little larger
		if (Screen.width < guiTextCollection.i_maxPhoneScreenWidth)
		{
			// Runs after the default sizes and replaces them, so narrow screens get buttons at 20%
			// and 15% of the height instead of 15% and 10%.
			v2_sizeButtonLarge.x = Screen.height*0.2f;
			v2_sizeButtonLarge.y = Screen.height*0.2f;
			v2_sizeButtonSmall.x = Screen.height*0.15f;
			v2_sizeButtonSmall.y = Screen.height*0.15f;
		}
		
	}	
	
	private void m_calcPositions() {
		// Each Rect is rebuilt on every call from the sizes in m_calcSize, and most are centred on
		// Screen.width*0.5.
		r_background = new Rect(0,0, Screen.width, Screen.height);
		
		//
		r_bgRays = new Rect(Screen.width*0.5f-v2_sizeBgRays.x*0.5f,Screen.height*0.5f-v2_sizeBgRays.y*0.5f, v2_sizeBgRays.x, v2_sizeBgRays.y);
		//
		r_bgStars = new Rect(Screen.width*0.5f-v2_sizeBgStars.x*0.5f,Screen.height*0.5f-v2_sizeBgStars.y*0.5f, v2_sizeBgStars.x, v2_sizeBgStars.y);
		//
		r_bgSlogan = new Rect(Screen.width*0.5f-v2_sizeBgSlogan.x*0.5f, Screen.height*0.15f, v2_sizeBgSlogan.x, v2_sizeBgSlogan.y);
		// 
		r_bgScoreMoveSymbol = new Rect(Screen.width*0.5f-v2_sizeBgScoreMoveSymbol.x*0.45f, Screen.height*0.39f, v2_sizeBgScoreMoveSymbol.x, v2_sizeBgScoreMoveSymbol.y);
		//
		r_bgStarsEmpty = new Rect( Screen.width*0.5f-v2_sizeBgStarsEmpty.x*0.5f, Screen.height*0.585f, v2_sizeBgStarsEmpty.x, v2_sizeBgStarsEmpty.y);
		
		//
		r_star_1 = new Rect(Screen.width*0.5f-(v2_sizeStarSmall.x*0.42f+v2_sizeStarSmall.x), Screen.height*0.572f, v2_sizeStarSmall.x, v2_sizeStarSmall.y);
		// Stars 1 and 2 mirror each other around the centre with a gap of 0.42 star widths on each
		// side, and the big star 3 sits centred between them.
		r_star_2 = new Rect(Screen.width*0.5f+(v2_sizeStarSmall.x*0.42f), Screen.height*0.572f, v2_sizeStarSmall.x, v2_sizeStarSmall.y);
		r_star_3 = new Rect(Screen.width*0.5f-(v2_sizeStarBig.x*0.5f), Screen.height*0.56f, v2_sizeStarBig.x, v2_sizeStarBig.y);
		
		//
		r_buttonContinue = new Rect(Screen.width*0.5f-(v2_sizeButtonLarge.x*0.5f), Screen.height*0.77f, v2_sizeButtonLarge.x, v2_sizeButtonLarge.y);
		// Home sits to the right of the continue button, and replay mirrors it on the left at the
		// same distance.
		r_buttonHome = new Rect(Screen.width*0.5f+v2_sizeButtonSmall.x*1.8f, Screen.height*0.8f, v2_sizeButtonSmall.x, v2_sizeButtonSmall.y);
		r_buttonReplay = new Rect(Screen.width*0.5f-(v2_sizeButtonSmall.x*1.8f+v2_sizeButtonSmall.x), Screen.height*0.8f, v2_sizeButtonSmall.x, v2_sizeButtonSmall.y);
	
		// 05_playingLevel_platformS5_L5_winnerScreen_data
		r_textReverts = new Rect(Screen.width*0.5f-v2_sizeTextReverts.x*2.7f, Screen.height*0.405f, v2_sizeTextReverts.x, v2_sizeTextReverts.y);
		r_textPushes = new Rect(Screen.width*0.5f-v2_sizeTextPushes.x*0.4f, Screen.height*0.405f, v2_sizeTextPushes.x, v2_sizeTextPushes.y);
		r_textTime = new Rect(Screen.width*0.5f+v2_sizeTextTime.x*0.75f, Screen.height*0.405f, v2_sizeTextTime.x, v2_sizeTextTime.y);
		//
		r_textScore = new Rect(Screen.width*0.5f-v2_sizeTextScore.x*0.6f, Screen.height*0.52f, v2_sizeTextScore.x, v2_sizeTextScore.y);
		
		// The coin icon sits on the score row, raised by 15% of its own height; its count starts
		// two icon widths further right.
		r_elCoin = new Rect(Screen.width*0.5f+v2_sizeElCoin.x*4,(r_textScore.y-v2_sizeElCoin.y*0.15f),v2_sizeElCoin.x,v2_sizeElCoin.y);
		r_textCoin= new Rect(Screen.width*0.5f+v2_sizeElCoin.x*6,(r_textScore.y),v2_sizeTextCoin.x,v2_sizeTextCoin.y);
	}
	
	// score and internal startvalue calculations 
	// calculates amount of stars got for this play
	private void m_calcStarAmount() {
		// revertUsed == 0 also counts a missing key, since GetInt returns 0 by default.
		if(PlayerPrefs.GetInt("revertUsed") == 0 )
		{
			i_starAmount++;
			b_starNoRevert = true;
		}
		 
		// Equal counts still earn the star: 12 pushes against a perfect 12 passes.
		if(PlayerPrefs.GetInt("pushes") <= PlayerPrefs.GetInt("pushesPerfect"))
		{
			i_starAmount++;
			b_starPerfectPushes = true;
		}
	}
	// calculates score amount
	private void m_calcScoreAmount() {
		// Integer math, left to right: levelTime 90, revertsLeft 2 and pushes 29 give 100*90*3 =
		// 27000, divided by 30 = 900. Adding 1 keeps both factors above zero when nothing is left
		// or nothing was pushed.
		i_score = ((100 * PlayerPrefs.GetInt("levelTime")) *(PlayerPrefs.GetInt("revertsLeft")+1) / (PlayerPrefs.GetInt("pushes")+1));
		// A negative result from negative inputs or int overflow is shown and counted as 0.
		if(i_score < 0)
			i_score = 0;
	}
	// saves stars gathered for this level
	private void m_saveLevelStars() {
		string s_activeLevel = PlayerPrefs.GetString("lastLevel");
		// The stored count is only ever raised, so replaying with fewer stars keeps the best
		// result; star amounts outside 1 to 3 write nothing.
		switch(i_starAmount) {
			case 1:
				if(PlayerPrefs.GetInt(s_activeLevel+"_stars") < i_starAmount)			
					PlayerPrefs.SetInt(s_activeLevel+"_stars", i_starAmount);	
				break;
			case 2:
				if(PlayerPrefs.GetInt(s_activeLevel+"_stars") < i_starAmount)			
					PlayerPrefs.SetInt(s_activeLevel+"_stars", i_starAmount);	
				break;
			case 3:
				if(PlayerPrefs.GetInt(s_activeLevel+"_stars") < i_starAmount)			
					PlayerPrefs.SetInt(s_activeLevel+"_stars", i_starAmount);	
				break;
		}
	}
	
	/////////
	// display methods
	/////////
	
	//
	private void m_displayTime() {
		// levelTime is shown as six digits split into pairs: 12345 is padded to "012345" and then
		// becomes "01:23:45"; 0 becomes "00:00:00".
		string s_time = PlayerPrefs.GetInt("levelTime").ToString();
		// The switch pads to six digits; values of six or more digits get no padding, and the
		// colons still go after the second and fourth chars.
		switch (6-s_time.Length) {
				case 1: 
					s_time = s_time.Insert(0, "0");
					break;
				case 2: 
					s_time = s_time.Insert(0, "00");
					break;
				case 3: 
					s_time = s_time.Insert(0, "000");
					break;
				case 4: 
					s_time = s_time.Insert(0, "0000");
					break;
				case 5: 
					s_time = s_time.Insert(0, "00000");
					break;
				case 6: 
					s_time = s_time.Insert(0, "000000");
					break;
		}		
		s_time = s_time.Insert(2, ":");
		s_time = s_time.Insert(5, ":");	
		GUI.Label(r_textTime, s_time);
	}
	
	//
	private void m_displayPushes() {
		// Both counts are padded to three digits: 7 pushes against a perfect 12 show "007/012".
		string s_pushesPerfect = PlayerPrefs.GetInt("pushesPerfect").ToString();
		string s_pushesCurrent = PlayerPrefs.GetInt("pushes").ToString();
		switch (3-s_pushesCurrent.Length) {
			case 1: 
				s_pushesCurrent = s_pushesCurrent.Insert(0, "0");
				break;
			case 2: 
				s_pushesCurrent = s_pushesCurrent.Insert(0, "00");
				break;
			case 3: 
				s_pushesCurrent = s_pushesCurrent.Insert(0, "000");
				break;
		}
		switch (3-s_pushesPerfect.Length) {
			case 1: 
				s_pushesPerfect = s_pushesPerfect.Insert(0, "0");
				break;
			case 2: 
				s_pushesPerfect = s_pushesPerfect.Insert(0, "00");
				break;
			case 3: 
				s_pushesPerfect = s_pushesPerfect.Insert(0, "000");
				break;
		}
		GUI.Label(r_textPushes, s_pushesCurrent+"/"+s_pushesPerfect);
	}
	
	//
	private void m_displayReverts() {
		// Padded to two digits: 3 reverts left show "03".
		string s_revertsLeft = PlayerPrefs.GetInt("revertsLeft").ToString();
		switch (2-s_revertsLeft.Length) {
			case 1: 
				s_revertsLeft = s_revertsLeft.Insert(0, "0");
				break;
			case 2: 
				s_revertsLeft = s_revertsLeft.Insert(0, "00");
				break;
		}
		GUI.Label(r_textReverts, s_revertsLeft);
	}
	
	//
	private void m_displayScore() {
		// Language values 1 to 5 pick the localized label; any other value draws no score text at
		// all.
		switch(PlayerPrefs.GetInt("language"))
        {
            case 1: GUI.Label(r_textScore, guiTextCollection.s_points_en+" "+i_counterScore.ToString());
            break;
            case 2: GUI.Label(r_textScore, guiTextCollection.s_points_de+" "+i_counterScore.ToString());
            break;
            case 3: GUI.Label(r_textScore, guiTextCollection.s_points_fr+" "+i_counterScore.ToString());
            break;
            case 4: GUI.Label(r_textScore, guiTextCollection.s_points_it+" "+i_counterScore.ToString());
            break;
            case 5: GUI.Label(r_textScore, guiTextCollection.s_points_jp+" "+i_counterScore.ToString());
            break;
        }
	}
	
	//
	private void m_displayBuyNotification() {
		// swatch to shop notification if all three stars are achieved
		if(GUI.Button(r_buttonContinue, tex_goToShop)) {
			PlayerPrefs.SetInt("menuNo", 3);	// 3 means shop
			StartCoroutine(loadLevel("02_menues",1));
		}
	}
	
	/////////
	//  controls
	/////////
	
	// slogan jumps in once all stars are shown
	private void m_displaySlogan() {
		// Before the stars finish, the fixed-size "please wait" slogan is shown instead.
		if(b_starsFinished)
		{
			//
			if(r_bgSloganJumpIn.width <v2_sizeBgSlogan.x)
				r_bgSloganJumpIn.width+= (int)(1000*Time.deltaTime);
			if(r_bgSloganJumpIn.width >v2_sizeBgSlogan.x)
				r_bgSloganJumpIn.width = v2_sizeBgSlogan.x;
			
			if(r_bgSloganJumpIn.height < v2_sizeBgSlogan.y)
				r_bgSloganJumpIn.height+= (int)(200*Time.deltaTime);
			if(r_bgSloganJumpIn.height >v2_sizeBgSlogan.y)
				r_bgSloganJumpIn.height = v2_sizeBgSlogan.y;
				
			// Re-centred on every call so the slogan grows out from the middle.
			r_bgSloganJumpIn.x = Screen.width*0.5f-r_bgSloganJumpIn.width*0.5f;
			r_bgSloganJumpIn.y = Screen.height*0.15f;
			//
			switch(i_starAmount) {
				//
				case 0: GUI.DrawTexture(r_bgSloganJumpIn, tex_bgSlogan_tryAgain);
						// The flag is cleared on the first call that draws a slogan, so the sound
						// plays once even though this runs on every GUI event.
						if(b_playSloganSoundOnce) {
							m_playSound(soundTryAgain);
							b_playSloganSoundOnce = false;
						}
						break;
				case 1: GUI.DrawTexture(r_bgSloganJumpIn, tex_bgSlogan_wellDone);
						if(b_playSloganSoundOnce) {
							m_playSound(soundWellDone);
							b_playSloganSoundOnce = false;
						}
						break;
				case 2: GUI.DrawTexture(r_bgSloganJumpIn, tex_bgSlogan_awsome);
						if(b_playSloganSoundOnce) {
							m_playSound(soundAwsome);
							b_playSloganSoundOnce = false;
						}
						break;
				case 3: GUI.DrawTexture(r_bgSloganJumpIn, tex_bgSlogan_woohoo);
						if(b_playSloganSoundOnce) {
							m_playSound(soundWoohoo);
							b_playSloganSoundOnce = false;
						}
						break;
			}
		}
		//
		else
			GUI.DrawTexture(r_bgSlogan, tex_bgSlogan_pleaseWait);
	}
	
	// visual display of the stars got
	private void m_displayStars() {
			// The completion star is the big centre one, the perfect-pushes star goes left and the
			// no-revert star goes right.
			if(b_showStarCompleted)
		{
			GUI.DrawTexture(r_star_3, tex_starDone);
		}
		//
		if(b_showStarPerfectPushes)
		{
			GUI.DrawTexture(r_star_1, tex_starPushes);
		}
		//
		if(b_showStarNoRevert)
		{
			GUI.DrawTexture(r_star_2, tex_starRevert);
		}
		//
	}
	
	
	
	// rotating the rays and the stars
	private void m_rotateStarsAndStripes()  {
		//
		f_turnRadRays += Time.deltaTime*f_turnspeedRays;
		//
		if(f_turnRadRays > 360)
			f_turnRadRays = 0;
		
		//
		f_turnRadStars += Time.deltaTime*f_turnspeedStars;
		//
		if(f_turnRadStars <0)
			f_turnRadStars = 360;
		
		//
		GUIUtility.RotateAroundPivot (f_turnRadRays, new Vector2(Screen.width*0.5f , Screen.height*0.5f)); 
		GUI.DrawTexture(r_bgRays, tex_bgRays);
		GUIUtility.RotateAroundPivot (-f_turnRadRays, new Vector2(Screen.width*0.5f , Screen.height*0.5f)); 
		
		GUIUtility.RotateAroundPivot (f_turnRadStars, new Vector2(Screen.width*0.5f , Screen.height*0.5f)); 
		GUI.DrawTexture(r_bgStars, tex_bgStars);
		GUIUtility.RotateAroundPivot (-f_turnRadStars, new Vector2(Screen.width*0.5f , Screen.height*0.5f)); 
		
	}
	
	// countdown scene
	private IEnumerator countScore() {
		// Each step waits this long and does one increment; OnGUI starts the next step.
		yield return new WaitForSeconds(f_countingWaitTime);
		//
		i_coinsCurrent++;
		i_counterScore+= i_countingSpeedScore;
		b_scoreRoutineRunning = false;
		//
		if(i_counterScore >= i_score) {
			// The last step can overshoot by up to 99 points, so the counter is clamped to the
			// real score.
			i_counterScore = i_score;
			b_scoreFinished = true;
		}
		// The coin display starts from the total saved before this level's coins were added in
		// Start. It rises one coin per score step, never goes above the new saved total and
		// shows that total once the score is counted.
		if(i_coinsCurrent >= PlayerPrefs.GetInt("itemCoins", 0) || b_scoreFinished) {
			i_coinsCurrent = PlayerPrefs.GetInt("itemCoins", 0);
			
		}
		// The counter clip is restarted only when the shared source is silent, so the rapid steps
		// do not cut it off over and over.
		m_playSoundCounter();
	}
	
	//
	private IEnumerator countStars()
	{
		// Each star appears 0.6 s after the previous one; with three stars, four steps run, and
		// the last one only sets b_starsFinished.
		yield return new WaitForSeconds(0.6f);
		b_starsRoutineRunning = false;
		//
		if(b_starCompleted && !b_showStarCompleted){
			b_showStarCompleted = true;
			m_playSoundStar();
		//
		}else	if(b_starNoRevert && !b_showStarNoRevert){
			b_showStarNoRevert = true;
			m_playSoundStar();
		//
		}else if(b_starPerfectPushes && !b_showStarPerfectPushes){
			b_showStarPerfectPushes = true;
			m_playSoundStar();
		//
		}else{
			b_starsFinished = true;
		}
	}
	
	// soundNo1 means large button, 2 mean small button and 3 means big button with rest of sound		
	private IEnumerator loadLevel(string s_levelName, int i_soundNo) {
		// play extra sound - only first because sounds overlap each other
		if(i_soundNo == 1) {
			// Finds the button sound objects by name in the scene; the sound plays on those
			// objects, not on this one.
			GameObject.Find("_buttonSoundType_1").GetComponent<AudioSource>().Play();
		} else if(i_soundNo == 2) {
			GameObject.Find("_buttonSoundType_2").GetComponent<AudioSource>().Play();
		}
		// yield control flow
		yield return new WaitForSeconds(0.3f);
		
		// Clears the in-level coin count, which Start has already added to itemCoins.
		PlayerPrefs.SetInt("CollectedCoinsIngame",0);
		
		// set level to load, IMPORTANT: loadinginformation is written into PlayerPrefs
		PlayerPrefs.SetString("LevelToLoad", s_levelName);
		
		// load next level with standart loader
		Application.LoadLevel("04_loadingScreen");	 
	}
	
	// plays star soundfile
	private void m_playSoundStar() {
		// Uses the same source as the counter sound, so a star sound replaces any counter sound
		// that is still playing.
		gameObject.GetComponent<AudioSource>(). clip = soundStar;
		gameObject.GetComponent<AudioSource>(). Play();
	}
	
	// plays countdownsoundfile only if not being played
	private void m_playSoundCounter() {
		// isPlaying keeps a running counter sound from being restarted.
		if(!gameObject.GetComponent<AudioSource>().isPlaying) {
			gameObject.GetComponent<AudioSource>(). clip = soundCounter;
			gameObject.GetComponent<AudioSource>(). Play();
		}
	}
	
	// play audisource
	void m_playSound(AudioClip sound) {
		// create new object which holds attributes of newly created audiosource
		GameObject instantiatedObj = new GameObject("newAudioSource");
		// A separate GameObject with its own source lets the slogan play without replacing the
		// star or counter sounds on this object's source.
		instantiatedObj.AddComponent<AudioSource>();
		instantiatedObj.AddComponent<_audioSourceVolume>();
		instantiatedObj.GetComponent<_audioSourceVolume>().sourceType = _audioSourceVolume.whoAmI.sfx;
		instantiatedObj.GetComponent<AudioSource>().clip = sound;
		instantiatedObj.GetComponent<AudioSource>().Play();
	}
}
