/*
 * Draws a teleport counter and, in OnGUI, runs a three-step state machine stored in i_state. State
 * 0 waits for a press on the icon. State 1 drags the icon, highlights a coloured cube under it
 * and, on release, picks that cube and marks the free checkpoints of the matching colour. State 2
 * waits for a click: a click on a matching checkpoint moves the cube there, and any other click
 * cancels. The stock is kept in the PlayerPrefs key "itemTeleport", and tutorial mode adds one
 * demo teleport that is spent first. Camera twisting in _gameState is switched off when leaving
 * state 0 and switched back on when returning to it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Teleports will move cubes to their respective checkpoints, when dragged to them ingame.
/// </summary>
public class shopItemTeleport : MonoBehaviour {
	
	//Public
	public GUISkin     guiSkin;
	/// <summary>
	/// This is the idle icon; tex_bombSymbolUsing is the one drawn under the cursor in state 1.
	/// </summary>
	public Texture2D   tex_bombSymbol;
	public Texture2D   tex_bombSymbolUsing;
	
	public bool		   b_teleportTutorial		= false;
	
	//Private
	private Vector2	   v2_symbolSize 		= Vector2.zero;
	private Rect	   r_teleportIcon;
	private Rect	   r_teleportIconText;
	private Rect	   r_teleportIconDynamic;
	
	/// <summary>
	/// The demo teleport, which is used up before the stored count while b_teleportTutorial is set.
	/// </summary>
	private int	       i_demoTeleport		    = 1;
	
	// Effect Config
	public Material	   mat_highlight 			= null;
	/// <summary>
	/// The single original material of go_cubeToHighlight, restored by m_unhighlightCube.
	/// </summary>
	private Material   mat_save				    = null;
	
	public GameObject  go_teleportFX;
	public GameObject  go_teleportTargetFX;
	
	public GameObject  go_teleportSoundInit;
	public GameObject  go_teleportSoundEnd;
	
	/// <summary>
	/// Kept so that m_playTeleportSoundEnd can destroy the start sound.
	/// </summary>
	private GameObject go_teleportInitInstance		= null;
	
	/// <summary>
	/// State 0 accepts a press only while both effect objects compare equal to null, meaning they
	/// have not been created yet or have already been destroyed.
	/// </summary>
	private GameObject go_effectStartPos			= null;
	private GameObject go_effectEndPos				= null;
	
	/// <summary>
	/// Set when state 1 picks a cube, and cleared on both exits from state 2.
	/// </summary>
	private GameObject go_cubeToTeleport			= null;
	/// <summary>
	/// Holds the marker effects spawned over free checkpoints. They are destroyed by
	/// m_unhighlightValidTargets.
	/// </summary>
	private List<GameObject> go_validCheckpoints	= new List<GameObject>();
	private GameObject go_cubeToHighlight 			= null;
	
	/// <summary>
	/// 0 means idle, 1 means dragging and 2 means choosing a checkpoint. Any other value makes
	/// OnGUI run no state.
	/// </summary>
	public int		   i_state						= 0;
	
	/// <summary>
	/// Only cubes with these tags can be teleported. m_highlightValidTargets maps each tag to a
	/// checkpoint name.
	/// </summary>
	private List<string> l_tagList					= new List<string>(new string[] {
																					"CubeBlue",
																					"CubeOrange",
																					"CubeGreen",
																					"CubeRed"});
	
	private _gameState gameState;
	
	/// <summary>
	/// Bit mask that selects only layer 11.
	/// </summary>
	private int 	   i_layerRaycast 				= 1<<11;
	
	/// <summary>
	/// The mouse position shifted left by one icon width, so the ray in state 1 aims at the centre
	/// of the dragged icon.
	/// </summary>
	private Vector3    v3_mousePosCustom 			= Vector3.zero;
	
	//----------------------------------------------
	/// <summary>
    /// Use this for initialization.
    /// </summary>
	void Start () {
		gameState 			= GameObject.Find("_gameState").GetComponent<_gameState>();
		
		// The -1 default detects a missing key, which is then created with the value 0.
		if(PlayerPrefs.GetInt("itemTeleport", -1) == -1){
			PlayerPrefs.SetInt ("itemTeleport", 0);
		}
	}
	
	//----------------------------------------------
	/// <summary>
    /// Draws the teleport icon and runs the teleport states.
    /// </summary>
	void OnGUI () {
		
		// The rects and the shifted mouse position are rebuilt even while paused. Only drawing and
		// the states are skipped.
		GUI.skin				= guiSkin;
		m_calcRects();
		
		v3_mousePosCustom.x = Input.mousePosition.x-v2_symbolSize.x*1.0f;
		v3_mousePosCustom.y = Input.mousePosition.y;
		v3_mousePosCustom.z = 0;
		
		guiSkin.label.fontSize	= (int)(r_teleportIcon.height*0.5f);
		
		// While paused or game over, the icon and its count are hidden and the states wait.
		if(!gameState.b_gameOver && !gameState.b_gamePaused){
			//draw gui icon
			GUI.DrawTexture(r_teleportIcon, tex_bombSymbol);
			
			// The demo teleport is added to the displayed count only while it is still available.
			if(b_teleportTutorial && i_demoTeleport > 0){
				GUI.Label (r_teleportIconText, "x"+(PlayerPrefs.GetInt("itemTeleport")+i_demoTeleport).ToString());
			}else{
				GUI.Label (r_teleportIconText, "x"+PlayerPrefs.GetInt("itemTeleport").ToString());
			}
		}
		
		//State engine behaviour
		if(!gameState.b_gameOver && !gameState.b_gamePaused)
		switch (i_state){
			// While paused or game over, no state runs, so i_state is kept and the machine picks
			// up where it stopped.
			case 0: 
				m_guiState_0(); 
				break;
			case 1: 
				m_guiState_1(); 
				break;
			case 2: 
				m_guiState_2(); 
				break;
			default:
				break;
		}
	}
	
	//----------------------------------------------
	void m_instantiateTPEEndPos(RaycastHit hitPosition){
		Vector3 spawnPos = hitPosition.collider.transform.position;
		spawnPos.y -= 0.49f;
		// Only one end effect is created. If one already exists, it is reused where it is and is
		// not moved.
		if(go_effectEndPos == null){
			go_effectEndPos	= Instantiate(go_teleportFX, spawnPos, go_teleportFX.transform.rotation) as GameObject;
		}
		
		ParticleSystem[] ps = go_effectEndPos.GetComponentsInChildren<ParticleSystem>();
		foreach ( ParticleSystem p in ps ) {
			// Looping is turned off so the end effect plays through once.
			p.loop = false;
		}
	}
	
	//----------------------------------------------
	void m_instantiateTPEStartPos(RaycastHit hitPosition){
		Vector3 spawnPos = hitPosition.collider.transform.position;
		spawnPos.y -= 0.49f;
		if(go_effectStartPos == null){
			go_effectStartPos	= Instantiate(go_teleportFX, spawnPos, go_teleportFX.transform.rotation) as GameObject;
		}
		
		ParticleSystem[] ps = go_effectStartPos.GetComponentsInChildren<ParticleSystem>();
		foreach ( ParticleSystem p in ps ) {
			// The start effect loops while the player picks a checkpoint, until m_killTPEStartPos
			// turns looping off.
			p.loop = true;
		}
	}
	
	//----------------------------------------------
	void m_killTPEStartPos(){
		ParticleSystem[] ps = go_effectStartPos.GetComponentsInChildren<ParticleSystem>();
		foreach ( ParticleSystem p in ps ) {
			p.loop = false;
		}
	}
	
	//----------------------------------------------
	void m_highlightCube(GameObject go_hit){
		// A cube whose material name already contains the highlight name is left alone, so a
		// highlight material is never saved as the original.
		if(!go_hit.renderer.material.ToString().Contains(mat_highlight.name)){
			go_cubeToHighlight 		= go_hit;
			mat_save = go_cubeToHighlight.renderer.material;
			go_cubeToHighlight.renderer.material = mat_highlight;
		}
	}
	
	//----------------------------------------------
	void m_unhighlightCube(){
		if(go_cubeToHighlight != null){
			go_cubeToHighlight.renderer.material = mat_save;
			go_cubeToHighlight 		= null;
		}
	}
	
	//----------------------------------------------
	void m_highlightValidTargets(string s_targetTag){
		string s_name = "";
		if(s_targetTag == "CubeOrange"){ 
			s_name = "checkpointOrange";
		}else if(s_targetTag == "CubeBlue"){ 
			s_name = "checkpointBlue";
		}else if(s_targetTag == "CubeGreen"){ 
			s_name = "checkpointGreen";
		}else if(s_targetTag == "CubeRed"){ 
			s_name = "checkpointRed";
		}
		
		// The list is emptied and then refilled with a new marker for each free checkpoint with
		// the matching name.
		go_validCheckpoints.Clear();
		GameObject[] go_checkpoints;
		go_checkpoints = GameObject.FindGameObjectsWithTag("Checkpoint");
		
		foreach (GameObject go_cp in go_checkpoints){
			// A marker is placed only on checkpoints whose name matches exactly and whose
			// _checkPoint component is not occupied.
			if(go_cp.name == s_name && !go_cp.GetComponent<_checkPoint>().b_occupied){
				GameObject go_highlight		= Instantiate(go_teleportTargetFX, go_cp.transform.position, go_teleportTargetFX.transform.rotation) as GameObject;
				go_validCheckpoints.Add(go_highlight);
			}
		}
	}
	
	//----------------------------------------------
	void m_unhighlightValidTargets(){
		foreach (GameObject go_cp in go_validCheckpoints){
			Destroy(go_cp);
		}
		go_validCheckpoints.Clear ();
	}
	
	//----------------------------------------------
	/// <summary>
    /// States of teleport usage.
    /// </summary>
	void m_guiState_0(){
		if(go_effectStartPos == null && go_effectEndPos == null){
			// While a demo teleport is left, a press on the icon is accepted whatever the stored
			// count is.
			if(b_teleportTutorial && i_demoTeleport > 0){
				if(Input.GetMouseButtonDown(0)) {
					if( r_teleportIcon.Contains(new Vector2(Input.mousePosition.x, Screen.height-Input.mousePosition.y))){
						i_state = 1;
						gameState.b_canTwistCam = false;
					}
				}
			}else{
				if(Input.GetMouseButtonDown(0)) {
					// Outside the demo, a press on the icon is accepted only if at least one
					// teleport is stored.
					if( r_teleportIcon.Contains(new Vector2(Input.mousePosition.x, Screen.height-Input.mousePosition.y)) && PlayerPrefs.GetInt("itemTeleport") > 0){
						i_state = 1;
						gameState.b_canTwistCam = false;
					}
				}
			}
		}
	}
	
	//----------------------------------------------
	void m_guiState_1(){
		//teleportIcon.
		GUI.DrawTexture(new Rect(	Input.mousePosition.x			-v2_symbolSize.x*1.5f, 
									Screen.height-Input.mousePosition.y-v2_symbolSize.y*0.5f, 
									v2_symbolSize.x, 
									v2_symbolSize.y), tex_bombSymbolUsing);
		
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(v3_mousePosCustom);
	
		Physics.Raycast(ray, out hit, Mathf.Infinity, i_layerRaycast);
		
		// The previous cube is restored before a new one is highlighted, so mat_save always
		// belongs to the cube that is currently highlighted.
		if (hit.collider != null && l_tagList.Contains(hit.collider.tag)){
			m_unhighlightCube();
			m_highlightCube(hit.transform.gameObject);
		} else {
			m_unhighlightCube();
		}
		
		// Releasing over a tagged cube moves on to state 2. Releasing anywhere else goes back to
		// state 0 and turns camera twisting back on, without spending anything.
		if(Input.GetMouseButtonUp(0)) {
			if(hit.collider != null && l_tagList.Contains(hit.collider.tag)){
				m_instantiateTPEStartPos(hit);
				go_cubeToTeleport	= hit.collider.gameObject;
				m_highlightValidTargets(go_cubeToTeleport.tag);
				m_playTeleportSoundInit();
				i_state = 2;
			}else{
				i_state = 0;
				gameState.b_canTwistCam = true;
			}
		}
	}
	
	//----------------------------------------------
	void m_guiState_2(){
		RaycastHit hit = new RaycastHit();
		// The dragged icon is not drawn in this state, so the ray uses the cursor position without
		// the offset.
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
	
		Physics.Raycast(ray, out hit, Mathf.Infinity, i_layerRaycast);
		
		// The click must hit a checkpoint that is not yet successful and not occupied, and whose
		// s_matchTag equals the tag of the chosen cube.
		if(Input.GetMouseButtonDown(0) && hit.collider != null && 
			hit.collider.GetComponent< _checkPoint >() != null && 
			!hit.collider.GetComponent< _checkPoint >().b_success && 
			hit.collider.GetComponent< _checkPoint >().s_matchTag == go_cubeToTeleport.tag && 
			!hit.collider.GetComponent< _checkPoint >().b_occupied){
				// The cube is placed at the exact position of the checkpoint.
				go_cubeToTeleport.transform.position	= hit.collider.transform.position;
				m_instantiateTPEEndPos(hit);
				
				m_killTPEStartPos();
				
				// The demo teleport is spent first. After that, the stored count goes down.
				if(b_teleportTutorial && i_demoTeleport > 0){
					i_demoTeleport--;
				}else{
					PlayerPrefs.SetInt("itemTeleport", PlayerPrefs.GetInt("itemTeleport")-1);	
				}
				
				go_cubeToTeleport = null;
				
				gameState.b_canTwistCam = true;
				i_state = 0;
				
				m_unhighlightCube();
				m_unhighlightValidTargets();
				
				m_playTeleportSoundEnd();
				
				apsalarEventCollection.apsalarLevelPortalUsed();
			
		}else if(Input.GetMouseButtonDown(0)) {
			// Any other click cancels the teleport without spending it, stops the start effect
			// from looping and removes the highlights.
			m_killTPEStartPos();
			
			go_cubeToTeleport = null;
			gameState.b_canTwistCam = true;
			i_state = 0;
			
			m_unhighlightCube();
			m_unhighlightValidTargets();
		}
	}
	
	//----------------------------------------------
	void m_calcRects(){
		// The icon is 7% of the screen height, placed at x = 0.7974 of the height. At a height of
		// 1080 that gives x 861.192, to the right of the bomb icon at 729.
		v2_symbolSize.x = Screen.height*0.07f;
		v2_symbolSize.y = Screen.height*0.07f;
		
		r_teleportIcon = new Rect(	Screen.height*0.09f*8.86f,
									Screen.height*0.03f,
									v2_symbolSize.x, 
									v2_symbolSize.y);
		
		r_teleportIconText = new Rect(	r_teleportIcon.x+v2_symbolSize.x*0.6f,
										Screen.height*0.05f,
										v2_symbolSize.x, 
										v2_symbolSize.y);
		
		// On narrow screens, the size becomes 9% of the height and x moves two icon widths to the
		// right. This is 1.5 widths further than the bomb icon's phone position.
		if(Screen.width < guiTextCollection.i_maxPhoneScreenWidth){
			v2_symbolSize.x = Screen.height*0.09f;
			v2_symbolSize.y = Screen.height*0.09f;
			
			r_teleportIcon = new Rect(	Screen.height*0.09f*8.86f+v2_symbolSize.x*2.0f,
										Screen.height*0.03f,
										v2_symbolSize.x, 
										v2_symbolSize.y);
			
			r_teleportIconText = new Rect(	r_teleportIcon.x+v2_symbolSize.x*0.6f,
											Screen.height*0.05f,
											v2_symbolSize.x, 
											v2_symbolSize.y);
		}
	}
	
	//----------------------------------------------
	void m_playTeleportSoundInit(){
		go_teleportInitInstance = Instantiate(go_teleportSoundInit, transform.position, Quaternion.identity) as GameObject;
	}
	
	//----------------------------------------------
	void m_playTeleportSoundEnd(){
		// The start sound instance is destroyed so that it stops when the end sound begins.
		Destroy(go_teleportInitInstance);
		Instantiate(go_teleportSoundEnd, transform.position, Quaternion.identity);
	}
}
