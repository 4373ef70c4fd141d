/*
 * Repaints cubes that enter its trigger to the station's colour. The colour is held in the cube's
 * tag, so the station retags the cube, swaps in mat_newColor and spawns a particle effect and a
 * sound. A cube that already has the station's colour, or any object without one of the four cube
 * tags, is left alone.
 */
using UnityEngine;

public class cubePaintingStation : MonoBehaviour {

    public Material mat_newColor;
    public GameObject go_repaintParticleEffect;
    public GameObject go_paintStationSound;

    /// <summary>
    /// The explicit values 1 to 4 are what the switch in OnTriggerEnter matches, so adding a colour
    /// needs both a new value and a new case.
    /// </summary>
    public enum paintColors { paintOrange = 1, paintBlue = 2, paintGreen = 3, paintRed = 4 };
    public paintColors paintColor = paintColors.paintBlue;

    void OnTriggerEnter (Collider other) {

        GameObject go_paintTarget = other.gameObject;

        switch ((int)paintColor) {

            case 1: if (go_paintTarget.tag == "CubeBlue" || go_paintTarget.tag == "CubeGreen" || go_paintTarget.tag == "CubeRed") {
                    Vector3 v3_repaintEffectPos = transform.position;
                    // The effect takes the station's x and z but a fixed height of 0.5.
                    v3_repaintEffectPos.y = 0.5f;

                    go_paintTarget.tag = "CubeOrange";
                    go_paintTarget.renderer.material = mat_newColor;
                    m_fireRepaintEffect(v3_repaintEffectPos);
                }             
                break;

            // For example, a blue station turns a "CubeRed" cube into "CubeBlue". A cube that is
            // already blue fails this check, so no effect or sound plays.
            case 2: if (go_paintTarget.tag == "CubeOrange" || go_paintTarget.tag == "CubeGreen" || go_paintTarget.tag == "CubeRed") { 
                    Vector3 v3_repaintEffectPos = transform.position;
                    v3_repaintEffectPos.y = 0.5f;

                    go_paintTarget.tag = "CubeBlue";
                    go_paintTarget.renderer.material = mat_newColor;
                    m_fireRepaintEffect(v3_repaintEffectPos);
                }
                break;

            case 3: if (go_paintTarget.tag == "CubeOrange" || go_paintTarget.tag == "CubeBlue" || go_paintTarget.tag == "CubeRed") {
                    Vector3 v3_repaintEffectPos = transform.position;
                    v3_repaintEffectPos.y = 0.5f;

                    go_paintTarget.tag = "CubeGreen";
                    go_paintTarget.renderer.material = mat_newColor;
                    m_fireRepaintEffect(v3_repaintEffectPos);
                }
                break;

            case 4: if (go_paintTarget.tag == "CubeOrange" || go_paintTarget.tag == "CubeGreen" || go_paintTarget.tag == "CubeBlue") {
                    Vector3 v3_repaintEffectPos = transform.position;
                    v3_repaintEffectPos.y = 0.5f;

                    go_paintTarget.tag = "CubeRed";
                    go_paintTarget.renderer.material = mat_newColor;
                    m_fireRepaintEffect(v3_repaintEffectPos);
                }
                break;
        }

    }

    /// <summary>
    /// The particle effect goes to the given position with the prefab's own rotation. The sound
    /// object is placed at the station itself.
    /// </summary>
    private void m_fireRepaintEffect(Vector3 position) {
        
        GameObject.Instantiate(go_repaintParticleEffect, position, go_repaintParticleEffect.transform.rotation);
        GameObject.Instantiate(go_paintStationSound, transform.position, Quaternion.identity);

    }

}
