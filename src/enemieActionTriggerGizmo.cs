using UnityEngine;

/// <summary>
/// Editor marker drawing the collider bounds in red.
/// </summary>
public class enemieActionTriggerGizmo : MonoBehaviour {

    void OnDrawGizmos () {

        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position, 0.25f);
        Gizmos.DrawWireCube(transform.position, new Vector3(transform.collider.bounds.size.x, transform.collider.bounds.size.y, transform.collider.bounds.size.z));

	}
}
