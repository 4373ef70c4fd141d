using UnityEngine;

public class _gizmoWireframe : MonoBehaviour {

	//--- creates a wireframe cube grid inside the editor to see parts not seen in the game ---
	private int i_widthHeight = 16;
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.gray;
		
		for (int x = 0; x < i_widthHeight; x++){
			for (int y = 0; y < i_widthHeight; y++){
				// Draws 16x16 unit cells centred on the origin: x runs from -7.5 to 7.5, z from
				// 7.5 to -7.5, at height 0.5.
				Gizmos.DrawWireCube(new Vector3(-7.5f + x, 0.5f, 7.5f - y), Vector3.one);
			}
		}
	}
}
