/*
 * On Click, reads the shop id and count from the ShopUIItemBox on item and sends them as a
 * purchase request.
 */
using UnityEngine;

public class ShopBuy : MonoBehaviour {
	public GameObject item;

	public void Click(){
        int id = item.GetComponent<ShopUIItemBox>().shop_id;
        int number = item.GetComponent<ShopUIItemBox>().shop_num;
		ShopNet.m_Instance.SendBuyShop(id, number);
	}
}
