/*
 * Makes one VIP tier tab that, when pressed, asks VipControl to show its page, and restores its
 * own button sprite when another tab takes over. m_bChosen stops a tab from switching to itself,
 * and only the QingTong tab starts chosen.
 */
using UnityEngine;

public class VipChangeTable : MonoBehaviour {

	public enum m_ChangeTable
	{
        QingTong,
        HuangJin,
        BaiYin,
    }
	public m_ChangeTable m_type;

	private bool m_bChosen = false;
	private string PressSpriteName = null;
	private string UpSpriteName = null;

    [HideInInspector]
	public int iShowingIndex = 2;
	private int iIndex = 2;

	void Start () 
	{
		PressSpriteName = "butt_xuanzhongguizudiban_01";
        PressSpriteName = "butt_xuanzhongguizudiban_01";
        UpSpriteName = "butt_";
		// The enum order differs from iIndex: QingTong maps to 0, BaiYin to 1 and HuangJin to 2.
		switch (m_type) 
		{
		case m_ChangeTable.QingTong:
			iIndex = 0;
			m_bChosen = true;
			break;
		case m_ChangeTable.BaiYin:
			iIndex = 1;
			m_bChosen = false;
			break;
		case m_ChangeTable.HuangJin:
			iIndex = 2;
			m_bChosen = false;
			break;
		default:
			break;
		}
		if (ALLGameTables.ReadAllTables.Instance.L_VipTableOrder[1] != null) 
		{
		}
	}

	/// <summary>
	/// Refreshes the day counts on every press, then switches pages only if this tab was not
	/// already chosen; HideAndShowBtn reverts the previous tab.
	/// </summary>
	public void PressDown()
	{
		VipControl.Instance.SetVipDayInit();
		if (m_bChosen)
		{
			return;
		}
		m_bChosen = true;

        background.GetComponent<VipControl>().HideAndShowBtn(iIndex);
	}
	/// <summary>
	/// Returns early when not chosen. Otherwise it restores the normal sprite, clears the flag and
	/// hides this tier's star object if one is assigned.
	/// </summary>
	public void RevertScale()
	{
		if (!m_bChosen)
		{
			return;
		}
        base.GetComponent<UIButton>().normalSprite = UpSpriteName;
		m_bChosen = false;

		switch (m_type)
		{
			case m_ChangeTable.QingTong:
			
			if(VipControl.Instance.m_QingTongStars)
			{
				VipControl.Instance.m_QingTongStars.SetActive(false);
			}
			break;
			case m_ChangeTable.BaiYin:
			if(VipControl.Instance.m_BaiYingStars)
			{
				VipControl.Instance.m_BaiYingStars.SetActive(false);
			}
			break;
			case m_ChangeTable.HuangJin:
			if(VipControl.Instance.m_HuangJingStars)
			{
				VipControl.Instance.m_HuangJingStars.SetActive(false);
			}
			break;
			default:
			break;
		}
	}
    public GameObject background;
}
