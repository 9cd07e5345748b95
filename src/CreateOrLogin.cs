/*
 * Keeps a per-user XML cache of friend lists, grouped by server, in fendavex.xml under the user
 * folder, through one lazily created shared instance. The document has a Total root with a time
 * attribute, IP children keyed by their src attribute, and sub children that each hold one
 * friend's fields. InitialPara must run first to create or load the file. SetServerIp must be
 * called before AddDetail, ReadFromXml and SrcExistInXml, because they match IP elements against
 * m_strServerIp. CheckDataFromLocal compares the stored time with today and, when they differ,
 * clears every friend entry while keeping the IP elements.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

using System.Collections.Generic;

using MyNet;


using System.IO;
using System.Xml;

public class CreateOrLogin
{
	private static CreateOrLogin g_ModelManage=null;

	private string m_strServerIp;
	private List<string> m_ListInfo = new List<string>();
	private string m_strPath = string.Empty;
	private XmlDocument m_xmlData = new XmlDocument();  //xml操作
	public CreateOrLogin(){}
	public static CreateOrLogin Instance
	{
		get
		{
			// The instance is created on first access, and every later access returns that same
			// object.
			if(g_ModelManage==null)g_ModelManage=new CreateOrLogin();
			
			return g_ModelManage;
		}
	}

	/// <summary>
	/// 初始化xml数据内容
	/// </summary>
	public void InitialPara()
	{
        m_strPath = CreateLogInArchive.Instance.UserfolderPath + "fendavex.xml";
		m_xmlData = new XmlDocument();
		// With no resolver, Load does not resolve external DTDs or entities that the file refers
		// to.
		m_xmlData.XmlResolver = null;

		//如果不存在文件的话需要创建文件,当前用户在新的一天便创建文件
		if (!File.Exists(m_strPath)) 
		{
			CreateLocalXML();
		}
		else
		{
			m_xmlData.Load (m_strPath);
		}
	}

	/// <summary>
	/// 设置当前服务器ip
	/// </summary>
	/// <param name="strIp">字符串ip</param>
	public void SetServerIp(string strIp)
	{
		m_strServerIp = strIp;
	}

	void CreateLocalXML ()
	{
		XmlElement nodeTotal = m_xmlData.CreateElement("Total");
		// Year, month and day are joined as plain numbers, with no padding or separators.
		// CheckDataFromLocal builds the same string to compare against.
		string strDay = System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString() + System.DateTime.Now.Day.ToString();
		nodeTotal.SetAttribute("time", strDay);
		m_xmlData.AppendChild (nodeTotal);
		m_xmlData.Save (m_strPath);
	}

	/// <summary>
	/// 添加详细内容
	/// </summary>
	/// <param name="FriendList">好友列表</param>
	public void AddDetail(ref List<FriendsItem> FriendList)
	{
		if (null == FriendList)return;

		XmlNodeList listArry = m_xmlData.SelectSingleNode ("Total").ChildNodes;
		
		for(int index=0;index<listArry.Count;index++)
		{
			XmlNode node = listArry.Item (index);
			XmlElement el = (XmlElement)node;
			if(el.GetAttribute("src")==m_strServerIp)
			{
				XmlNodeList NodeList = el.ChildNodes;
				// ChildNodes is live, so removing index 0 repeatedly empties the element. The
				// server's existing friend entries are replaced, not merged.
				while(el.ChildNodes.Count != 0)
				{
                    el.RemoveChild (el.ChildNodes[0]);
				}

				for(int j=0; j<FriendList.Count; j++) 	//遍历
				{
					XmlElement sub = m_xmlData.CreateElement("sub");
					sub.SetAttribute("FriendsName", FriendList[j].FriendsName);
					sub.SetAttribute("FriendsId", FriendList[j].FriendsId.ToString());
					sub.SetAttribute("iSent", FriendList[j].iSent.ToString());
					sub.SetAttribute("iScore", FriendList[j].iScore.ToString());
					sub.SetAttribute("iAcceptNum", FriendList[j].iAcceptNum.ToString());
					el.AppendChild(sub);
				}

				// Only the first IP element that matches the server is rewritten and saved. If no
				// element matches, nothing is written.
				m_xmlData.Save (m_strPath);
				break;
			}
		}
	}

	/// <summary>
	/// 删除隔天的数据
	/// </summary>
	public void DeleteDetailAfterDay()
	{
		XmlElement el = (XmlElement)m_xmlData.SelectSingleNode ("Total");
		XmlNodeList listArry = el.ChildNodes;
		
		for(int index=0;index<listArry.Count;index++)
		{
			XmlNode node = listArry.Item (index);
			XmlElement el2 = (XmlElement)node;
			XmlNodeList NodeList = el2.ChildNodes;
            while (el2.ChildNodes.Count != 0)
			{
                el2.RemoveChild (el2.ChildNodes[0]);
			}
		}
		m_xmlData.Save (m_strPath);
	}

	/// <summary>
	/// 读取好友列表数据
	/// </summary>
	/// <param name="FriendList">好友列表</param>
	public void ReadFromXml(ref List<FriendsItem> FriendList)
	{
		// Friends are appended to FriendList without clearing it, and only from the first matching
		// IP element. If nothing matches, the list is left unchanged.
		XmlNodeList listArry = m_xmlData.SelectSingleNode ("Total").ChildNodes;
		
		for(int index=0;index<listArry.Count;index++)
		{
			XmlNode node = listArry.Item (index);
			XmlElement el = (XmlElement)node;
			if(el.GetAttribute("src")==m_strServerIp)
			{
				GetAttibuteByString (ref node, ref FriendList);
				break;
			}
		}
	}

	private void GetAttibuteByString(ref XmlNode element, ref List<FriendsItem> FriendList)
	{
		XmlNodeList listArry = element.ChildNodes;
		
		for(int index=0;index<listArry.Count;index++)
		{
			FriendsItem FriendTemp = new FriendsItem ();
			XmlNode node = listArry.Item (index);
			XmlElement el = (XmlElement)node;
			FriendTemp.FriendsName = el.GetAttribute("FriendsName");
			// A missing attribute reads as an empty string, which int.Parse rejects with a
			// FormatException, as it does any non-numeric text.
			FriendTemp.FriendsId = int.Parse(el.GetAttribute("FriendsId"));
			FriendTemp.iScore = int.Parse (el.GetAttribute("iScore"));
			FriendTemp.iAcceptNum = int.Parse (el.GetAttribute("iAcceptNum"));
			FriendTemp.iSent = int.Parse (el.GetAttribute("iSent"));
			FriendList.Add (FriendTemp);
		}
	}

	/// <summary>
	/// 在xml中添加服务器
	/// </summary>
	public void AddSrcToXml()
	{
		// A new IP element is added even when one with the same src already exists; SrcExistInXml
		// is the check for that.
		XmlNode root = m_xmlData.SelectSingleNode ("Total");
		XmlElement sub = m_xmlData.CreateElement("IP");
		sub.SetAttribute("src", m_strServerIp);
		root.AppendChild(sub);
		m_xmlData.AppendChild(root);
		m_xmlData.Save (m_strPath);
	}

	/// <summary>
	/// 检查src是否存在xml文件中
	/// </summary>
	/// <returns><c>true</c>, if exist in xml was srced, <c>false</c> otherwise.</returns>
	public bool SrcExistInXml()
	{
		XmlNodeList listArry = m_xmlData.SelectSingleNode ("Total").ChildNodes;
		
		for(int index=0;index<listArry.Count;index++)
		{
			XmlNode node = listArry.Item (index);
			XmlElement el = (XmlElement)node;
			if(el.GetAttribute("src")==m_strServerIp)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 检查本地的数据能不能直接使用
	/// </summary>
	/// <returns><c>true</c>, if data from local was checked, <c>false</c> otherwise.</returns>
	public bool CheckDataFromLocal()
	{
		string strDay = System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString() + System.DateTime.Now.Day.ToString();
		XmlElement el = (XmlElement)m_xmlData.SelectSingleNode ("Total");
		// Any mismatch, including a missing time attribute, counts as a new day.
		if(strDay == el.GetAttribute("time"))	//如果在同一天中，则不用再重新读取了
		{
			return true;
		}
		else
		{
			// The new time is saved before DeleteDetailAfterDay clears each server's friends and
			// saves again, so later calls on the same day return true.
			el.SetAttribute("time", strDay);
			m_xmlData.Save (m_strPath);
			DeleteDetailAfterDay ();
			return false;
		}
	}
}
