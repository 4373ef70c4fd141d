/*
 * Orbits the object around rotationCenter about the world up axis, speed degrees per second.
 */
using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour
{
    public Transform rotationCenter;
    public float speed = 30;
    /// <summary>
    /// Static, so all instances share it.
    /// </summary>
    public static bool rotating = true;


    void Update()
    {
        if (rotating)
        {
            transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
        }
    }
}
