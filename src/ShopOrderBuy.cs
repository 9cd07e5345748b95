using UnityEngine;


public class ShopOrderBuy : MonoBehaviour 
{
	GameObject item;
	
	public void Click()
	{
		item = this.transform.gameObject;
		int item_Id = item.GetComponent<ShopMoneyItem>().ID;
		int item_Num = item.GetComponent<ShopMoneyItem>().Quantity;  
		ShopNet.m_Instance.SendBuyShop(item_Id, item_Num);
	}
}
