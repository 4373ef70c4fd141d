/*
 * Each physics step, prints "TRAPPED" for a cube that is not on its target when it sits in a
 * corner of the level boundary. m_checkDirections casts 1.5-unit rays for each pairing of ±Z with
 * ±X. The cube counts as trapped if both rays of any one pair hit an object named "LevelBounds".
 */
using UnityEngine;

public class _cubeTrapDetection : MonoBehaviour {
	/// <summary>
	/// Rays start at the cube's center, so a boundary farther than 1.5 units away on either axis is
	/// not seen.
	/// </summary>
	float f_rayLenght = 1.500f;
	string s_targetLabel = "LevelBounds";
	
	void FixedUpdate () {
		if(gameObject.GetComponent<_cubeBehavior>().b_isOnTargetPosition == false) {
			if(m_checkDirections() == true) {
				print("TRAPPED");
			}
		}
	}
		
	bool m_checkDirections() {
		RaycastHit hit1, hit2;
		bool b_trapped = false;
		// Check both checks positive and negative directions on all planes.
		Physics.Raycast(transform.position, Vector3.forward, out hit1, f_rayLenght);
		Physics.Raycast(transform.position, Vector3.left, out hit2, f_rayLenght);
		if(hit1.collider != null && hit2.collider != null) {
			// Matches by object name, not by tag. One matching pair is enough, and later pairs
			// never clear the result.
			if(hit1.collider.name == s_targetLabel && hit2.collider.name == s_targetLabel) {
				b_trapped = true;
			}
		}
		
		Physics.Raycast(transform.position, Vector3.forward, out hit1, f_rayLenght);
		Physics.Raycast(transform.position, -Vector3.left, out hit2, f_rayLenght);
		if(hit1.collider != null && hit2.collider != null) {
			if(hit1.collider.name == s_targetLabel && hit2.collider.name == s_targetLabel) {
				b_trapped = true;
			}
		}
		
		Physics.Raycast(transform.position, -Vector3.forward, out hit1, f_rayLenght);
		Physics.Raycast(transform.position, Vector3.left, out hit2, f_rayLenght);
		if(hit1.collider != null && hit2.collider != null) {
			if(hit1.collider.name == s_targetLabel && hit2.collider.name == s_targetLabel) {
				b_trapped = true;
			}
		}
		
		Physics.Raycast(transform.position, -Vector3.forward, out hit1, f_rayLenght);
		Physics.Raycast(transform.position, -Vector3.left, out hit2, f_rayLenght);
		if(hit1.collider != null && hit2.collider != null) {
			if(hit1.collider.name == s_targetLabel && hit2.collider.name == s_targetLabel) {
				b_trapped = true;
			}
		}
		return b_trapped;
	}
}
