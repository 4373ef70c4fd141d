/*
 * Gives a bombable object a one-time item drop. m_dropItem is guarded by b_hasBeenTouched. It
 * plays the sound, starts the cubeJump, spawns the chosen item half a unit higher with the coin
 * prefab's rotation, and removes the highlight. m_selectRandomItem picks the item and books its
 * reward at once, either in PlayerPrefs counters or on the _gameState found by the "GameState"
 * tag.
 */
using UnityEngine;

public class bombableDropItem : MonoBehaviour {

    public GameObject go_effectHighlight, go_effectCoin, go_effectRevert, go_effectTime, go_effectBomb, go_effectPortal;

    [HideInInspector]
    public bool b_hasBeenTouched = false;

    private _gameState GameState;

    void Start () {

        GameState = GameObject.FindGameObjectWithTag("GameState").GetComponent<_gameState>();

    }

    public void m_dropItem() {

        if (b_hasBeenTouched == false) {

            gameObject.GetComponent<AudioSource>().Play();

            gameObject.GetComponent<cubeJump>().m_initJump();
            Vector3 newPosition = transform.position;
            newPosition.y += 0.5f;

            GameObject.Instantiate(m_selectRandomItem(), newPosition, go_effectCoin.transform.rotation);

            b_hasBeenTouched = true;
            Destroy(go_effectHighlight);

        }

    }

    GameObject m_selectRandomItem()
    {

        // "HighClassDrop" counts drops across sessions. Once it exceeds "DropRateUniques", the
        // drop is a bomb or a portal and the counter restarts. With DropRateUniques at 4, calls
        // one to four give ordinary items and the fifth gives a unique one. An unset
        // DropRateUniques reads as 0, so every drop is unique.
        PlayerPrefs.SetInt("HighClassDrop", PlayerPrefs.GetInt("HighClassDrop", 0) + 1);

        if (PlayerPrefs.GetInt("HighClassDrop", 0) > PlayerPrefs.GetInt("DropRateUniques"))
        {
            int i_itemType = CreateRandomValue.m_roll(100);
            PlayerPrefs.SetInt("HighClassDrop", 0);

            if (i_itemType < 50)
            {
                PlayerPrefs.SetInt("itemBomb", PlayerPrefs.GetInt("itemBomb", 0) + 1);
                return go_effectBomb;
            }
            else
            {
                PlayerPrefs.SetInt("itemTeleport", PlayerPrefs.GetInt("itemTeleport", 0) + 1);
                return go_effectPortal;
            }
        }
        else
        {
            int i_specialPowerUp = CreateRandomValue.m_roll(100);
            if (i_specialPowerUp >= 70)
            {
                int i_uniqueItem = CreateRandomValue.m_roll(100);
                if (i_uniqueItem <= 50)
                {
                    GameState.i_lvlReverts += 1;
                    return go_effectRevert;
                }
                else
                {

                    GameState.f_lvlTime += 30.0f;
                    return go_effectTime;
                }
            }
            else
            {
                PlayerPrefs.SetInt("CollectedCoinsIngame", PlayerPrefs.GetInt("CollectedCoinsIngame") + PlayerPrefs.GetInt("DropRateCoins"));
                return go_effectCoin;
            }
        }
    }

}
