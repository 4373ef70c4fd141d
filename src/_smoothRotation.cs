/*
 * Spins the object every frame about one local axis chosen in the inspector, at f_rotationSpeed
 * degrees per second.
 */
using UnityEngine;

public class _smoothRotation : MonoBehaviour {
	
	public rotationSence rotation = rotationSence.zAxis;
	[System.Serializable]
	public enum rotationSence{zAxis = 1, xAxis = 2, yAxis = 3};
	
	public float f_rotationSpeed = 1f;
	

	
	void Update () 
	{
		switch(rotation)
		{
			case rotationSence.zAxis:
				// Scaling by deltaTime keeps the turn rate independent of frame rate: a speed of
				// 90 turns a quarter circle per second.
				transform.Rotate (new Vector3(0,0,1), Time.deltaTime * f_rotationSpeed); 
				break;
				
			case rotationSence.xAxis:
				transform.Rotate (new Vector3(1,0,0), Time.deltaTime * f_rotationSpeed); 
				break;
			
			case rotationSence.yAxis:
				transform.Rotate (new Vector3(0,1,0), Time.deltaTime * f_rotationSpeed); 
				break;
		}
	}
}
