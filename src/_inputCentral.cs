using UnityEngine;

/// <summary>
/// Turns arrow keys into board directions according to the camera turn, and throttles repeated
/// input while a key is held.
/// </summary>
public class _inputCentral : MonoBehaviour {

	private _cubeBehavior[] player_cubes;
	private _gameState gameState;
	private _camTwister camTwist;
	
	public bool b_noCubeMoving = true;
	[HideInInspector] public bool b_gotInput;
	
	private float f_delayWaitTime = 0.5f; 	// time until player can reach maximum speed
	private float f_delayTimer;
	private float f_delayLong 	  = 0.03f; 	// max time until cube moves
	private float f_delayShort	  = 0.03f;
	private float f_time;
	private float f_inputDelay;				
	
	
	void Start () {
		player_cubes = FindObjectsOfType(typeof(_cubeBehavior)) as _cubeBehavior[];
		gameState = GameObject.Find("_gameState").GetComponent<_gameState>();
		camTwist = FindObjectOfType(typeof(_camTwister)) as _camTwister;
	}
	
	void Update () {
		//---- check if any cube is moving, if we can revert the game and where we are in the 4 cam - user view sense (cubes input checks to find out closest cube to touch input + touch direction) ---
		m_checkIfAnyCubeIsMoving();
		
		
		// R reverts the last push, with the same rules as any other revert request.
		if(Input.GetKeyDown(KeyCode.R)){gameState.m_revertLastPush();}
		
		// Time since the last accepted input, compared against f_inputDelay.
		f_time += Time.deltaTime;
		//---- input on shortest side (array set)
		if(camTwist.i_turnStatus == 1){
			if(Input.GetKey (KeyCode.RightArrow)){TouchDirection(_cubeBehavior.listDirection.right);}
			else if(Input.GetKey (KeyCode.LeftArrow)){TouchDirection(_cubeBehavior.listDirection.left);}
			else if(Input.GetKey (KeyCode.UpArrow)){TouchDirection(_cubeBehavior.listDirection.up);}
			else if(Input.GetKey (KeyCode.DownArrow)){TouchDirection(_cubeBehavior.listDirection.down);}
		}
		//---- input after camera turn left (array set)
		if(camTwist.i_turnStatus == 2){
			if(Input.GetKey (KeyCode.RightArrow)){TouchDirection(_cubeBehavior.listDirection.down);}
			else if(Input.GetKey (KeyCode.LeftArrow)){TouchDirection(_cubeBehavior.listDirection.up);}
			else if(Input.GetKey (KeyCode.UpArrow)){TouchDirection(_cubeBehavior.listDirection.right);}
			else if(Input.GetKey (KeyCode.DownArrow)){TouchDirection(_cubeBehavior.listDirection.left);}
		}
		//---- input after camera turn 180 degress (array set)	
		if(camTwist.i_turnStatus == 3){
			if(Input.GetKey (KeyCode.RightArrow)){TouchDirection(_cubeBehavior.listDirection.left);}
			else if(Input.GetKey (KeyCode.LeftArrow)){TouchDirection(_cubeBehavior.listDirection.right);}
			else if(Input.GetKey (KeyCode.UpArrow)){TouchDirection(_cubeBehavior.listDirection.down);}
			else if(Input.GetKey (KeyCode.DownArrow)){TouchDirection(_cubeBehavior.listDirection.up);}
		}
		//---- input after camera turn right (array set)
		if(camTwist.i_turnStatus == 4){
			if(Input.GetKey (KeyCode.RightArrow)){TouchDirection(_cubeBehavior.listDirection.up);}
			else if(Input.GetKey (KeyCode.LeftArrow)){TouchDirection(_cubeBehavior.listDirection.down);}
			else if(Input.GetKey (KeyCode.UpArrow)){TouchDirection(_cubeBehavior.listDirection.left);}
			else if(Input.GetKey (KeyCode.DownArrow)){TouchDirection(_cubeBehavior.listDirection.right);}
		}
		
		
		
		//---- counts up time keyboard / finger input to give the movement a smooth start (only on continuous direction) -----
		if(b_gotInput){
			f_delayTimer += Time.deltaTime;
			
			if(f_delayTimer >= f_delayWaitTime){
				f_inputDelay = f_delayShort;
			}
		}
		else{
			f_delayTimer = 0;
			f_inputDelay = f_delayLong;
		}
	}
	
	
	//---- is resetted at the end of frame to become boolean again -----
	void LateUpdate()
	{
		b_gotInput = false;
	}
	
	
	//---- to prevent multi touch problems through checking cube.b_revertDone -----
	void m_checkIfAnyCubeIsMoving()
	{
		// Stops at the first cube that is moving or still reverting. With no cubes b_noCubeMoving
		// keeps its previous value.
		foreach(_cubeBehavior p in player_cubes)
		{
			if(p.b_isMoving || !p.b_revertDone)
			{
				b_noCubeMoving = false;
				break;
			}
			else
			{
				b_noCubeMoving = true;
			}
		}
	}
	
	//---- parse controles to player cubes which are curently the closest ----
	public 	void TouchDirection(_cubeBehavior.listDirection dir)
	{	
		// This is set even when control is locked, so a held key still advances the delay ramp.
		b_gotInput = true; //---- set boolean going to false at the end of frame (LateUpdate();) become a boolean base for continuous direction input
		
		//---- input can only be used if the game is running or countdown ended
		if(gameState.b_canControll && gameState.f_winWaitCurrent == 0f)
		{
			// The first accepted input starts the level clock.
			if(!gameState.b_firstClickDone){
				gameState.b_firstClickDone = true;
			}
			
			if(f_time >= f_inputDelay)
			{
				if(b_noCubeMoving)
				{
					if(player_cubes != null && player_cubes.Length > 0)
					{
						// Every idle cube gets the same direction. A cube that already has a
						// pending direction keeps it.
						for(int i = 0; i < player_cubes.Length; i++)
						{
							if(player_cubes[i].direction == _cubeBehavior.listDirection.none)
							{
								player_cubes[i].direction = dir;
							}
						}
					}
				}
				
				
				// Reset even when cubes are still moving, so held input keeps waiting out the
				// delay.
				f_time = 0; //---- reset time for delay timer -----
			}
		}
		
	}

}
