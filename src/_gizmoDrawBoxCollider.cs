using UnityEngine;

public class _gizmoDrawBoxCollider : MonoBehaviour {

	BoxCollider[] colliders;
	
	void Start()
	{
		// Filled only in Start. Outside play mode colliders stays null and nothing is drawn.
		colliders = gameObject.GetComponentsInChildren(typeof(BoxCollider)) as BoxCollider[];
	}
	
	//--- edits gizmos to represent the boxcollider correctly ---
	void OnDrawGizmos()
	{
		if(colliders == null){
			return;
		}
		
		Gizmos.color = Color.green;
		
		foreach(BoxCollider b in colliders){
			// Drawn at the world bounds' centre and size.
			Gizmos.DrawWireCube(b.bounds.center, b.bounds.size);
		}
	}
}
