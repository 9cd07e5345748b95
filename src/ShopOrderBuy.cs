/*
 * On click, passes this object's ShopMoneyItem ID to UseForSDK.SendShopID.
 */
using UnityEngine;


public class ShopOrderBuy : MonoBehaviour 
{
	GameObject item;
	
	public void Click()
	{
		item = this.transform.gameObject;
		int item_Id = item.GetComponent<ShopMoneyItem>().ID;
		int item_Num = item.GetComponent<ShopMoneyItem>().Quantity;  
		UseForSDK.instance.SendShopID(item_Id);
	}
}
