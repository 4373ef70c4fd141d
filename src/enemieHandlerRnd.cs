/*
 * Plays random actions on its own children, using only those present at Start as spawn points.
 * After a random wait between f_minTime and f_maxTime seconds, Update spawns a random go_actions
 * prefab at a random child's position. It then draws a new wait.
 */
using UnityEngine;

public class enemieHandlerRnd : MonoBehaviour {

    public GameObject[] go_actions;
    private GameObject[] go_enemies;

    private float f_time = 0;
    private float f_timer = 0;
    public float f_minTime = 0.5f;
    public float f_maxTime = 2.0f;

    void Start () {

        go_enemies = new GameObject[transform.childCount];

        for (int i = 0; i < transform.childCount; i++) {
            go_enemies[i] = transform.GetChild(i).gameObject;
        }

        f_time = Random.Range(f_minTime, f_maxTime);
	}

    void Update () {

        if (f_timer >= f_time) {
            m_playRndAction();
            f_timer = 0;
            f_time = Random.Range(f_minTime, f_maxTime);
        }
        else {
            f_timer += Time.deltaTime;
        }

	}

    void m_playRndAction () {

        // The integer Random.Range leaves out its upper bound, so both indices stay inside their
        // arrays.
        int i_enemieNo = Random.Range(0, go_enemies.Length);

        int i_actionNo = Random.Range(0, go_actions.Length);

        GameObject.Instantiate(go_actions[i_actionNo], go_enemies[i_enemieNo].transform.position, go_actions[i_actionNo].transform.rotation);

    }

}
