/*
 * Makes the cube hop once when the game state reports a won level. Update saves the current
 * position and rotation, then steps i_state through a 2-unit rise, a 90-degree spin about the
 * vertical axis and a descent, landing exactly at the saved position. b_hasJumped is only ever set
 * to true, so the hop runs once for each component.
 */
using UnityEngine;

public class cubeJumpingTwist : MonoBehaviour {

	private int		i_state;
	private bool 	b_hasJumped;
	private float 	f_twistAngleCurrent;
	
	private Vector3 	v3_cubePosition;
	private Quaternion 	q_rotation;
	
	private _gameState GameState;
	
	private float 	f_jumpHeight 	= 2f;
	private float 	f_twistAngle 	= 90f;
	private float	f_jumpSpeed		= 50f;
	private float 	f_twistSpeed 	= 500f;
	
	

	//---- Jump Routine ----------------------------------------------------
	void Start ()
	{
		GameState = GameObject.FindGameObjectWithTag("GameState").GetComponent<_gameState>();
	}
	
	void Update () 
	{
		// Start must already have found the object tagged GameState. b_hasJumped stops the
		// snapshot from being taken again on later won frames.
		if(GameState.b_gameWon && !b_hasJumped)
		{
			v3_cubePosition = transform.position;
			q_rotation 		= transform.rotation;
			i_state 		= 1;
			b_hasJumped 	= true;
		}
		
		switch(i_state)
		{
			case 1:
				m_jumpUp(); 
				break;
			case 2:
				m_twist(); 
				break;
			case 3:
				m_jumpDown(); 
				break;
		}
	}
	
	
	private void m_jumpUp()
	{
		Vector3 v3_pos = transform.position;
		v3_pos.y += Time.deltaTime * f_jumpSpeed;
		transform.position = v3_pos;
		
		if(transform.position.y >= v3_cubePosition.y + f_jumpHeight){
			i_state++;
		}
	}
	
	
	//---- make the cube twist a bit again before it jumps down ---------------------------------
	private void m_twist()
	{
		transform.Rotate(Vector3.up, Time.deltaTime * f_twistSpeed);
		f_twistAngleCurrent += Time.deltaTime * f_twistSpeed;
		
		if(f_twistAngleCurrent >= f_twistAngle){
			// Restoring the saved rotation drops the spin, which usually overshoots 90 degrees, so
			// the cube lands facing its original way.
			transform.rotation = q_rotation;
			i_state++;
		}
	}
	
	
	private void m_jumpDown()
	{
		Vector3 v3_pos = transform.position;
		v3_pos.y -= Time.deltaTime * f_jumpSpeed;
		transform.position = v3_pos;
		
		if(transform.position.y <= v3_cubePosition.y)
		{
			transform.position = v3_cubePosition;
			f_twistAngleCurrent = 0f;
			i_state = 0;
		}
	}
	
	
}
