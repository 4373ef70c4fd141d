/*
 * Spawns go_bats at tr_spawnPosition when something enters the trigger, but only if nothing
 * entered during the last f_triggerFrequenzy seconds.
 */
using UnityEngine;

public class eyeCandyTrigger_bats : MonoBehaviour {

    public GameObject go_bats;
    public Transform tr_spawnPosition;

    public float f_time = 0;
    public float f_triggerFrequenzy = 10.0f;

    void Start () {

        // Starting the timer at the frequency lets the first entry spawn at once.
        f_time = f_triggerFrequenzy;

	}

	void Update () {
        f_time += Time.deltaTime;
	}

    void OnTriggerEnter () {

        if (f_time >= f_triggerFrequenzy) {
            GameObject.Instantiate(go_bats, tr_spawnPosition.position, tr_spawnPosition.rotation);
        }

        // Every entry restarts the wait, whether or not bats spawned.
        f_time = 0;
    }

    void OnDrawGizmos () {
    
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(tr_spawnPosition.position, 0.25f);

        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(transform.position, transform.collider.bounds.size);

    }
}
