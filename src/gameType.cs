/*
 * In Awake, and only for the TestFlight app type, opens stages 2 and 3 by setting their flags and
 * their first level's stars to 0. It also grants 10 bombs and 10 portals. "payedBombs" and
 * "payedPortals" let each grant happen only while its flag is 0, so a restart does not refill the
 * items. The reset in guiValueReset clears these flags.
 */
using UnityEngine;

public class gameType : MonoBehaviour {

    public enum appTypeList { appAndroid = 1, appiOS = 2, appiOSTestflight = 3 };
    public appTypeList appType = appTypeList.appAndroid;

    void Awake () {
    
        if (appType == appTypeList.appiOSTestflight) {

            if (PlayerPrefs.GetInt("stage2Active", 0) != 1) {
                PlayerPrefs.SetInt("stage2Active", 1);
                PlayerPrefs.SetInt("S2L1_stars", 0);
            }

            if (PlayerPrefs.GetInt("stage3Active", 0) != 1) {
                PlayerPrefs.SetInt("stage3Active", 1);
                PlayerPrefs.SetInt("S3L1_stars", 0);
            }

            if (PlayerPrefs.GetInt("payedBombs", 0) == 0) {
                PlayerPrefs.SetInt("payedBombs", 1);
                PlayerPrefs.SetInt("itemBomb", 10);
            }

            if (PlayerPrefs.GetInt("payedPortals", 0) == 0) {
                PlayerPrefs.SetInt("payedPortals", 1);
                PlayerPrefs.SetInt("itemTeleport", 10);
            }

        }

    }
}
