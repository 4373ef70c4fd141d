using UnityEngine;

public class DisableMeshRendererOnStart : MonoBehaviour {

	//---- removes a mesh which should be inivisible in the game but visible in editor -----
	void Awake () {
		// Removed in Awake, so the mesh never renders in play.
		Destroy(gameObject.GetComponent<MeshRenderer>());
		Destroy(gameObject.GetComponent<MeshFilter>());
	}
}
