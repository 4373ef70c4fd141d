/*
 * Destroys its game object once f_seconds of accumulated frame time have passed.
 */
using UnityEngine;

public class destroyAfterSeconds : MonoBehaviour {

	private float f_time;
	public float f_seconds = 1f;
	
	void Update () {
		f_time += Time.deltaTime;
		
		if(f_time >= f_seconds)
		{
			Destroy(gameObject);
		}
	}
	
}
