/*
 * Refreshes money by raising request flags on the shared ShopNet instance instead of fetching data
 * directly.
 */
using UnityEngine;

public class FreshShopMoney : MonoBehaviour {
	
	public FreshShopMoney(){
	}
	//因为商城还没有初始化到这里就更新 所以游戏一进来变成了会出现游戏一进来会变成 商城界面商品全是 0
	public void FreshJinbi(){
		ShopNet.m_Instance.m_RequireFreshJinBi = true;
	}
	public void FreshZhuanShi(){
		ShopNet.m_Instance.m_RequireFreshZhuanShi = true;
	}
}
