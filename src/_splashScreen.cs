/*
 * Fades the object's material in from alpha 0 at f_speedIn per second and turns round at full
 * opacity. It then fades out at f_speedOut and loads "01_gameTitleScreen". With the defaults the
 * fade-in takes about 1.96 s and the fade-out 1 s.
 */
using UnityEngine;

public class _splashScreen : MonoBehaviour {

    bool b_otherDirection = false;
    public float f_speedIn = 0.51f;
    public float f_speedOut = 1.0f;

    void Start() {

        Color c = renderer.material.color;
        c.a = 0.0f;
        renderer.material.color = c;
    }

    void Update() {

        if (b_otherDirection == false) {
            Color c = renderer.material.color;
            c.a += Time.deltaTime * f_speedIn;
            renderer.material.color = c;
        }
        else {
            Color c = renderer.material.color;
            c.a -= Time.deltaTime * f_speedOut;
            renderer.material.color = c;
        }

        if (renderer.material.color.a >= 1) {
            b_otherDirection = true;
        }
        if (renderer.material.color.a <= 0) {
            Application.LoadLevel("01_gameTitleScreen");
        }
    }

}
