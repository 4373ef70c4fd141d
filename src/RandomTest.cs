/*
 * Prints a ten-sided roll, 1 to 10, on every frame the A key is held.
 */
using UnityEngine;

public class RandomTest : MonoBehaviour {

	void Update () {
		if(Input.GetKey (KeyCode.A)){
			print(CreateRandomValue.m_roll(10));
		}
	}
}
