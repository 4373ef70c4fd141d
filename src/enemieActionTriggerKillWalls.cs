/*
 * When an object whose name contains "cube" enters, spawns go_effectToUse at each wall in
 * go_wallsToKill. It destroys that wall and spawns one bomb sound per wall, then destroys itself
 * so the event happens once. In the editor it draws red lines to every assigned wall.
 */
using UnityEngine;

public class enemieActionTriggerKillWalls : MonoBehaviour {

    public GameObject[] go_wallsToKill;
    public GameObject go_effectToUse;
    public GameObject go_bombSound;

    void OnTriggerEnter (Collider TriggerObject) {
    
        if (TriggerObject.gameObject.name.Contains("cube")) {
            m_startEvent();
        }
    }

    void OnDrawGizmos () {

        foreach (GameObject go_wallToKill in go_wallsToKill) {
            if (go_wallToKill != null) {
                Gizmos.color = Color.red;
                Gizmos.DrawLine(transform.position, go_wallToKill.transform.position);         
            }
        }

	}

    void m_startEvent () {

        foreach (GameObject go_wallToKill in go_wallsToKill) {

            GameObject.Instantiate(go_effectToUse, go_wallToKill.transform.position, go_effectToUse.transform.rotation);
            Destroy(go_wallToKill);

            m_playBombSound();
        }

        Destroy(gameObject);

    }


    void m_playBombSound() {

        GameObject.Instantiate(go_bombSound, transform.position, Quaternion.identity);

    }
}
