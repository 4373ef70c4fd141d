/*
 * Loads s_levelToLoad once f_waitTime seconds have passed since this scene loaded, checking every
 * frame.
 */
using UnityEngine;

public class _splashWaitForSeconds : MonoBehaviour {

    public float f_waitTime = 7.0f;
    public string s_levelToLoad = "02_menues";

    void Update () {

        if (Time.timeSinceLevelLoad >= f_waitTime) {
            Application.LoadLevel(s_levelToLoad);
        }

    }
}
