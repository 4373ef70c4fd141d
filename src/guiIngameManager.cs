using UnityEngine;

/// <summary>
/// Holds only the index of the active menu for other scripts to read.
/// </summary>
public class guiIngameManager : MonoBehaviour {

	//Status Variables for Menu Handling
	public int i_activeMenu = 1;
	
}
