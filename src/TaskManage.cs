/*
 * Loads task definitions from the Task/TaskContent XML resource into a map keyed by serial, and
 * keeps a second, static map of the active tasks with their finish value. InitialPara is the entry
 * point: the first call loads the XML and creates both maps, and later calls only empty the active
 * map. GetRealTask copies entries across by serial, while GetName and GetType read the loaded
 * definitions.
 */
using UnityEngine;
using System.Collections.Generic;
using MyNet;
using System.Xml;

public class TaskManage
{
    private static TaskManage g_TaskManage = null;
    private Dictionary<int, Task> g_TaskMap = null;
    public static Dictionary<int, Task> g_RealTaskMap = null;
    public static bool g_bChallenge = false;

    public static TaskManage Instance
    {
        get
        {
            if (g_TaskManage == null)
            {
                g_TaskManage = new TaskManage();
            }

            return g_TaskManage;
        }
    }

    public class Task
    {
        public string name;
        public int num;
        public int itemtype;
        public int iFinish;
        public int iAdded;
        public int iWin;

        public Task()
        {   
            name = string.Empty;
            num = -1;
            itemtype = -1;
            iFinish = -1;
            iAdded = -1;
            iWin = -1;          
        }
        public void Clear()
        {
             name =string.Empty;
             num =-1;
             itemtype =-1;
             iFinish =-1;
             iAdded =-1;
             iWin =-1;
        }
    }

    public void ReadFromXml()
    {
        if (g_TaskMap == null)
        {
            g_TaskMap = new Dictionary<int, Task>();
        }
        if (g_RealTaskMap == null)
        {
            g_RealTaskMap = new Dictionary<int, Task>();
        }
        XmlDocument Doc = new XmlDocument();
        TextAsset text = Resources.Load<TextAsset>("Task/TaskContent");
        Doc.LoadXml(text.text);
        // The root is the second top-level node, so the document must start with one node, such as
        // an XML declaration, before the task list.
        XmlNode root = Doc.FirstChild.NextSibling;
        GetAttibuteByString(ref root);
    }

    public void InitialPara()
    {
        if (g_TaskMap == null)
        {
            ReadFromXml();
        }
        else
        {
            g_RealTaskMap.Clear();
        }
    }
    void GetAttibuteByString(ref XmlNode element)
    {       
        XmlNodeList nodeList = element.ChildNodes;

        // Each child must be an element whose Serial, num and added attributes parse as integers.
        // Serials below 2000 also read itemType; serials above 3999 read win and set g_bChallenge;
        // serials from 2000 to 3999 keep both at -1. A repeated serial makes Add throw.
        for (int i = 0; i < nodeList.Count; i++)
        {
            Task xTask = new Task();
            XmlNode subNode = nodeList.Item(i);
            XmlElement xelem = (XmlElement)subNode;
            int iSerial = int.Parse(xelem.GetAttribute("Serial"));
            xTask.name = xelem.GetAttribute("name");
            xTask.num = int.Parse(xelem.GetAttribute("num"));
            xTask.iAdded = int.Parse(xelem.GetAttribute("added"));
            if (iSerial < 2000)//宝箱任务
            {
                xTask.itemtype = int.Parse(xelem.GetAttribute("itemType"));
            }
            else if (iSerial > 3999)//争霸赛任务
            {
                xTask.iWin = int.Parse(xelem.GetAttribute("win"));
                g_bChallenge = true;
            }
            g_TaskMap.Add(iSerial, xTask);
        }
    }

    public void GetRealTask(int Serial, int iFinish)
    {        
        // Both maps end up holding the same Task object, so the finish value written here shows
        // through either map; adding a serial already in the active map throws.
        g_TaskMap[Serial].iFinish = iFinish;
        TaskManage.Task task=new TaskManage.Task();
        task = g_TaskMap[Serial];
        g_RealTaskMap.Add(Serial,task);
    }

    public string GetName(int iSerial)
    {
        return g_TaskMap[iSerial].name;
    }

    public int GetType(int iSerial)
    {
        return g_TaskMap[iSerial].itemtype;
    }
}
