/*
 * Keeps a per-day record of which players the user has liked, persisted in rank.xml under the user
 * folder. The document has one root element Total carrying a time attribute, with one IP child per
 * server (src attribute) whose sub children each hold a user_id and m_iSendID pair. Init must run
 * first to load or create the file, and SetServerIp must be set before reads and writes, which
 * only touch the IP element whose src matches. Every change is saved to disk straight away.
 */
using System;
using UnityEngine;
using System.IO;
using System.Xml;
using System.Collections.Generic;
/// 网络结果存储文件类，用于存储网络返回数据
public class RankXML
{
	/// 当前连接的服务器IP，建立连接前设置，
	/// 建立连接后数据由本地xml中获得
    private string m_strServerIp;

	/// 存储XML的文件的路径以及文件名
    private string m_strPath = string.Empty;

	/// XML对象，所有操作对应该对象进行，最后进行保存操作
    private XmlDocument m_xmlData = new XmlDocument();

    private List<string> m_ListInfo = new List<string>();
    //单例
    private static RankXML _instance = null;
    /// <summary>
    /// Created lazily on first access, so the same instance keeps the loaded document for the whole
    /// session.
    /// </summary>
    public static RankXML Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RankXML();
            }
            return _instance;
        }
    }

    //初始化，打开或建立文件
    public void Init()
    {
        // The path depends on the user folder, so Init has to run again after that folder changes;
        // either way it replaces the in-memory document.
        m_strPath = CreateLogInArchive.Instance.UserfolderPath + @"/rank.xml";
        m_xmlData = new XmlDocument();
        // With no resolver, Load does not fetch external DTDs or entities that the file refers to.
        m_xmlData.XmlResolver = null;
        if (!File.Exists(m_strPath))
        {
            CreateLocalXML();
        }
        else
        {
            m_xmlData.Load(m_strPath);
        }
    }

    public void SetServerIp(string strIp)
    {
        m_strServerIp = strIp;
    }

	/// 如果文件不存在则创建后，将服务器信息存入文件
    private void CreateLocalXML()
    {
        XmlElement rootElement = m_xmlData.CreateElement("Total");
        //存储时间
        string ymd = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString();
        // Year, month and day are joined without padding or separators; CheckDataFromLocal builds
        // the same string to compare against this attribute.
        rootElement.SetAttribute("time", ymd);
        m_xmlData.AppendChild(rootElement);
        m_xmlData.Save(m_strPath);
    }
    public void WriteMeiLiItems(List<MeiLiItemIDs> MeiLiList)
    {
        if (MeiLiList == null)
        {
            return;
        }
        // Only the first IP element whose src equals the current server is rewritten; if none
        // exists yet (AddSrcToXml not called for this server), nothing is written or saved.
        XmlNodeList nodeList = m_xmlData.SelectSingleNode("Total").ChildNodes;
        for (int i = 0; i < nodeList.Count; i++)
        {
            XmlNode xn = nodeList.Item(i);
            XmlElement xe = (XmlElement)xn;
            if (xe.GetAttribute("src") == m_strServerIp)
            {
                XmlNodeList xnlSub = xe.ChildNodes;
                // Entries are removed from the front until none remain, so the element ends up
                // holding exactly the given list.
                while (xe.ChildNodes.Count != 0)
                {
                    xe.RemoveChild(xe.ChildNodes[0]);
                }
                for (int j = 0; j < MeiLiList.Count; j++) 
                {
                    XmlElement Element = m_xmlData.CreateElement("sub");
                    Element.SetAttribute("user_id", MeiLiList[j].user_id.ToString());
                    Element.SetAttribute("m_iSendID", MeiLiList[j].m_iSendID.ToString());
                    xe.AppendChild(Element);                    
                }
                m_xmlData.Save(m_strPath);
                return;
            }
        }
    }
    /// <summary>
    /// Returns null when no IP element matches the server and an empty list when it matches but has
    /// no entries, so callers can tell an unknown server from one with no likes yet.
    /// </summary>
    public List<MeiLiItemIDs> ReadFromXml()
    {
        XmlNodeList nodeList = m_xmlData.SelectSingleNode("Total").ChildNodes;
        for (int i = 0; i < nodeList.Count; i++)
        {
            XmlNode xn = nodeList.Item(i);

            XmlElement xe = (XmlElement)xn;
            if (xe.GetAttribute("src") == m_strServerIp)
            {

                List<MeiLiItemIDs> MeiLiIDs = new List<MeiLiItemIDs>();
                XmlNodeList xnlSub = xn.ChildNodes;
                for (int j = 0; j < xnlSub.Count; j++)
                {
                    MeiLiItemIDs MeiLiItemIDs = new MeiLiItemIDs();
                    XmlNode nSub = xnlSub.Item(j);

                    XmlElement eSub = (XmlElement)nSub;
                    // int.Parse throws on a missing or non-numeric attribute.
                    MeiLiItemIDs.user_id = int.Parse(eSub.GetAttribute("user_id"));
                    MeiLiItemIDs.m_iSendID = int.Parse(eSub.GetAttribute("m_iSendID"));                    
                    MeiLiIDs.Add(MeiLiItemIDs);
                }
                return MeiLiIDs;                
            }
        }
        return null;
    }

    /// <summary>
    /// Appends a new empty IP element for the current server without checking for an existing one;
    /// a second call adds a second element, and only the first is ever read or written.
    /// </summary>
    public void AddSrcToXml()
    {
        XmlNode xe = m_xmlData.SelectSingleNode("Total");
        XmlElement ele = m_xmlData.CreateElement("IP");
        ele.SetAttribute("src", m_strServerIp);
        xe.AppendChild(ele);
        m_xmlData.AppendChild(xe);
        m_xmlData.Save(m_strPath);
    }

    /// <summary>
    /// 检测本地xml文件的数据的新旧与否
    /// 如果不是当日的数据，则删除详情数据元素
    /// </summary>
    /// <returns>true说明为当日数据</returns>
    public bool CheckDataFromLocal()
    {
        //获取当前年月日
        string ymd = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString();
        //获取本地存储的年月日
        XmlElement rootElement = (XmlElement)m_xmlData.SelectSingleNode("Total");
        string localYMD = rootElement.GetAttribute("time");
        // On a new day the root gets today's string and is saved, then every server's entries are
        // emptied while the IP elements stay, so later reads return an empty list rather than
        // null.
        if (ymd == localYMD)
        {
            //表明是当天数据
            return true;
        }
        else
        {
            rootElement.SetAttribute("time", ymd);
            m_xmlData.Save(m_strPath);
            DeleteDetailAfterDay();
            return false;
        }
    }

    /// <summary>
    /// 如果不是当天的数据，则清除本地详情信息，以便重新获取
    /// </summary>
    public void DeleteDetailAfterDay()
    {
        XmlElement rootElement = (XmlElement)m_xmlData.SelectSingleNode("Total");
        XmlNodeList nodeList = rootElement.ChildNodes;
        for (int i = 0; i < nodeList.Count; i++)
        {
            XmlNode xn = nodeList.Item(i);

            XmlElement xe = (XmlElement)xn;
            XmlNodeList xnlSub = xe.ChildNodes;
            // Clears the children of every IP element, whatever the server; the cast expects every
            // child of Total to be an element.
            while (xe.ChildNodes.Count != 0)
            {
                xe.RemoveChild(xe.ChildNodes[0]);
            }

        }
        m_xmlData.Save(m_strPath);
    }

}
public class MeiLiItemIDs
{
    public int user_id;
    public int m_iSendID;
}
