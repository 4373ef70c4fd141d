/*
 * Shows a tutorial comic over a black screen while the game is paused. Start sets the pause flag
 * on the object named "_gameState", and each OnGUI pass draws the current image and two buttons.
 * Forward advances i_imageNo. Skip, or moving past the last image, clears the pause flag and
 * destroys this object.
 */
using UnityEngine;

public class ShowTutorial : MonoBehaviour {

    public GUISkin guiSkin;
    public Texture2D[] tex_comicStrip;
    public Texture2D tex_arrowForward;
    public Texture2D tex_arrowSkip;
    public Texture2D tex_bgBlack;
    
    
    private _gameState gameState;
    public int i_imageNo = 0;

    void Start () {
        
        gameState = GameObject.Find("_gameState").GetComponent<_gameState>();
        gameState.b_gamePaused = true;

    }

    void OnGUI () {

        GUI.skin = guiSkin;
        GUI.depth = -2;

        // Each button is a tenth of the screen height, so on a 1080-pixel screen it is 108 px
        // square and sits 162 px above the bottom edge.
        float f_butSize = Screen.height * 0.1f;

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), tex_bgBlack);

        if (i_imageNo < tex_comicStrip.Length) {
            // The image spans the full width at a height of width/1.33 and is centred. At
            // 1920x1080 it is about 1444 px tall, so it runs past the top and bottom.
            Vector2 v2_imageSize = new Vector2(Screen.width, Screen.width/1.33f);
            GUI.DrawTexture(new Rect(Screen.width*0.5f - v2_imageSize.x*0.5f, Screen.height*0.5f - v2_imageSize.y*0.5f, v2_imageSize.x, v2_imageSize.y), tex_comicStrip[i_imageNo]);
        }

        if (GUI.Button(new Rect(Screen.width - f_butSize*3f, Screen.height - f_butSize*1.5f, f_butSize, f_butSize), tex_arrowForward)) {
            i_imageNo += 1;
        }

        if (GUI.Button(new Rect(Screen.width - f_butSize*1.5f, Screen.height - f_butSize*1.5f, f_butSize, f_butSize), tex_arrowSkip)) {
            gameState.b_gamePaused = false;
            Destroy(gameObject);
        }

        // With an empty tex_comicStrip this holds on the first pass (0 > -1), so the game unpauses
        // at once.
        if (i_imageNo > tex_comicStrip.Length - 1) {
            gameState.b_gamePaused = false;
            Destroy(gameObject);
        }

    }

}
