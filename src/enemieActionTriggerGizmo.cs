/*
 * Draws a red editor gizmo: a small sphere and a wire box the size of this object's collider
 * bounds.
 */
using UnityEngine;

public class enemieActionTriggerGizmo : MonoBehaviour {

    void OnDrawGizmos () {

        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position, 0.25f);
        Gizmos.DrawWireCube(transform.position, transform.collider.bounds.size);

	}
}
