/*
 * Developer keys for save data: R resets progress and U unlocks every level, both by writing
 * PlayerPrefs directly.
 */
using UnityEngine;

public class guiValueReset : MonoBehaviour {

    static Vector2 v2_levelArraySize = new Vector2(3, 6);

    void Update () {
	
        if (Input.GetKeyDown(KeyCode.R)) {
            m_resetAllValues();
        }

        if (Input.GetKeyDown(KeyCode.U)) {
            m_unlockAllLevels();
        }

    }

    void m_resetAllValues () {

        // The inner loop runs to x*y, so stages 1 to 3 each get levels 1 to 18. That is 54 keys,
        // from "S1L1_stars" to "S3L18_stars".
        for (int i_s = 1; i_s < v2_levelArraySize.x + 1; i_s++) {
            for (int i_l = 1; i_l < v2_levelArraySize.x * v2_levelArraySize.y + 1; i_l++) {
                PlayerPrefs.SetInt("S" + i_s.ToString() + "L" + i_l.ToString() + "_stars", -1);
            }
        }

        PlayerPrefs.SetInt("stage2Active", 0);
        PlayerPrefs.SetInt("stage3Active", 0);
        PlayerPrefs.SetInt("itemCoins", 0);
        PlayerPrefs.SetInt("itemBomb", 0);
        PlayerPrefs.SetInt("itemTeleport", 0);
        PlayerPrefs.SetInt("payedBombs", 0);
        PlayerPrefs.SetInt("payedPortals", 0);

        // This is written after the loop, so the first level of stage 1 ends at 0 while every
        // other level stays at -1. 0 is the value that the unlock and gameType write for an opened
        // level.
        PlayerPrefs.SetInt("S1L1_stars", 0);

    }


    public void m_unlockAllLevels () {

        for (int i_s = 1; i_s < v2_levelArraySize.x + 1; i_s++) {
            for (int i_l = 1; i_l < v2_levelArraySize.x * v2_levelArraySize.y + 1; i_l++) {
                PlayerPrefs.SetInt("S" + i_s.ToString() + "L" + i_l.ToString() + "_stars", 0);
            }
        }

        PlayerPrefs.SetInt("stage2Active", 1);
        PlayerPrefs.SetInt("stage3Active", 1);

    }

}
