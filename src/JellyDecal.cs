/*
 * Fades a decal's material alpha toward zero on each unpaused frame and destroys the object once
 * alpha drops below 0.05. Lerp toward zero makes the fade slow down as alpha shrinks.
 */
using UnityEngine;

public class JellyDecal : MonoBehaviour {

	private _gameState GameState;
	
	private float alphaDamping = 1f;
	private float tint 		   = 1f;
	
	void Start () 
	{
		tint = renderer.material.GetColor("_Color").a;
	
		GameState = GameObject.FindGameObjectWithTag("GameState").GetComponent<_gameState>();
	}
	
	
	void Update () 
	{
		if(!GameState.b_gamePaused){
			tint = Mathf.Lerp(tint, 0f, Time.deltaTime * alphaDamping);
		
			Color c = renderer.material.GetColor("_Color");
			renderer.material.SetColor("_Color", new Color(c.r, c.g, c.b, tint)); 
		
			if(tint < 0.05f){
				Destroy(gameObject);
			}
		}
	}
}
