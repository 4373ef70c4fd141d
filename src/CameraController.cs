/*
 * Eases the camera back to its scene position at start and optionally turns it toward a smoothed
 * look point. After LevelComplete is called it moves the camera to a fixed end pose. Start saves
 * the scene pose, then offsets the camera so that LateUpdate can glide it back.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
    public bool b_lookAt = false;
    public Transform lookAt = null;

    /// <summary>
    /// Start overwrites this with the camera's world position in the scene, and LevelComplete
    /// copies it into currentCameraPosition.
    /// </summary>
    private Vector3 endCameraPosition = new Vector3(200, -200, 200);
    private Vector3 currentCameraPosition = new Vector3();
    private Vector3 lookAtCurrent = new Vector3();

    public float lookAtDamping = 2f, cameraMoveDamping = 2f;
    private bool levelComplete;

    void Start()
    {
        endCameraPosition = transform.position;
        currentCameraPosition = transform.localPosition;

        // Moves the camera by (100, 200, 0) after the target is saved, so the first frames show it
        // sliding back.
        transform.localPosition += new Vector3(100, 200, 0);
    }
    
    void LateUpdate()
    {
        // Position Changes
        if (!levelComplete)
            transform.localPosition = Vector3.Slerp(transform.localPosition, currentCameraPosition, Time.deltaTime * cameraMoveDamping);
        else
            transform.localPosition = Vector3.Slerp(transform.localPosition, endCameraPosition, Time.deltaTime * cameraMoveDamping);


        // Rotation Changes
        if (b_lookAt && !levelComplete)
        {
            if (lookAt != null && !levelComplete)
            {
                // Smoothing the look point, rather than aiming at lookAt directly, keeps the
                // rotation from snapping when the target jumps.
                lookAtCurrent = Vector3.Lerp(lookAtCurrent, lookAt.position, Time.deltaTime * lookAtDamping);
                transform.LookAt(lookAtCurrent);
            }
            else if (levelComplete)
            {
                lookAtCurrent = Vector3.Lerp(lookAtCurrent, Vector3.zero, Time.deltaTime * lookAtDamping);
                transform.LookAt(lookAtCurrent);
            }
        }
    }
    
    public void LevelComplete()
    {
        currentCameraPosition = endCameraPosition;
        levelComplete = true;
    }
}
