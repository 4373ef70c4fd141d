/*
 * Shows a game-over dialog once the tagged game state reports b_gameOver. On that first pass it
 * fixes target sizes, spawns a sound and reports the failure. Every later pass grows the banner
 * and two buttons toward their targets around the screen centre. Home loads the menu scene and
 * replay reloads the current one, each after a button sound and a half-second wait.
 */
using UnityEngine;
using System.Collections;

public class guiLooserRequester : MonoBehaviour
{
	public GUISkin guiSkin;
	public Texture2D tex_textDialog;
	public Texture2D tex_butReplay;
	public Texture2D tex_butHome;
	public GameObject go_looserSound; 
	private _gameState gameState;
	private bool b_initRequester;
	private Vector2 v2_elRequesterSize = Vector2.zero;
	private Vector2 v2_elRequesterSizeTarget;
	private Vector2 v2_elTextSize = Vector2.zero;
	private Vector2 v2_elTextSizeTarget;
	private Vector2 v2_butSize = Vector2.zero;
	private Vector2 v2_butSizeTarget;
	private Rect r_elTextLooser;
	private Rect r_elRequester;
	private Rect r_butReplay;
	private Rect r_butHome;
	private float f_scaleSpeed = 2f;

	void Start()
	{
		gameState = GameObject.FindGameObjectWithTag("GameState").GetComponent<_gameState>();
	}
	void OnGUI()
	{
		GUI.skin=guiSkin;
		
		// b_initRequester makes this setup run only once per instance, so the sound and the event
		// fire only once.
		if(gameState.b_gameOver && !b_initRequester)
		{	
			b_initRequester=true;
			
			m_calcSize();
			
			Instantiate(go_looserSound,transform.position,Quaternion.identity);
			apsalarEventCollection.apsalarLevelFailed();
		}
		
		if(b_initRequester)
		{
			m_scaleUp();
			m_calcRects();
			GUI.DrawTexture(r_elTextLooser,tex_textDialog);
			
			if(GUI.Button(r_butHome,tex_butHome))
			{
				StartCoroutine(loadLevel("02_menues",1));
			}
			if(GUI.Button(r_butReplay,tex_butReplay))
			{
				StartCoroutine(loadLevel(Application.loadedLevelName,1));
				
			}
		}
	}
	void m_scaleUp()
	{
		// A lerp factor of 2 times deltaTime closes that fraction of the remaining gap each frame,
		// about 3.3% at 60 fps. Sizes therefore approach their targets gradually rather than at a
		// fixed end time.
		v2_elTextSize=Vector2.Lerp(v2_elTextSize,v2_elTextSizeTarget,f_scaleSpeed*Time.deltaTime);
		v2_elRequesterSize=Vector2.Lerp(v2_elRequesterSize,v2_elRequesterSizeTarget,f_scaleSpeed*Time.deltaTime);
		v2_butSize=Vector2.Lerp(v2_butSize,v2_butSizeTarget,f_scaleSpeed*Time.deltaTime);
	}
	void m_calcRects()
	{
		r_elRequester=new Rect(Screen.width*0.5f-v2_elRequesterSize.x*0.5f,Screen.height*0.5f-v2_elRequesterSize.y*0.5f,v2_elRequesterSize.x,v2_elRequesterSize.y);
		r_elTextLooser=new Rect(Screen.width*0.5f-v2_elTextSize.x*0.5f,r_elRequester.y,v2_elTextSize.x,v2_elTextSize.y);
		// Buttons sit half a button width to either side of centre, with their tops at the
		// requester's vertical centre. r_elRequester only serves to place the other elements.
		r_butReplay=new Rect(Screen.width*0.5f+0.5f*v2_butSize.x,r_elRequester.center.y,v2_butSize.x,v2_butSize.y);
		r_butHome=new Rect(Screen.width*0.5f-1.5f*v2_butSize.x,r_elRequester.center.y,v2_butSize.x,v2_butSize.y);
	}
	void m_calcSize()
	{
		v2_elRequesterSizeTarget=new Vector2(Screen.height*0.5f*1.6f,Screen.height*0.5f);
		v2_elTextSizeTarget=new Vector2(v2_elRequesterSizeTarget.x*1.5f,v2_elRequesterSizeTarget.x*0.18f*1.5f);
		v2_butSizeTarget=new Vector2(v2_elRequesterSizeTarget.x*0.25f,v2_elRequesterSizeTarget.x*0.25f);
	}
	
	IEnumerator loadLevel(string s_levelName,int i_soundNo)
	{
		if(i_soundNo == 1)
		{
			GameObject.Find("_buttonSoundType_1").GetComponent<AudioSource>().Play();
			
		}else if(i_soundNo == 2)
		{
			GameObject.Find("_buttonSoundType_2").GetComponent<AudioSource>().Play();
		}
		
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(s_levelName);
		
	}
}
