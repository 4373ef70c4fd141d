/*
 * Calls _gameState.m_addOneRevert whenever anything enters this trigger. Only an entrant whose
 * name contains "cube" also spawns the destruction and collect effects and removes this object.
 */
using UnityEngine;

public class _collectableTrigger : MonoBehaviour {
	public GameObject go_boxDestruction, go_collectableEffect;
	
	void OnTriggerEnter(Collider collisionObject) {
		GameObject.Find("_gameState").GetComponent<_gameState>().m_addOneRevert();
		if(collisionObject.name.Contains("cube")) {
			Instantiate(go_boxDestruction, new Vector3(transform.position.x, transform.position.y - 0.5f, transform.position.z), go_boxDestruction.transform.rotation);
			Instantiate(go_collectableEffect, new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), go_collectableEffect.transform.rotation);
			Destroy(gameObject);
		}
	}
}
