/*
 * Fills one friend-list row from plain values: a level text, an avatar sprite, a name, a
 * comma-grouped score and a VIP badge. It also keeps the friend id that the row's button scripts
 * (accept, add, like, present, note) read when pressed. The second ShowInfo overload also sets up
 * the send button from the sent flag stored at the row's index in AdminTools' friend list.
 */
using UnityEngine;

public class ChangeTabButton : MonoBehaviour
{
	int m_iListNum; //列表中位置
	
	/// <summary>
	/// Set by ShowInfo and read by AcceptFriendRequest, AddFriend and DianZan, so a row must be
	/// filled before its buttons act.
	/// </summary>
	[HideInInspector] public int m_iFriendsId;
	public UISprite m_touxiang;
	public UILabel  m_xinxin;
	public UILabel  m_name;
	public UISprite m_Vip;
	public UILabel m_ScoreLable;
	public UIButton m_SentBtn;
	/// <summary>
	/// Shows at most one badge: it first hides vip1 to vip3, then for a nonzero level activates the
	/// child named "vip" plus the number (2 activates "vip2"); 0 leaves all hidden.
	/// </summary>
	void showVip(int vip)
	{
		ResetVip();
		if(vip == 0)
		{
			return;
		}
		m_Vip.transform.FindChild("vip"+vip.ToString()).gameObject.SetActive(true);
	}
	void ResetVip()
	{
		m_Vip.transform.FindChild("vip1").gameObject.SetActive(false);
		m_Vip.transform.FindChild("vip2").gameObject.SetActive(false);
		m_Vip.transform.FindChild("vip3").gameObject.SetActive(false);
	}
	public void ShowInfo(int iFriendsId, string Name, int iScore, int iListNum,int ivip,int lever,int touxiang)
	{
		m_xinxin	.text            = lever.ToString();
		// The sprite name is the prefix plus the number, e.g. touxiang 3 gives "Toux_da_03".
		m_touxiang	.spriteName      = "Toux_da_0"+touxiang.ToString();
		m_iFriendsId = iFriendsId;
		m_name.text = Name;
		AddDouHao(m_ScoreLable, iScore);
		m_iListNum = iListNum;
		showVip(ivip);
	}
	
	public void ShowInfo(int iFriendsId, string Name, int iScore, int iListNum, int bOK,int ivip,int lever,int touxiang)
	{
		m_xinxin	.text            = lever.ToString();
		m_touxiang	.spriteName      = "Toux_da_0"+touxiang.ToString();
		m_iFriendsId = iFriendsId;
		m_name.text = Name;
		AddDouHao(m_ScoreLable, iScore);
		m_iListNum = iListNum;
		// The passed bOK is replaced by the stored iSent of entry iListNum, so iListNum must be a
		// valid index into that list.
		bOK = AdminTools.Instance.m_ListFriends[iListNum].iSent;
		// Zero shows the send button with its normal sprite and enables it; any other value hides
		// the button's object.
		if(bOK == 0)
		{
			m_SentBtn.normalSprite = "Paih_butt_01";
			m_SentBtn.GetComponent<UIButton>().enabled = true;
		}
		else
		{
			m_SentBtn.transform.gameObject.SetActive(false);
		}
		showVip(ivip);
	}
	
	/// <summary>
	/// Adds commas between three-digit groups by cutting the score's decimal string at positions
	/// chosen from its magnitude, e.g. 12345 is cut after two digits into "12,345". Negative scores
	/// take the first branch and show unchanged.
	/// </summary>
	void AddDouHao(UILabel scoreLabel, int score)
	{
		if (scoreLabel)
		{
			if (score < 1000)
			{
				scoreLabel.text = "" + score;
			}
			else if (score < 10000)
			{
				string res = score.ToString();
				string sStr = string.Empty;
				string fStr = string.Empty;
				sStr = res.Substring(1, 3);
				fStr = res.Substring(0, 1);
				scoreLabel.text = "" + fStr + "," + sStr;
			}
			else if (score < 100000)
			{
				string res = score.ToString();
				string sStr = string.Empty;
				string fStr = string.Empty;
				sStr = res.Substring(2, 3);
				fStr = res.Substring(0, 2);
				scoreLabel.text = "" + fStr + "," + sStr;
			}
			else if (score < 1000000)
			{
				string res = score.ToString();
				string sStr = string.Empty;
				string fStr = string.Empty;
				sStr = res.Substring(3, 3);
				fStr = res.Substring(0, 3);
				scoreLabel.text = "" + fStr + "," + sStr;
			}
			else if (score < 10000000)
			{
				// From one million up the text starts with a space, e.g. 1234567 becomes "
				// 1,234,567".
				string res = score.ToString();
				string fStr = string.Empty;
				string sStr = string.Empty;
				string trStr = string.Empty;
				fStr = res.Substring(4, 3);
				sStr = res.Substring(1, 3);
				trStr = res.Substring(0, 1);
				scoreLabel.text = " " + trStr + "," + sStr + "," + fStr;
			}
			else if (score < 100000000)
			{
				string res = score.ToString();
				string fStr = string.Empty;
				string sStr = string.Empty;
				string trStr = string.Empty;
				fStr = res.Substring(5, 3);
				sStr = res.Substring(2, 3);
				trStr = res.Substring(0, 2);
				scoreLabel.text = ' ' + trStr + ',' + sStr + ',' + fStr;
			}
			else if (score < 1000000000)
			{
				string res = score.ToString();
				string fStr = string.Empty;
				string sStr = string.Empty;
				string trStr = string.Empty;
				fStr = res.Substring(6, 3);
				sStr = res.Substring(3, 3);
				trStr = res.Substring(0, 3);
				scoreLabel.text = ' ' + trStr + ',' + sStr + ',' + fStr;
			}
			else if (score < 9999999999)
			{
				string res = score.ToString();
				string fStr = string.Empty;
				string sStr = string.Empty;
				string trStr = string.Empty;
				string foStr = string.Empty;
				fStr = res.Substring(7, 3);
				sStr = res.Substring(4, 3);
				trStr = res.Substring(1, 3);
				foStr = res.Substring(0, 1);
				scoreLabel.text = ' ' + foStr + ',' + trStr + ',' +sStr +','+ fStr;
			}
		}
	}
}
