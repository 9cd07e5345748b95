/*
 * Holds combat-item definitions read from the FightItem XML resource and manages the effect
 * GameObjects shown when those items are used. LoadItemIni must run first: it fills
 * m_MapFightItemInfo keyed by element position and sets m_ItemNum, which ShowItemEffect uses on
 * its first call to build m_MapEffect with one empty slot per item. ShowItemEffect creates, reuses
 * or restarts effect objects, HideEffectShow deactivates one slot, and SetAllItemFalse and
 * ReleaseAllItem deactivate or destroy every slot. GetItemFromRandom picks an item ID weighted by
 * probability, and the Get methods return fields by ID, with -1 or an empty string for unknown
 * IDs.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using Object = UnityEngine.Object;
public class FightItemEffect
{
    //单例对象
    private static FightItemEffect RealInstance = null;
    //存储Xml中所有的战斗道具信息
    private Dictionary<int, FightItemInfo> m_MapFightItemInfo;
    //Xml文档
    private XmlDocument m_xmlFightItem;
    //存储每种道具的实例化对象
    private Dictionary<int, List<GameObject>> m_MapEffect;
    //特效使用中的列表
    private Dictionary<GameObject, int> m_MapUsing = new Dictionary<GameObject, int>();
    //每种道具的个数
    private int m_ItemNum = 0;
    //记录最后一个使用的道具ID
    private int m_ItemId = -1;
    //道具战斗信息的结构体
    private struct FightItemInfo{
        /// <summary>
        /// Probability scaled by 10 and truncated in LoadItemIni, e.g. 0.25 becomes 2;
        /// GetItemFromRandom draws against these integer weights.
        /// </summary>
        public int iProbability; //概率
        public string range;    //随机范围
        public float time;      //持续时间
        public string name;     //名称
        public string path;     //路径
        public string ReleaseType; //释放类型（如一直普通播放 Normal、显示后播放销毁动画DestroyAnim等）
        public float ReleaseTime;   //释放的时间（显示时间）
        public string ModelPath;    //对应的模型路径
    };

    /// <summary>
    /// Instance does not call LoadItemIni, so item data must be loaded separately before use.
    /// </summary>
    public FightItemEffect()
    {
        
    }

    //引用静态单例
    public static FightItemEffect Instance
    {
        get
        {
            // Created lazily on first access with empty maps; nothing is loaded here.
            if (RealInstance == null)
            {
                RealInstance = new FightItemEffect();
            }
            return RealInstance;
        }
    }

    /// <summary>
    /// 实化道具特效
    /// </summary>
    /// <param name="ParentTransform">物体父节点</param>
    /// <param name="iItemId">道具ID</param>
    /// <param name="iUserId">使用者ID</param>
    /// <param name="bDarkCloud">是否为阴云道具</param>
    /// <returns>特效下标</returns>
    public int ShowItemEffect(Transform ParentTransform, int iItemId, int iUserId, bool bDarkCloud = false,float XPos = 0, float YPos = 0, float ZPos = 0)
    {
        // Item 9 returns the fixed value 997 before m_MapEffect is built or any resource is
        // loaded.
        if (9 == iItemId)  //彩虹环，播放Audio
        {
            return 997;
        }

        // index stays 0 when no branch assigns it, so 0 is returned both for slot 0 and when
        // nothing was placed in a slot, as in the restart and extra-copy branches.
        int index = 0;
        //实例化Map(GameObject, 实例化的数量),并实例化一个GameObject对象
        if (m_MapEffect == null)
        {
            m_MapEffect = new Dictionary<int, List<GameObject>>();
            // Built only once, with keys 0 to m_ItemNum-1 and one null slot each; if LoadItemIni
            // has not run, m_ItemNum is 0, the map stays empty for good and every later call
            // reaches the log at the end.
            for (int i = 0; i < m_ItemNum; i++)
            {
                List<GameObject> tempList = new List<GameObject>();
                tempList.Add(null);
                m_MapEffect.Add(i, tempList);
            }
        }

        // Nothing here adds to the slot lists, so each holds exactly one entry and the loop only
        // examines slot 0.
        if (false == bDarkCloud && true == m_MapEffect.ContainsKey(iItemId))
        {
            for (int i = 0; i < m_MapEffect[iItemId].Count; i++)
            {
                if (m_MapEffect[iItemId][i] == null)     //之前没有正在出现的同意特效
                {
                    index = i;
                    // An item with an empty path gets its slot index back with no object created,
                    // and the slot stays null for the next call.
                    if (string.IsNullOrEmpty(m_MapFightItemInfo[iItemId].path))
                    {
                        return i;
                    }
                    Debug.Log("==============没有重复=======真正实例化模型:道具ID " + iItemId);
                    // The path must name a GameObject prefab loadable from Resources, since the
                    // result is used without a null check.
                    m_MapEffect[iItemId][i] = GameObject.Instantiate(Resources.Load(m_MapFightItemInfo[iItemId].path)) as GameObject;
                    Debug.Log("开始实例化特效" + m_MapEffect[iItemId][i].name);
                    m_MapEffect[iItemId][i].transform.localScale = new Vector3(1, 1, 1);
                    m_MapEffect[iItemId][i].transform.parent = ParentTransform;
                    m_MapEffect[iItemId][i].transform.localPosition = new Vector3(0, 0, 0);                  
                    // Only first creation records the user in m_MapUsing; HideEffectShow removes
                    // the entry, and the reuse branch below does not add it back.
                    m_MapUsing.Add(m_MapEffect[iItemId][i], iUserId);
                    break;
                }
                else        //存在上一个道具特效，并且已经不显示（前面已经设置过）
                {
                    // A hidden object is reused: reparented, reset to unit scale and zero local
                    // position, then reactivated, with no new instance.
                    if (m_MapEffect[iItemId][i].activeInHierarchy == false)
                    {
                        Debug.Log("================重复=======真正实例化模型:道具ID " + iItemId);
                        index = i;
                        m_MapEffect[iItemId][i].transform.localScale = new Vector3(1, 1, 1);
                        m_MapEffect[iItemId][i].transform.parent = ParentTransform;
                        m_MapEffect[iItemId][i].transform.localPosition = new Vector3(0, 0, 0);
                        m_MapEffect[iItemId][i].SetActive(true);
                        break;
                    }
                    else
                    {
                        // Still active: if the parent already has a child with that name, its
                        // DestroyCtrl countdown is stopped and restarted with XPos as m_fTime;
                        // otherwise a separate copy is created. In both cases index stays 0.
                        if (ParentTransform.FindChild(m_MapEffect[iItemId][i].name) != null)
                        {
                            Debug.Log("==============重复且 还有=======真正实例化模型:道具ID " + iItemId);
                            if (ParentTransform.FindChild(m_MapEffect[iItemId][i].name).transform.GetComponent<DestroyCtrl>() != null)
                            {
                                ParentTransform.FindChild(m_MapEffect[iItemId][i].name).transform.GetComponent<DestroyCtrl>().StopCoroutine("DestroyCoroutime");
                                ParentTransform.FindChild(m_MapEffect[iItemId][i].name).transform.GetComponent<DestroyCtrl>().m_fTime = XPos;
                                ParentTransform.FindChild(m_MapEffect[iItemId][i].name).transform.GetComponent<DestroyCtrl>().StartDestroy();
                            }
                            break;
                        }
                        else
                        {
                            // This copy is stored in neither m_MapEffect nor m_MapUsing, so
                            // HideEffectShow and ReleaseAllItem do not reach it; its lifetime is
                            // left to the DestroyCtrl added with XPos as m_fTime.
                            GameObject NewObj = GameObject.Instantiate(Resources.Load(m_MapFightItemInfo[iItemId].path)) as GameObject;
                            NewObj.transform.parent = ParentTransform;
                            NewObj.transform.localScale = new Vector3(1, 1, 1);
                            NewObj.transform.localPosition = new Vector3(0, 0, 0);
                            NewObj.AddComponent<DestroyCtrl>().m_fTime = XPos;
                            NewObj.GetComponent<DestroyCtrl>().StartDestroy();
                            break;
                        }
                    }
                }
            }
        }
        else if (true == bDarkCloud && true == m_MapEffect.ContainsKey(iItemId))        //当使用的是阴云时
        {
            // Dark-cloud effects attach under the main player's cam_view child instead of
            // ParentTransform and never record a user; if the slot is still active the loop ends
            // with nothing placed and index 0.
            for (int i = 0; i < m_MapEffect[iItemId].Count; i++)
            {
                if (null == m_MapEffect[iItemId][i])     //之前没有正在出现的同意特效
                {
                    index = i;
                    m_MapEffect[iItemId][i] = GameObject.Instantiate(Resources.Load(m_MapFightItemInfo[iItemId].path)) as GameObject;
                    m_MapEffect[iItemId][i].transform.parent = MainPlayerController.Instance.transform.Find("cam_view").transform;
                    m_MapEffect[iItemId][i].transform.localPosition = new Vector3(0, 0, 0);
                    m_MapEffect[iItemId][i].transform.localScale = new Vector3(1, 1, 1);
                    break;
                }
                else        //存在上一个道具特效，并且已经不显示（前面已经设置过）
                {
                    if (m_MapEffect[iItemId][i].activeInHierarchy == false)
                    {
                        index = i;
                        m_MapEffect[iItemId][i].transform.parent = MainPlayerController.Instance.transform.Find("cam_view").transform;
                        m_MapEffect[iItemId][i].transform.localScale = new Vector3(1, 1, 1);
                        m_MapEffect[iItemId][i].transform.localPosition = new Vector3(0, 0, 0);
                        // The reused object must carry a SkeletonAnimation component so its
                        // animation can be reset before it is shown again.
                        m_MapEffect[iItemId][i].GetComponent<SkeletonAnimation>().Reset();
                        m_MapEffect[iItemId][i].SetActive(true);
                        break;
                    }
                }
            }
        }
        else
        {
            // Reached when the ID is not a key of m_MapEffect, including every call made while the
            // map is empty.
            Debug.Log("FightItem.xml is somewhere wrong, please check");
        }

        return index;
    }
    
    public void SetSnowDetail(int iItemId, int iSubIndex, float fTime, Transform ParentTran)
    {
    }

    //隐藏道具特效
    public void HideEffectShow(int ItemId, int iSubIndex)
    {
        // No bounds checks: ItemId must be an existing key, iSubIndex an existing slot, and
        // ShowItemEffect must already have built m_MapEffect.
        if (m_MapEffect[ItemId][iSubIndex] != null)
        {
            GameObject obj = m_MapEffect[ItemId][iSubIndex];
            obj.SetActive(false);
            if (m_MapUsing.ContainsKey(obj))
            {
                m_MapUsing.Remove(obj);
            }
        }
    }
    //根据随机数获得道具
    public int GetItemFromRandom()
    {
        // Rolls 0 to 9 (the int Range upper bound is exclusive) and walks items in key order,
        // subtracting each weight until the roll falls inside one. Example: weights 3, 5, 2 and
        // roll 6 give 6-3=3, then 3<5 picks item 1. If the weights sum to less than the roll,
        // m_ItemId keeps its previous value, -1 before any hit.
        int Max = 10;
        int iRandom = UnityEngine.Random.Range(0, Max);
        // Direct indexing by i relies on LoadItemIni keying items 0 to Count-1 with no gaps.
        for (int i = 0; i < m_MapFightItemInfo.Count; i++)
        {
            if (iRandom < m_MapFightItemInfo[i].iProbability)
            {
                m_ItemId = i;
                break;
            }
            else 
                iRandom -= m_MapFightItemInfo[i].iProbability;
        }
        return m_ItemId;
    }
    //获得道具的随机范围
    public string GetItemRange(int iItemId)
    {
        if (m_MapFightItemInfo.ContainsKey(iItemId))
        {
            return m_MapFightItemInfo[iItemId].range;
        }
        return string.Empty;
    }
    //获得道具的效果时间
    public float GetItemTime(int iItemId)
    {
        //处理技能的作用效果
        SkillEffectMgr.Instance.UseSkillEffect();	//处理技能的影响

        // UseSkillEffect above runs on every call, before the ID is checked.
        if (m_MapFightItemInfo.ContainsKey(iItemId))
        {
            FightItemInfo itemInfo = m_MapFightItemInfo[iItemId];
            float fEffectTime = itemInfo.time;

            switch (iItemId)
            {
                // Only item 7 adds the bonus from skillEffectValues[7]; e.g. table time 5 and
                // bonus 1.5 give 6.5. Other items return the table time unchanged.
                case 7:
                    {
                        fEffectTime += SkillEffectMgr.Instance.skillEffectValues[7];
                    } break;
            }
            return fEffectTime;
        }
        // -1 marks an item ID absent from the table.
        return -1;
    }
    //获得道具的释放（显示）时间
    public float GetReleaseTime(int iItemId)
    {
        if (m_MapFightItemInfo.ContainsKey(iItemId))
        {
            return m_MapFightItemInfo[iItemId].ReleaseTime;
        }
        return -1;
    }
    //获取道具模型的路径
    public string GetModelPath(int iItemId)
    {
        if (m_MapFightItemInfo.ContainsKey(iItemId))
        {
            return m_MapFightItemInfo[iItemId].ModelPath;
        }
        return string.Empty;
    }
    //获得道具的释放类型
    public string GetReleaseType(int iItemId)
    {
        if (m_MapFightItemInfo.ContainsKey(iItemId))
        {
            return m_MapFightItemInfo[iItemId].ReleaseType;
        }
        return string.Empty;
    }
    //从资源目录下读取 存储了战斗道具信息的 XML文档
    public void LoadItemIni()
    {
        // The XmlDocument is created once and reused; a null XmlResolver keeps external resources
        // from being resolved during parsing.
        if (m_xmlFightItem == null)
        {
            m_xmlFightItem = new XmlDocument();
            m_xmlFightItem.XmlResolver = null;
        }
        // A TextAsset named FightItem must exist under Resources, since text.text is read without
        // a null check.
        TextAsset text = (TextAsset)Resources.Load("FightItem");
        
        m_xmlFightItem.LoadXml(text.text);
        if (m_MapFightItemInfo == null)
        {
            m_MapFightItemInfo = new Dictionary<int, FightItemInfo>();
        }

        // Each child of the root FightItem element becomes one item keyed by its position from 0,
        // and that position is the item ID used by every other method.
        XmlNodeList nodeList = m_xmlFightItem.SelectSingleNode("FightItem").ChildNodes;
        float fProbabilityAll = 0.0f;   //所有道具概率之和
        for (int i = 0; i < nodeList.Count; i++)
        {
            XmlNode node = nodeList.Item(i);
            XmlElement xe = (XmlElement)node;
            // Probability, time and ReleaseTime must be present and numeric: GetAttribute returns
            // an empty string for a missing attribute, which float.Parse rejects. The invariant
            // culture keeps the decimal point fixed across locales.
            float fProbability = float.Parse(xe.GetAttribute("Probability"), System.Globalization.CultureInfo.InvariantCulture);
            fProbabilityAll += fProbability;
            FightItemInfo itemInfo;
            // Truncation drops anything finer than a tenth: 0.15 becomes 1.5 and then 1.
            itemInfo.iProbability = (int)(fProbability * 10);
            itemInfo.range = xe.GetAttribute("range");
            itemInfo.time = float.Parse(xe.GetAttribute("time"), System.Globalization.CultureInfo.InvariantCulture);
            itemInfo.name = xe.GetAttribute("name");
            itemInfo.path = xe.GetAttribute("path");
            itemInfo.ReleaseType = xe.GetAttribute("ReleaseType");
            itemInfo.ReleaseTime = float.Parse(xe.GetAttribute("ReleaseTime"), System.Globalization.CultureInfo.InvariantCulture);
            itemInfo.ModelPath = xe.GetAttribute("ModelPath");
            // The map is not cleared first and Add throws on an existing key, so LoadItemIni can
            // run only once per instance.
            m_MapFightItemInfo.Add(i, itemInfo);
        }

        //记录下Items个数
        m_ItemNum = m_MapFightItemInfo.Count;

        // The total is only compared to 1 within 0.01 and logged; loading continues either way.
        if (Mathf.Abs(fProbabilityAll - 1) > 0.01f)
        {
            Debug.Log("FightItem Probability is not equal to full");
        }
    }
    //改变所有道具的显示状态
    public void SetAllItemFalse(int delay = 0)
    {
        // Returns early when ShowItemEffect has not yet built the map.
        if (m_MapEffect == null)
        {
            return;
        }
        for (int i = 0; i < m_MapEffect.Count; i++)
        {
            for (int j = 0; j < m_MapEffect[i].Count; j++)
            {
                if (m_MapEffect[i][j] != null)
                {
                    m_MapEffect[i][j].SetActive(false);
                }
            }
        }
        // m_MapUsing is cleared only for a non-zero delay; the default 0 hides the objects but
        // keeps their user entries.
        if (delay != 0)
        {
            m_MapUsing.Clear();
        }
    }
    //释放所有道具内容
    public void ReleaseAllItem()
    {
        if (m_MapEffect != null)
        {
            for (int i = 0; i < m_MapEffect.Count; i++)
            {
                for (int j = 0; j < m_MapEffect[i].Count; j++)
                {
                    if (m_MapEffect[i][j] != null)
                    {
                        // Destroyed objects stay in their slots; once destroyed, Unity's equality
                        // makes them compare equal to null, so a later ShowItemEffect instantiates
                        // a fresh copy there.
                        Object.Destroy(m_MapEffect[i][j]);
                    }
                }
            }
        }

        if (m_MapUsing != null)
        {
            m_MapUsing.Clear();
        }
        // Unloads assets no longer referenced, such as the prefabs loaded through Resources.Load
        // above.
        Resources.UnloadUnusedAssets();
    }
}
