/*
 * On a roll of 5 or less from CreateRandomValue.m_roll(10), marks this object's bombableDropItem
 * as already used and removes its highlight, so it drops nothing.
 */
using UnityEngine;

public class bombableHasItemRandom : MonoBehaviour {

	void Start () {
	
        int i_hasItem = CreateRandomValue.m_roll(10);

        if (i_hasItem <= 5) {
            gameObject.GetComponent<bombableDropItem>().b_hasBeenTouched = true;
            Destroy(gameObject.GetComponent<bombableDropItem>().go_effectHighlight);
        }

	}

}
