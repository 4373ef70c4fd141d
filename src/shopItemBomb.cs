/*
 * Draws a bomb counter in OnGUI and lets the player press the icon, drag it and release it over an
 * object tagged "Bombable" on layer 11 to destroy that object. The stock is stored in the
 * PlayerPrefs key "itemBomb", and tutorial mode adds one demo bomb that is spent first. While a
 * drag is in progress, camera twisting in _gameState is switched off. The object under the dragged
 * icon has all its materials swapped for the highlight material, and the saved array is written
 * back when the cursor leaves. On release, m_useBomb casts the same ray, spawns the effect and
 * sound, destroys the target and takes one bomb from the stock.
 */
using UnityEngine;

/// <summary>
/// Bombs will destroy cubes, when dragged to them ingame.
/// </summary>
public class shopItemBomb : MonoBehaviour {
	
	//Public
	public bool		   b_bombTutorial			= false;
	public GUISkin     guiSkin;
	public Texture2D   tex_bombSymbol;
	public Texture2D   tex_bombSymbolUsing;
	public GameObject  go_fx_BombEffect;
	public Material	   mat_highlight = null;
	public GameObject  go_bombSound;
	
	//Private
	private bool 	   b_bombInUse 				= false;
	/// <summary>
	/// In tutorial mode this is added to the displayed count, and it is used up before the stored
	/// bombs.
	/// </summary>
	private int		   i_demoBomb				= 1;
	/// <summary>
	/// Rebuilt on every OnGUI call from the screen height in m_calcRects.
	/// </summary>
	private Vector2	   v2_symbolSize 			= Vector2.zero;
	private Rect	   r_bombIcon;
	private Rect	   r_bombIconDynamic;
	private Rect	   r_bombIconText;
	private string     s_tag                    = "Bombable";
	private GameObject go_lastBombable			= null;
	/// <summary>
	/// Holds the original materials of go_lastBombable, which are restored when the highlight moves
	/// away.
	/// </summary>
	private Material[] mat_bombableSave			= null;
	private _gameState gameState;
	/// <summary>
	/// This is the mouse position shifted left by one icon width. m_dragBomb draws the icon from
	/// x-1.5w to x-0.5w, which puts its centre at x-w, so the ray aims at the dragged icon rather
	/// than at the cursor.
	/// </summary>
	private Vector3    v3_mousePosCustom 		= Vector3.zero;
	/// <summary>
	/// Bit mask that selects only layer 11 (the value 2048).
	/// </summary>
	private int 	   i_layerRaycast 			= 1<<11;
	
	//----------------------------------------------
	/// <summary>
    /// Use this for initialization.
    /// </summary>
	void Start () {
		gameState 			= GameObject.Find("_gameState").GetComponent<_gameState>();
		
		// The -1 default detects a missing key, which is then created with the value 0.
		if(PlayerPrefs.GetInt("itemBomb", -1) == -1){
			PlayerPrefs.SetInt ("itemBomb", 0);
		}
	}
	
	//----------------------------------------------
	/// <summary>
    /// Draws the bomb icon and handles dragging a bomb.
    /// </summary>
	void OnGUI () {
		
		// While the game is over or paused, nothing is drawn and no drag can start or end.
		if(!gameState.b_gameOver && !gameState.b_gamePaused){
			GUI.skin				= guiSkin;
		
			//hide gui if paused
			if(!gameState.b_gamePaused){
				
				m_calcRects();
				
				v3_mousePosCustom.x = Input.mousePosition.x-v2_symbolSize.x*1.0f;
				v3_mousePosCustom.y = Input.mousePosition.y;
				v3_mousePosCustom.z = 0;
				
				// The font size is half the icon height, truncated. For example, a screen height
				// of 1080 gives an icon of 75.6 and a font size of 37.
				guiSkin.label.fontSize	= (int)(r_bombIcon.height*0.5f);
				
				//draw gui icon
				GUI.DrawTexture(r_bombIcon, tex_bombSymbol);
				
				//bomb counting
				if(!b_bombTutorial){
					GUI.Label (r_bombIconText, "x"+PlayerPrefs.GetInt("itemBomb").ToString ());
				}else{
					GUI.Label (r_bombIconText, "x"+(PlayerPrefs.GetInt("itemBomb")+i_demoBomb).ToString());
				}
				
				//------------------------------------------------------
				if(!b_bombTutorial && Input.GetMouseButtonDown(0)){
					// GUI rects use a top-left origin and Input.mousePosition uses a bottom-left
					// origin, so y is flipped before the hit test.
					if( r_bombIcon.Contains(new Vector2(Input.mousePosition.x, Screen.height-Input.mousePosition.y)) && 
						PlayerPrefs.GetInt("itemBomb") > 0){
						gameState.b_canTwistCam = false;
						b_bombInUse = true;
					}
				}else if(b_bombTutorial && Input.GetMouseButtonDown(0)){
					// In the tutorial, a press is accepted while the stock plus the remaining demo
					// bomb is above 0.
					if( r_bombIcon.Contains(new Vector2(Input.mousePosition.x, Screen.height-Input.mousePosition.y)) && 
						PlayerPrefs.GetInt("itemBomb")+i_demoBomb > 0){
						gameState.b_canTwistCam = false;
						b_bombInUse = true;
					}
				}
				
				// Any release ends the drag and turns camera twisting back on. A bomb is only
				// spent if m_useBomb hits a bombable object.
				if(Input.GetMouseButtonUp(0) && b_bombInUse){
					m_useBomb();
					gameState.b_canTwistCam = true;
					b_bombInUse = false;
				}
				
				//------------------------------------------------------
				if(b_bombInUse){
					m_dragBomb();
					m_highlightBombable();
				}
			}
		}
	}
	
