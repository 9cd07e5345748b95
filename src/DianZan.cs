/*
 * Row actions for one friend: a like that records a statistic and then hides its own object, and a
 * gift and a note that both pass the friend id and the name from the row's "Name/name" label.
 */
using UnityEngine;

public class DianZan : MonoBehaviour 
{
	public ChangeTabButton ChangeTabBtn;
	
	public void DianZanToFriend()
	{
		//演练统计
		GameDataStatistics.Intance.FriendsDianzuanCountData();
		FriendsController.Instance.DianZan(ChangeTabBtn.m_iFriendsId);
		this.transform.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 赠送话费券 事件
	/// </summary>
	public void PresenToFriend()
	{
		PresentData.Instance.ChangeToPresent(ChangeTabBtn.m_iFriendsId ,ChangeTabBtn.gameObject.transform.FindChild("Name/name").GetComponent<UILabel>().text);
	}
	/// <summary>
	/// 小纸条事件
	/// </summary>
	public void XiaozhitiaoToFriend()
	{
		ChatData.Instance().ChangeToDialog( ChangeTabBtn.m_iFriendsId , ChangeTabBtn.gameObject.transform.FindChild("Name/name").GetComponent<UILabel>().text , 0 );
	}

}
