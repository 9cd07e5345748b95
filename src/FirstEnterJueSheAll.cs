/*
 * Sets IsZB so the equipment-list reply opens the role screen, then requests the equipment, pet
 * and ride lists.
 */
using UnityEngine;

public class FirstEnterJueSheAll : MonoBehaviour {

    public static void ReFresh()
    {
        QRoleNet.m_Instance.IsZB = true;
        ClothNet.Instance.SendMsg(ClothNet.ZhuangBeiMSG.List_ZhuangBei);
        JiaoSheNet.m_Instance.RequirePetList();
        JiaoSheNet.m_Instance.RequireRideList();
    }

  

}
