/*
 * Draws a blue editor gizmo, a small sphere inside a one-unit wire cube, to mark this object's
 * position.
 */
using UnityEngine;

public class enemieActionRndGizmo : MonoBehaviour {

    void OnDrawGizmos () {

        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(transform.position, 0.25f);
        Gizmos.DrawWireCube(transform.position, new Vector3(1f,1f,1f));

	}

}
