/*
 * Holds three small types for the VIP screens. VipItem sets the sprite name of its own UISprite
 * and is used by QingTongGrid for each grid cell. VipShuXing is a lazily created singleton that
 * maps the player's VIP tier from ScoreMgr to perks. ZuojiView registers itself with VipControl
 * and opens the mount view when clicked.
 */
using UnityEngine;

public class VipItem : MonoBehaviour
{

	public void SetSprite(string text)
	{
		this.GetComponent<UISprite>().spriteName = text;
	}
}
//-------------------
//负责管理VIP属性的类============================
public class VipShuXing
{

    private static VipShuXing m_Instance = null;

    /// <summary>
    /// Created on first access and reused after that.
    /// </summary>
    public static VipShuXing Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new VipShuXing();
            }
            return m_Instance;
        }
    }

    //获取好友上限值
    public int GetFriendsNumLimite()
    {
        // The base limit is 100; tiers 1, 2 and 3 raise it to 120, 150 and 200, and any other tier
        // value keeps 100.
        int DefaultNum = 100;

        int m_Vip = ScoreMgr.Instance.GetVip();
        if (m_Vip == 1)
        {
            DefaultNum = DefaultNum + 20;
            return DefaultNum;
        }
        else if (m_Vip == 2)
        {
            DefaultNum = DefaultNum + 50;
            return DefaultNum;
        }
        else if (m_Vip == 3)
        {
            DefaultNum = DefaultNum + 100;
            return DefaultNum;
        }
        return DefaultNum;
    }
    //获取经验加成
    public float GetJinYanJiaCheng()
    {
        // Returned as a fraction: 0.05, 0.12 or 0.2 for tiers 1 to 3, and 0 for any other tier.
        float DefaultNum = 0.00f;
        int m_Vip = ScoreMgr.Instance.GetVip();
        if (m_Vip == 1)
        {
            DefaultNum = 0.05f;
        }
        else if (m_Vip == 2)
        {
            DefaultNum = 0.12f;
        }
        else if (m_Vip == 3)
        {
            DefaultNum = 0.2f;
        }
        return DefaultNum;
    }
    //获取金币加成
    public float GetJinBiJiaCheng()
    {
        // Uses the same fractions per tier as GetJinYanJiaCheng.
        float DefaultNum = 0.00f;
        int m_Vip = ScoreMgr.Instance.GetVip();
        if (m_Vip == 1)
        {
            DefaultNum = 0.05f;
        }
        else if (m_Vip == 2)
        {
            DefaultNum = 0.12f;
        }
        else if (m_Vip == 3)
        {
            DefaultNum = 0.2f;
        }
        return DefaultNum;
    }
    //获取金币赠送
    public int GetJinBiZengSon()
    {
        // Returns 1000 for each tier from 1 to 3 and 0 for any other.
        int DefaultNum = 0;
        int m_Vip = ScoreMgr.Instance.GetVip();
        if (m_Vip == 1)
        {
            DefaultNum = 1000;
        }
        else if (m_Vip == 2)
        {
            DefaultNum = 1000;
        }
        else if (m_Vip == 3)
        {
            DefaultNum = 1000;
        }
        return DefaultNum;
    }

}
//===============================================

public class ZuojiView : MonoBehaviour
{

    void Start()
    {
        VipControl.Instance.m_ButtZuoJiView = this.gameObject;
    }
    /// <summary>
    /// Shows the mount view and sets IsShowZuoJi; the selection marker appears only when
    /// IsBuyedZuoJi is true.
    /// </summary>
    void OnClick()
    {
        VipControl.Instance.IsShowZuoJi = true;
        VipControl.Instance.ZuoJiView.SetActive(true);
        if (VipControl.Instance.IsBuyedZuoJi)
        {
            VipControl.Instance.m_ButtZuoJiSelect.SetActive(true);
        }
        else
        {
            VipControl.Instance.m_ButtZuoJiSelect.SetActive(false);
        }

    }
}
