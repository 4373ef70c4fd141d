using UnityEngine;

public class _duplicateMaterial : MonoBehaviour {

	//---- duplicate material to prevent altering all cubes color when altering color of one material -------
	private Material ownMaterial;
	
	void Start () {
		ownMaterial = new Material("ownMat");
		// Unity's renderer.material returns a copy for this renderer, so colour changes stay on
		// this object.
		ownMaterial = renderer.material;
		renderer.material = ownMaterial; 
	}
}
