/*
 * When Click runs, sends a shop purchase request through ShopNet for buy_id and buy_num.
 */
using UnityEngine;

public class VipBuy : MonoBehaviour 
{
	public static VipBuy m_Instance;

	public int buy_id;
	public int buy_num;
    void Awake()
    {
        m_Instance = this;
    }
	public void Click()
	{
		ShopNet.m_Instance.SendBuyShop(buy_id, buy_num);
	}
}
