using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds the level's rules: countdown, push and revert counts, the win check with its delay, and
/// saving the result.
/// </summary>
public class _gameState : MonoBehaviour {
	
	[HideInInspector] public bool b_revertUsed;
	[HideInInspector] public bool b_gameWon;
	[HideInInspector] public bool b_allCubesInPlace;
	[HideInInspector] public bool b_canTwistCam = true;
	[HideInInspector] public bool b_gameOver;
	[HideInInspector] public bool b_gamePaused;	
	[HideInInspector] public bool b_canControll;
	
	[HideInInspector] public int  i_lvlPushes;
	[HideInInspector] public int  i_usedReverts;
	public int i_lvlReverts = 30;
	public int i_lvlIdealPushes;
	
	[HideInInspector] public bool b_firstClickDone;
	
	private GameObject[] go_checkpoints;
	private bool b_doOnce = true;
	private float f_winWaitTime = 1f; 						// delayed to prevent only one cube stuck "in hole" confusion
	[HideInInspector] public float f_winWaitCurrent;
	private float f_gameStartTime = 2f; 					// time until player can begin to play a level

	public float f_lvlTime = 60f;
	
	public GameObject go_soundRevert;
	
	private List<GameObject> listCubes = new List<GameObject>();



	//----- main gamestate controles all needed rules of game + all checks - level won or not -----------------
	
	void Start () 
	{
		b_revertUsed 		= false;
		b_gameWon 			= false;
		b_allCubesInPlace 	= false;
		b_canControll		= false;
		
		go_checkpoints 		= GameObject.FindGameObjectsWithTag("Checkpoint");
		
		StartCoroutine(startWait(f_gameStartTime));
		
		m_findAllCubes();
		
		// Resets the coin counter at the start of every level.
		PlayerPrefs.SetInt("CollectedCoinsIngame", 0);
	}
	
	void Update ()
	{
		if(b_gameWon){
			b_canControll = false;
		}
		
		// The clock only runs once control is enabled and the first input has arrived. The 2 s
		// start delay and idle time before the first move cost nothing.
		if(!b_gamePaused && !b_gameWon && b_firstClickDone && b_canControll){
			m_countTime();
		}
		
		if(!b_gameWon && !b_gamePaused){
			m_checkCheckpoints();
		}

		//--- check if game is won and prevent simultanous cube is in place was used (waiting process) ---
		if(b_allCubesInPlace && !b_gamePaused){
			// All cubes must stay in place for a full f_winWaitTime. Any frame with a cube out of
			// place, or paused, restarts the wait at 0.
			f_winWaitCurrent += Time.deltaTime;
		}
		else{
			f_winWaitCurrent = 0f;
		}
		
		if(f_winWaitCurrent >= f_winWaitTime)
		{
			// Nothing in this class clears b_gameWon after Start, so once a win is set it stays.
			b_gameWon = true;
		}
		
		
		//--- game will only react one time to changes ---
		if(b_doOnce)
		{
			if( b_gameWon )
			{
				// mute checkpoint sound
				GameObject.Find("_audioCheckpointSuccess").GetComponent<AudioSource>().mute = true;
				
				m_playGameEndSound();
				StartCoroutine(loadNextLevel());
				m_saveScore();
				
				b_doOnce = false;
			}
		}
		
		m_checkForGameOver();
	}
	
	
	
	
	//--- add 1 revert ---
	public void m_addOneRevert()
	{
		// The revert count is capped at 99.
		if(i_lvlReverts < 99)
		{
			i_lvlReverts++;
		}
	}
	
	
	
