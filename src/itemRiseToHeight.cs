/*
 * Raises its object at f_riseSpeed units per second until it reaches f_maxHeight above where it
 * started.
 */
using UnityEngine;

public class itemRiseToHeight : MonoBehaviour {

    public float f_riseSpeed = 5.0f;
    public float f_maxHeight = 2.5f;

	void Start () {

        // Turns the relative height into a world y, so after Start this field holds an absolute
        // height.
        f_maxHeight = transform.position.y + f_maxHeight;

	}

	void Update () {

        if (transform.position.y < f_maxHeight) {
            transform.Translate(Vector3.up * Time.deltaTime * f_riseSpeed);
        }

	}
}
