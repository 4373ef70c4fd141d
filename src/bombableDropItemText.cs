/*
 * Draws a floating label beside this object's screen position. It shows "+" and the stored
 * "DropRateCoins" value when b_coins is set, and s_text otherwise.
 */
using UnityEngine;

public class bombableDropItemText : MonoBehaviour {

    public GUISkin guiSkin;
    public bool b_coins = false;

    public string s_text = "+10";

    void OnGUI () {

        GUI.skin = guiSkin;

        Vector2 v2_butSize = new Vector2(Screen.height * 0.2f, Screen.height * 0.1f);
        Vector3 v3_pos3D = Camera.main.WorldToScreenPoint(transform.position);

        // WorldToScreenPoint counts y from the bottom while GUI counts from the top, hence
        // Screen.height minus y.
        Rect r_butPos = new Rect(v3_pos3D.x + v2_butSize.x*0.2f, Screen.height - v3_pos3D.y - v2_butSize.y*0.25f, v2_butSize.x, v2_butSize.y);

        GUI.skin.label.fontSize = (int)(v2_butSize.y*0.6f);

        if (b_coins) {
            GUI.Label(r_butPos, "+" + PlayerPrefs.GetInt("DropRateCoins").ToString());
        }
        else {
            GUI.Label(r_butPos, s_text);
        }
    }
}
