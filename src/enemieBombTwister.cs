/*
 * Spins its object about its local up axis at 100 degrees per second.
 */
using UnityEngine;

public class enemieBombTwister : MonoBehaviour {

    private float f_twistingSpeed = 100.0f;
	
	void Update () {

        transform.Rotate(Vector3.up * Time.deltaTime * f_twistingSpeed);

	}
}
