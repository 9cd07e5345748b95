/*
 * Flags both the JinBi and ZhuanShi data on ShopNet for refresh, then opens ShopUI on its JinBi
 * tab.
 */
using UnityEngine;

public class DaTingGoShop : MonoBehaviour {

    public void OnClick()
    {
        ShopNet.m_Instance.m_RequireFreshJinBi = true;
        ShopNet.m_Instance.m_RequireFreshZhuanShi = true;
        ShopUI.Instance.ShowJinBiTab();
    }
}
