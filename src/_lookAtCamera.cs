using UnityEngine;

/// <summary>
/// Turns the object to face the main camera about the vertical axis only.
/// </summary>
public class _lookAtCamera : MonoBehaviour {
	Vector3 v3_posOwn = Vector3.zero, v3_posCam = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		v3_posOwn = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		v3_posCam = Camera.main.transform.position;
		// The camera height is replaced by the object's start height so it never tilts up or down.
		v3_posCam.y = v3_posOwn.y;
		transform.LookAt(v3_posCam);
	}
	
}
