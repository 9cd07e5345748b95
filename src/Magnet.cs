/*
 * Trigger that, when a Coin-tagged collider whose Item is a coin, score-fight or fruit-common-coin
 * type enters, starts that active item's absorb coroutine aimed at this magnet's GameObject.
 */
using UnityEngine;

public class Magnet : MonoBehaviour {
    void OnTriggerEnter(Collider col) {
        if(col.tag == "Coin" && (col.GetComponent<Item>().typeItem == Item.TypeItem.Coin || col.GetComponent<Item>().typeItem == Item.TypeItem.ScoreFight0 || col.GetComponent<Item>().typeItem == Item.TypeItem.ScoreFight1
			|| col.GetComponent<Item>().typeItem == Item.TypeItem.FruitCommonCoin)
		) 
        {
            Item temp = col.GetComponent<Item>();

            if ((temp != null) && temp.gameObject.activeSelf) {
                temp.StartCoroutine(temp.UseAbsorb(gameObject));
            }
        }
    }
}
