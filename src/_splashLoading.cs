/*
 * Turns its object by -30 degrees about z every 0.3 seconds, with one coroutine at a time, so a
 * full turn takes twelve steps.
 */
using UnityEngine;
using System.Collections;

public class _splashLoading : MonoBehaviour {

    float f_turnRad = -30.0f;
    bool b_do = true;

	void Update () {

        if (b_do) {
            StartCoroutine(turn());
        }

        b_do = false;

	}

    IEnumerator turn () {
        yield return new WaitForSeconds(0.3f);
        transform.Rotate(new Vector3(0.0f, 0.0f, f_turnRad));
        b_do = true;
    }

}
