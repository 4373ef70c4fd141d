/*
 * Tracks whether a trigger volume holds an object whose tag equals s_matchTag, shows locked or
 * unlocked visuals, and plays success or fail sounds. OnTriggerStay stores the overlapping object,
 * FixedUpdate classifies it and clears it, and Update shows the result. When no overlap has been
 * recorded since the last check, the checkpoint resets to empty. Fireworks start once after
 * _gameState.b_gameWon is set.
 */
using UnityEngine;

public class _checkPoint : MonoBehaviour {
	public bool b_success = false, b_occupied = false;
	public Transform tr_checkpointRay;
	public string s_matchTag = string.Empty;
	public GameObject go_firework, go_checkpointMatch;
	public Transform tr_checkpointUnlocked, tr_checkpointLocked_1, tr_checkpointLocked_2;
	bool b_particlesFired = false;
	float f_turnSpeedLockedOuter = 1.0f, f_turnSpeedLockedInner = -1.0f;
	Color col_checkpoint;
	_gameState gameState;
	GameObject go_lastCollision;
	/// <summary>
	/// b_doOnce lets success or fail fire only once per arrival. It is re-armed while a "Player"
	/// object, or nothing, is overlapping.
	/// </summary>
	bool b_doOnce = false, b_itemMatch = false;
		
	// Use this for initialization
	void Start () {
		gameState = GameObject.Find("_gameState").GetComponent<_gameState>();
	}
	
	// Update is called once per frame
	void Update () {
		if(b_success) {
			tr_checkpointLocked_1.gameObject.SetActive(true);
			tr_checkpointLocked_2.gameObject.SetActive(true);
			tr_checkpointUnlocked.gameObject.SetActive(false);
			
			tr_checkpointLocked_1.Rotate(Vector3.up, Time.deltaTime * f_turnSpeedLockedInner);
			tr_checkpointLocked_2.Rotate(Vector3.up, Time.deltaTime * f_turnSpeedLockedOuter);
		} else {
			tr_checkpointLocked_1.gameObject.SetActive(false);
			tr_checkpointLocked_2.gameObject.SetActive(false);
			tr_checkpointUnlocked.gameObject.SetActive(true);
		}
	
		if(gameState.b_gameWon) {
			m_fireParticles();
		}
		
		// FixedUpdate sets b_itemMatch and this block consumes it, so one match effect spawns per
		// success, 1.9 units above the checkpoint.
		if(!gameState.b_gameWon && b_itemMatch) {
			Vector3 v3_matchEffectPos = transform.position;
			v3_matchEffectPos.y += 1.9f;
			Instantiate(go_checkpointMatch, v3_matchEffectPos, go_checkpointMatch.transform.rotation);
			b_itemMatch = false;
		}
	}
	
	void FixedUpdate() {
		if(go_lastCollision != null) {
			if(go_lastCollision.tag == s_matchTag && b_doOnce == true) {
				b_itemMatch = true;
				b_success = true;
				b_occupied = true;
				b_doOnce = false;
				if(GameObject.FindGameObjectWithTag("GameState").GetComponent<_gameState>().b_gameWon == false) {
					GameObject.Find("_audioCheckpointSuccess").GetComponent<AudioSource>().Play();
				}
				tr_checkpointRay.gameObject.SetActive(false);
			} else if(go_lastCollision.tag != "Player" && go_lastCollision.tag != s_matchTag && b_doOnce == true) {
				b_success = false;
				b_occupied = true;
				b_doOnce = false;
				GameObject.Find("_audioCheckpointFail").GetComponent<AudioSource>().Play();
				tr_checkpointRay.gameObject.SetActive(false);
			} else if(go_lastCollision.tag == "Player") {
				b_success = false;
				b_occupied = true;
				b_doOnce = true;
				tr_checkpointRay.gameObject.SetActive(false);
			}
			
			// Clearing the stored object means the next FixedUpdate without a fresh OnTriggerStay
			// takes the empty branch.
			go_lastCollision = null;
		} else {
			tr_checkpointRay.gameObject.SetActive(true);
			b_success = false;
			b_occupied = false;
			b_doOnce = true;
		}
	}
	
	void m_fireParticles() {
		// The flag makes sure the emitter is switched on only once.
		if(b_particlesFired == false) {
			b_particlesFired = true;
			go_firework.particleEmitter.emit = true;
		}
	}
	
	void OnTriggerStay(Collider collider) {
		go_lastCollision = collider.gameObject;
	}
}