	//----------------------------------------------
	void m_highlightBombable(){
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(v3_mousePosCustom);
	
		// The return value is ignored. On a miss, hit keeps a null collider, and that case is
		// checked below.
		Physics.Raycast(ray, out hit, Mathf.Infinity, i_layerRaycast);
		
		if (hit.collider != null){
			if(hit.collider.tag == s_tag && hit.collider.gameObject){
				// The previous highlight is restored first, so if the cursor stays on the same
				// object, that object is restored and highlighted again on each call.
				if(go_lastBombable != null){
					go_lastBombable.renderer.materials = mat_bombableSave;
					go_lastBombable = null;
				}
				if(!hit.collider.renderer.material.ToString().Contains(mat_highlight.name)){
					go_lastBombable = hit.collider.gameObject;
					// The original materials are saved slot by slot, and every slot is replaced by
					// mat_highlight.
					mat_bombableSave = new Material[go_lastBombable.renderer.materials.Length];
					Material[] mats = new Material[go_lastBombable.renderer.materials.Length];
					
					for(int i=0; i<go_lastBombable.renderer.materials.Length; i++){
						mat_bombableSave[i] = go_lastBombable.renderer.materials[i];
						
						mats[i] = mat_highlight;
					}
					hit.collider.renderer.materials = mats;
				}
			}else{
				// The cursor is over something that cannot be bombed, so the last highlight is
				// undone.
				if(go_lastBombable != null){
					go_lastBombable.renderer.materials = mat_bombableSave;
					go_lastBombable = null;
				}
			}
		}else{
			if(go_lastBombable != null){
				go_lastBombable.renderer.materials = mat_bombableSave;
				go_lastBombable = null;
			}
		}
	}
	
	//----------------------------------------------
	void m_dragBomb(){
		GUI.DrawTexture(new Rect(	Input.mousePosition.x			-v2_symbolSize.x*1.5f, 
									Screen.height-Input.mousePosition.y-v2_symbolSize.y*0.5f, 
									v2_symbolSize.x, 
									v2_symbolSize.y), tex_bombSymbolUsing);
	}
	
	//----------------------------------------------
	void m_useBomb(){
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(v3_mousePosCustom);
	
		Physics.Raycast(ray, out hit, Mathf.Infinity, i_layerRaycast);
		
		if (hit.collider != null){
			if(hit.collider.tag == s_tag) {
				Vector3 destroyedPos = hit.collider.transform.position;
				// The effect is spawned half a unit below the centre of the destroyed object.
				destroyedPos.y -= 0.5f;
				
				//instantiate bomb effect
				Instantiate(go_fx_BombEffect, destroyedPos, go_fx_BombEffect.transform.rotation);
				//destroy target
				Destroy(hit.collider.gameObject);
				
				//ingame: remove a bomb
				if(b_bombTutorial && i_demoBomb > 0){
					i_demoBomb--;
				}else{
					PlayerPrefs.SetInt("itemBomb", PlayerPrefs.GetInt("itemBomb")-1);	
				}
				m_playBombSound();
				
				apsalarEventCollection.apsalarLevelBombUsed();
			}	
		}
	}
	
	//----------------------------------------------
	void m_calcRects(){
		// The icon is 7% of the screen height. For example, at a height of 1080 the size is 75.6,
		// the icon sits at x 729 and y 32.4, and the count label sits at x 774.36 and y 54.
		v2_symbolSize.x = Screen.height*0.07f;
		v2_symbolSize.y = Screen.height*0.07f;
		
		r_bombIcon = new Rect(Screen.height*0.09f*7.5f,
							Screen.height*0.03f,
							v2_symbolSize.x, 
							v2_symbolSize.y);
		
		r_bombIconText = new Rect(	r_bombIcon.x+v2_symbolSize.x*0.6f,
							Screen.height*0.05f,
							v2_symbolSize.x, 
							v2_symbolSize.y);
		
		// When the screen is narrower than the phone width threshold in guiTextCollection, the
		// icon grows to 9% of the height and is placed at 0.7974 of the height plus half an icon
		// width.
		if(Screen.width < guiTextCollection.i_maxPhoneScreenWidth){
			v2_symbolSize.x = Screen.height*0.09f;
			v2_symbolSize.y = Screen.height*0.09f;
			
			r_bombIcon = new Rect(Screen.height*0.09f*8.86f+v2_symbolSize.x*0.5f,
							Screen.height*0.03f,
							v2_symbolSize.x, 
							v2_symbolSize.y);
			
			r_bombIconText = new Rect(	r_bombIcon.x+v2_symbolSize.x*0.6f,
							Screen.height*0.05f,
							v2_symbolSize.x, 
							v2_symbolSize.y);
		}
	}
	
	//----------------------------------------------
	void m_playBombSound(){
		Instantiate(go_bombSound, transform.position, Quaternion.identity);
	}
}
