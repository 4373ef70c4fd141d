/*
 * Spawns go_action half a unit below this trigger when an object whose name contains "cube"
 * enters. It can fire again only once no such object has stayed inside for five seconds.
 */
using UnityEngine;

public class enemieActionTriggerExplosion : MonoBehaviour {

    public GameObject go_action;
    private float f_timer = 0;
    private bool b_canPlay = true;
    private float f_timeToReplay = 5.0f;

    void Start () {

        f_timer = f_timeToReplay;

	}

    void OnTriggerEnter (Collider TriggerObject) {

        if (b_canPlay) {
            if (TriggerObject.gameObject.name.Contains("cube")) {
                b_canPlay = false;
                m_startEvent();
            }
        }
    }

    void OnTriggerStay (Collider TriggerObject) {

        if (TriggerObject.gameObject.name.Contains("cube")) {
            // Any cube still inside keeps the timer at zero, so the cooldown counts only after it
            // leaves.
            f_timer = 0;
        }

    }

	void Update () {

        if (f_timer >= f_timeToReplay) {
            b_canPlay = true;
        }

        f_timer += Time.deltaTime;

	}

    void m_startEvent () {

        Vector3 v3_spawnPos = transform.position;
        v3_spawnPos.y -= 0.5f;

        GameObject.Instantiate(go_action, v3_spawnPos, go_action.transform.rotation);

    }

}