	//--- save level and push values ---
	public void m_cubeWasPushed()
	{
		// The snapshot is filed under the count before this push, so the first push is stored as
		// 0.
		m_saveCubesPositions();
		i_lvlPushes++;	
	}
	private void m_saveCubesPositions()
	{
		for(int i = 0; i < listCubes.Count; i++)
    	{
        	listCubes[i].gameObject.GetComponent<_cubeBehavior>().m_addPushToList(i_lvlPushes);
    	}
	}
	
	
	//--- revert all cubes to last state ---
	public void m_revertLastPush()
	{
		// Reverts are refused while the win delay is counting. The exact 0f test holds because the
		// counter is set to 0f whenever any cube is out of place.
		if(i_lvlReverts > 0 && i_lvlPushes > 0 && f_winWaitCurrent == 0f){				
			i_lvlPushes--;
			i_lvlReverts--;
			i_usedReverts++;
			b_revertUsed = true;				// needed for promo code
			
			m_revertRoutine();
			
			Instantiate(go_soundRevert, transform.position, Quaternion.identity);
		}
	}
	
	private void m_revertRoutine()
	{
		for(int i = 0; i < listCubes.Count; i++)
    	{
        	listCubes[i].gameObject.GetComponent<_cubeBehavior>().m_revertInitialize();
    	}
	}	

	
	//--- find all cubes ---
	void m_findAllCubes()
	{
		// Cubes are collected once at Start, so cubes created later are not snapshotted or
		// reverted.
		_cubeBehavior[] gameCubes = FindObjectsOfType(typeof(_cubeBehavior)) as _cubeBehavior[];
		
		foreach(_cubeBehavior g in gameCubes){
			listCubes.Add(g.gameObject);
		}
	}

	//--- save score values ---
	void m_saveScore()
	{
		// dont save infinty push levels
		if( i_lvlPushes < 1000){
			// Push counts of 1000 or more are saved as 999.
			PlayerPrefs.SetInt("pushes", i_lvlPushes);	
		}
		else{
			PlayerPrefs.SetInt("pushes", 999);
		}
		
		PlayerPrefs.SetInt("pushesPerfect", i_lvlIdealPushes);	
		PlayerPrefs.SetInt("revertsLeft", i_lvlReverts);
		PlayerPrefs.SetInt("revertsUsed", i_usedReverts);

		// just related to promo code
		if(b_revertUsed){
			PlayerPrefs.SetInt("revertUsed", 1);	
		}
		else{
			PlayerPrefs.SetInt("revertUsed", 0);	
		}

		// The remaining time is truncated, so 12.7 s is saved as 12.
		PlayerPrefs.SetInt("levelTime", (int)f_lvlTime);
		
		// finally save levelname last time played to ensure correct coin counting
		PlayerPrefs.SetString("lastLevel", Application.loadedLevelName);
	}
	

	//--- check checkpoint conditions ---
	void m_checkCheckpoints()
	{
		bool completeSuccess = true;
		// With no checkpoints the loop body never runs and b_allCubesInPlace keeps its value.
		foreach (GameObject go in go_checkpoints) {
			if(!go.GetComponent<_checkPoint>().b_success)
			{
				completeSuccess = false;
			}

			b_allCubesInPlace = completeSuccess;
		}
	}

	//--- count down the time ---
	void m_countTime()
	{
		f_lvlTime -= Time.deltaTime;
	}
	
	//--- we have to check if the player loses the game ---
	private void m_checkForGameOver()
	{
		if(f_lvlTime <= 0)
		{
			// The clock is clamped to 0 so the saved time never goes negative.
			f_lvlTime 		= 0;
			b_gameOver 		= true;
			b_gamePaused 	= true;
		}
	}
	
	
	//--- load next level with a short timebreak to enjoy the win ---
	private IEnumerator loadNextLevel()
	{

		yield return new WaitForSeconds(2);
		
		// The scene must be listed in the build settings for this load to work.
		Application.LoadLevel("03_levelWinnerScreen");
	}
	
	//--- play win jingle ---
	void m_playGameEndSound()
	{
		GameObject.Find("_audioGameEnd").GetComponent<AudioSource>().Play();
	}
	
	
		
	//--- small wait routine to run the game only after short time ---
	private IEnumerator startWait(float f_waitTime)
	{
		yield return new WaitForSeconds(f_waitTime);
		
		b_canControll = true;
	}

}
