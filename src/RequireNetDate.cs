/*
 * Drives startup loading. RequireData clears the success flags and fires the shop, activity,
 * admin, pet, ride and mail-count requests. Update then polls every frame until the shop, pet and ride flags
 * are all true, clears them again and tells ZhuceRootNode that loading succeeded. The message flag
 * is consumed separately and never holds up completion.
 */
using UnityEngine;
using MyNet;


public class RequireNetDate : MonoBehaviour
{
    public static RequireNetDate Instance;

    private bool m_pReqSuccess = false;//获取商城信息是否成功
    private bool isReceiveXinXi = false;//是否收到新消息

    void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Called before the requests, so stale results from an earlier load cannot count, and again
    /// after success, so the next load starts clean.
    /// </summary>
    void Init()
    {
        ShopNet.m_Instance.RequireSuccess = false;
        MessageNet.m_Instance.RequireSuccess = false;
        JiaoSheNet.m_Instance.PetRequireSuccess = false;
        JiaoSheNet.m_Instance.FlyRequireSuccess = false;
        ActivityNet.Instance.RequireSuccess = false;    // the older activity centre reads the same list
    }

    public void RequireData()
    {
        m_pReqSuccess = false;
        Init();
        ShopNet.m_Instance.RequireList();

        ActivityNetNew.Instance.GetActivityList();

        AdminTools.Instance.Init();
        JiaoSheNet.m_Instance.RequirePetList();
        JiaoSheNet.m_Instance.RequireRideList();
        GameRefresh.Instance.Init();
        MessageNet.m_Instance.Init();
    }

    public void Update()
    {
        if (!m_pReqSuccess)
        {
            if (ShopNet.m_Instance.RequireSuccess
                && JiaoSheNet.m_Instance.PetRequireSuccess
                && JiaoSheNet.m_Instance.FlyRequireSuccess)
            {
                m_pReqSuccess = true;
                Init();
                ZhuceRootNode.Instance.LoadSuccesFul();
            }
        }

        if (!isReceiveXinXi)
        {
            if (MessageNet.m_Instance.isReceiveXinXiNum)
            {
                isReceiveXinXi = true;
                MessageNet.m_Instance.isReceiveXinXiNum = false;
            }
        }
    }
}
