/*
 * Keeps the once-a-day gift record as a singleton backed by gameTime.xml in the user folder. init
 * must run first: it sets the file path and either loads the stored day and free flag or writes a
 * fresh file. judgeHasFreeSlot asks judgeIsTodayGameTime whether the stored day is today.
 * rewriteGameTimeXML replaces the file with today's day and the current isFree value. Days are
 * compared as year, month and day digits joined with no separators.
 */
using UnityEngine;
using System.IO;
using System;
using System.Xml;
public class GameTime
{
    /// <summary>
    /// 玩家赠送礼物到时间戳
    /// </summary>
    private string _lastTime = null;
    /// <summary>
    /// 是否有空余次数赠送
    /// </summary>
    private bool _isFree = true;
    /// <summary>
    /// 本地记录游戏赠送时间的地址
    /// </summary>
    private string _strPath = string.Empty;
    private static GameTime _instance = null;

    public bool isFree
    {
        get { return _isFree; }
        set { _isFree = value; }
    }

    public static GameTime Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameTime();
            }
            return _instance;
        }
    }
    public void init()
    {
        _strPath = CreateLogInArchive.Instance.UserfolderPath + "/gameTime.xml";
      
        // A new file records today, yet _lastTime stays empty, so judgeIsTodayGameTime returns
        // false until rewriteGameTimeXML runs or a later init reads the file.
        if(!File.Exists(_strPath))
        {
            createGameTimeXML();
            _lastTime = string.Empty;
        }
        else
        {
            readGameTimeXML();
        }
    }
     void  createGameTimeXML()
    {
        XmlDocument doc = new XmlDocument();
        XmlElement root = doc.CreateElement("GameTime");
        string strCurTime = DateTime.Now.Year.ToString() + "" + DateTime.Now.Month.ToString() + "" + DateTime.Now.Day.ToString();
        root.SetAttribute("time", strCurTime);
        // isFree is stored as "1" or "0"; readGameTimeXML treats any other text as false.
        root.SetAttribute("isFree", (_isFree ? 1 : 0).ToString());
       
        doc.AppendChild(root);

        doc.Save(_strPath);
    }
     void readGameTimeXML()
    {
        XmlDocument doc = new XmlDocument();
        // A null resolver keeps Load from fetching external DTDs or entities.
        doc.XmlResolver = null;
        doc.Load(_strPath);
        XmlNode node = doc.SelectSingleNode("GameTime");
        XmlElement root=(XmlElement)node;
        _lastTime = root.GetAttribute("time");
        string isFree = root.GetAttribute("isFree");
        _isFree = isFree.Equals("1") ? true : false;
    }
    /// <summary>
    /// 一天只有一次赠送机会，所以只可能存在一条记录
    /// 当满足收礼物条件后，此方法会覆盖原有的文件
    /// </summary>
    public void rewriteGameTimeXML()
    {
        if(File.Exists(_strPath))
        {
            File.Delete(_strPath);
        }
        createGameTimeXML();
        _lastTime = DateTime.Now.Year.ToString() + "" + DateTime.Now.Month.ToString() + "" + DateTime.Now.Day.ToString();
    }
    /// <summary>
    /// 是否是当天的赠送礼物的日期
    /// </summary>
    /// <returns></returns>
    public bool judgeIsTodayGameTime()
    {
        string strCurTime=DateTime.Now.Year.ToString() + "" + DateTime.Now.Month.ToString() + "" + DateTime.Now.Day.ToString();

        // Requires init to have run, since _lastTime starts out null.
        if(_lastTime.Equals(strCurTime))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 是否还有赠送的机会
    /// </summary>
    /// <returns></returns>
    public bool judgeHasFreeSlot()
    {
        bool bCurData = judgeIsTodayGameTime();
         
        // Only a record dated today with isFree false blocks giving; any older record allows it.
        if(bCurData && !isFree)
        {
            return false;
        }
        //如果不是当天赠送的记录，本地记录中又没有空余记录，则玩家可打开赠送页面，准备重置记录
        return true;
    }
  
}
