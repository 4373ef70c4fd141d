/*
 * Plays a one-shot hop that m_initJump starts. The cube rises by f_jumpHeight, then spins about
 * the vertical axis until 45 degrees have accumulated, then snaps back to its saved rotation, then
 * drops and lands exactly on its saved position. Update drives these phases through i_state: 1 is
 * up, 2 is twist, 3 is down and 0 is idle. During the hop a separate box collider sits at height
 * 0.5 under the cube and is destroyed on landing.
 */
using UnityEngine;

public class cubeJump : MonoBehaviour {

	private int 		i_state;
	private float 		f_twistAngleCurrent;
	
	private Vector3 	v3_cubePosition;
	private Quaternion	q_rotation;
	
	private GameObject 	go_collider;
	
	private float 		f_jumpHeight 	= 1f;
	private float 		f_jumpSpeed 	= 25f;
	private float 		f_twistAngle 	= 45f;
	private float 		f_twistSpeed 	= 500f;
	
	

	//---- Jump Routine ----------------------------------------------------
	void Update () 
	{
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
	
	
	
	//---- create a box collider below the cube to prevent clicking on it while its jumping ----------------
	private void m_createCollider()
	{
		Vector3 v3_pos 	= transform.position;
				v3_pos.y = 0.5f;
		
		go_collider = new GameObject("HelpCollider");
		go_collider.AddComponent<BoxCollider>();
		go_collider.transform.position = v3_pos;
		
	}
	private void m_deleteCollider()
	{
		Destroy(go_collider);
	}
	
	
	
	
	//---- Jump Routine ---------------------------------------------------------------------------
	
	
	public void m_initJump()
	{
		m_createCollider();
		
		v3_cubePosition = transform.position;
		q_rotation 		= transform.rotation;
		f_twistAngleCurrent = 0;
		i_state 		= 1;
	}
	
	private void m_jumpUp()
	{
		Vector3 v3_pos = transform.position;
		v3_pos.y += Time.deltaTime * f_jumpSpeed;
		transform.position = v3_pos;
		
		// At speed 25 and 60 frames per second each step is about 0.42, so the rise takes three
		// frames and overshoots to about 1.25.
		if(transform.position.y >= v3_cubePosition.y + f_jumpHeight){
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
			// Snapping to the saved position removes the overshoot left by the last downward step.
			transform.position = v3_cubePosition;
			i_state = 0;
			m_deleteCollider();
		}
	}
	
	
	//---- make the cube twist a bit again before it jumps down ---------------------------------
	private void m_twist()
	{
		transform.Rotate(Vector3.up, Time.deltaTime * f_twistSpeed);
		f_twistAngleCurrent += Time.deltaTime * f_twistSpeed;
	
		if(f_twistAngleCurrent >= f_twistAngle){
			transform.rotation = q_rotation;
			i_state++;
		}
	}
	
}
