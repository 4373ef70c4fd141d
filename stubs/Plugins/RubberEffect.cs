// Stand-in for the RubberEffect mesh wobble asset: WakeUp marks the effect awake; nothing is drawn.
using UnityEngine;

public class RubberEffect : MonoBehaviour
{
	public bool awake;

	public void WakeUp()
	{
		awake = true;
	}
}
