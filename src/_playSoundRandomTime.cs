/*
 * Plays this AudioSource again and again, with a random wait of f_timeMin to f_timeMax seconds
 * before each play. Update starts a new wait only after the previous coroutine has played, so only
 * one wait runs at a time.
 */
using UnityEngine;
using System.Collections;

public class _playSoundRandomTime : MonoBehaviour {
	AudioSource speaker;
	public float f_timeMin = 1.5f, f_timeMax = 3.0f;
	bool b_coroutineEnded = true;
	
	// Use this for initialization
	void Start () {
		speaker = gameObject.GetComponent<AudioSource>();
		speaker.playOnAwake = false;
		speaker.loop = false;
		speaker.mute = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(b_coroutineEnded) {
			StartCoroutine(playSound());
		}
		// Cleared every frame, so only the coroutine setting it back to true allows the next
		// start.
		b_coroutineEnded = false;
	}
	
	IEnumerator playSound(){
		yield return new WaitForSeconds(Random.Range(f_timeMin, f_timeMax));
		speaker.Play();
		b_coroutineEnded = true;
	}
}
