/*
 * Turns this object between four orientations 90 degrees apart about the Y axis, chosen by
 * diagonal mouse drags. Drags are read only while _gameState.b_canTwistCam is set. m_swoosch steps
 * i_turnStatus from the drag, and m_twist eases the rotation every frame toward the matching
 * stored quaternion. Easing continues even while twisting is disabled.
 */
using UnityEngine;

public class _camTwister : MonoBehaviour {
	_gameState gameState;
	/// <summary>
	/// A one-based index into q_rotation that wraps in both directions: 4 + 1 becomes 1, and 1 − 1
	/// becomes 4.
	/// </summary>
	public int i_turnStatus = 1;
	float f_turnSpeed = 5.0f;
	Vector2 v2_oldMousePos = Vector2.zero;
	Quaternion[] q_rotation;
	
	// Use this for initialization
	void Start () {
		gameState = GameObject.Find("_gameState").GetComponent<_gameState>();
		q_rotation = new Quaternion[4];
		q_rotation[0] = transform.rotation;
		// The table is built by turning the object itself, which leaves it at the fourth
		// orientation. Because i_turnStatus starts at 1, m_twist then eases it back to
		// q_rotation[0].
		transform.Rotate(new Vector3(0, 90, 0));
		q_rotation[1] = transform.rotation;
		transform.Rotate(new Vector3(0, 90, 0));
		q_rotation[2] = transform.rotation;
		transform.Rotate(new Vector3(0, 90, 0));
		q_rotation[3] = transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		if(gameState.b_canTwistCam) {
			m_swoosch();
		}
		m_twist();
	}
	
	void m_swoosch() {
		if(Input.GetMouseButtonDown(0)) {
			v2_oldMousePos.x = (int)Input.mousePosition.x;
			v2_oldMousePos.y = (int)Input.mousePosition.y;
		}
		
		// Resetting on release means the next press sets a fresh drag origin.
		if(Input.GetMouseButtonUp(0)) {
			v2_oldMousePos.x = 0;
			v2_oldMousePos.y = 0;
		}
		
		if(Input.GetMouseButton(0)) {
			if(Input.mousePosition.x < Screen.width/2) {
				if(Input.mousePosition.x - v2_oldMousePos.x - (Input.mousePosition.y - v2_oldMousePos.y) >= Screen.width*0.3f) {
					v2_oldMousePos.x = (int)Input.mousePosition.x;
					v2_oldMousePos.y = (int)Input.mousePosition.y;
					
					i_turnStatus++;
					if(i_turnStatus > 4) {
						i_turnStatus = 1;
					}
				} else if(Input.mousePosition.x - v2_oldMousePos.x - (Input.mousePosition.y - v2_oldMousePos.y) <= -Screen.width*0.3f) {
					v2_oldMousePos.x = (int)Input.mousePosition.x;
					v2_oldMousePos.y = (int)Input.mousePosition.y;
					i_turnStatus--;
					if(i_turnStatus < 1) {
						i_turnStatus = 4;
					}
				}
			} else {
				if(Input.mousePosition.x - v2_oldMousePos.x + (Input.mousePosition.y - v2_oldMousePos.y) >= Screen.width*0.3f) {
					v2_oldMousePos.x = (int)Input.mousePosition.x;
					v2_oldMousePos.y = (int)Input.mousePosition.y;
					i_turnStatus++;
					if(i_turnStatus > 4) {
						i_turnStatus = 1;
					}
				} else if(Input.mousePosition.x - v2_oldMousePos.x + (Input.mousePosition.y - v2_oldMousePos.y) <= -Screen.width*0.3f) {
					v2_oldMousePos.x = (int)Input.mousePosition.x;
					v2_oldMousePos.y = (int)Input.mousePosition.y;
					i_turnStatus--;
					if(i_turnStatus < 1) {
						i_turnStatus = 4;
					}
				}
			}
		}
	}
		
	void m_twist() {
		switch(i_turnStatus) {
			case 1:
				// A factor of deltaTime × 5 closes about 8% of the remaining angle per frame at 60
				// fps.
				transform.rotation = Quaternion.Lerp(transform.rotation, q_rotation[0], Time.deltaTime * f_turnSpeed);
				break;
			case 2:
				transform.rotation = Quaternion.Lerp(transform.rotation, q_rotation[1], Time.deltaTime * f_turnSpeed);
				break;
			case 3:
				transform.rotation = Quaternion.Lerp(transform.rotation, q_rotation[2], Time.deltaTime * f_turnSpeed);
				break;
			case 4:
				transform.rotation = Quaternion.Lerp(transform.rotation, q_rotation[3], Time.deltaTime * f_turnSpeed);
				break;
		}
	}
}
