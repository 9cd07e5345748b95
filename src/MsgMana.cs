/*
 * The mailbox screen (信息界面). Its four tabs are EmailGrid (mail), MessageChallengeGrid,
 * MessageMeiLiGrid (likes) and PaperGrid (notes); MessageNet fills them and reports back here: the
 * unread counts, the rows to take away after a delete or an attachment (delteGrid/delteItem, or a
 * whole grid when a one-key request flag is set), and the notes to list. Notes opened here are
 * deleted on the server when the screen closes (their text stays in the local history).
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Awake sets Instance to the newest screen, and nothing here resets it.
/// </summary>
public class MsgMana : MonoBehaviour
{
    public static MsgMana Instance;

    /// <summary>
    /// The four tab grids. Email rows carry an EmailItem, and note rows carry a PaperItem read by
    /// QueuePaperIDs.
    /// </summary>
    public GameObject m_EmailGrid;
    public GameObject m_MeiLiGrid;
    public GameObject m_TiaoZhanGrid;
    public GameObject m_XiaoZhiTiaoGrid;

    /// <summary>
    /// These labels are shown only once their grid has no children left. The challenge and notes
    /// tabs have no such label and pass null.
    /// </summary>
    public GameObject _labelHasNoEmail;
    public GameObject _labelHasNoMeili;

    //未读数量
    public UILabel m_LabelEmailNum;
    public UILabel m_LabelMeiLiNum;
    public UILabel m_LabelTiaoZhanNum;
    public UILabel m_LabelXiaoZhiTiaoNum;

    //删除(领取)的邮件
    [HideInInspector] public GameObject delteGrid;
    /// <summary>
    /// Set before a single delete or claim request. DeleteMail and LingQu remove delteItem and then
    /// null it, so a repeated success report does nothing.
    /// </summary>
    [HideInInspector] public GameObject delteItem;
    [HideInInspector] public int deleteId;

    //一键删除
    [HideInInspector] public bool m_RequireDeleteAllEmail;
    [HideInInspector] public bool m_RequireDeleteAllMeiLi;
    [HideInInspector] public bool m_RequireDeleteAllTiaoZhan;
    [HideInInspector] public bool m_RequireDeleteAllXiaoZhiTiao;

    //一键领取
    [HideInInspector] public bool m_RequireLingQuAllEmail;
    /// <summary>
    /// When true, Update removes every email row whose index_id is in FuJianEmailIDs. The ids must
    /// be filled before this flag is set.
    /// </summary>
    [HideInInspector] public bool m_UIIsLingQuAllEmail;
    public List<int> FuJianEmailIDs = new List<int>();

    void Awake()
    {
        Instance = this;
        // the grids show them when they come back empty
        if (_labelHasNoEmail)
        {
            _labelHasNoEmail.SetActive(false);
        }
        if (_labelHasNoMeili)
        {
            _labelHasNoMeili.SetActive(false);
        }
    }

    /// <summary>
    /// MessageNet.m_Instance must exist before Start, because the unread badges are seeded from its
    /// stored counts.
    /// </summary>
    void Start()
    {
        setEmailNum(MessageNet.m_Instance.m_EmailNum);
        setMeiLiNum(MessageNet.m_Instance.m_MeiLiNum);
        setTiaoZhanNum(MessageNet.m_Instance.m_TiaoZhanNum);
        setXiaoZhiTiaoNum(MessageNet.m_Instance.m_XiaoZhiTiaoNum);
    }

    /// <summary>
    /// Runs each time the screen is hidden, not only when it is destroyed. It sends one delete
    /// request with duplicates dropped: a queue of [3,5,3] sends [3,5].
    /// </summary>
    void OnDisable()
    {
        //已读的小纸条从服务器删除
        List<int> ids = new List<int>();
        foreach (int id in MessageNet.m_Instance.DeletePaperEmailIDs)
        {
            if (!ids.Contains(id))
            {
                ids.Add(id);
            }
        }
        // The queue is cleared before sending, so the next close does not send the same ids again.
        MessageNet.m_Instance.DeletePaperEmailIDs.Clear();
        if (ids.Count > 0)
        {
            MessageNet.m_Instance.SendNetOverDelete(ids);
        }
    }

    void Update()
    {
        //一键领取成功
        if (m_UIIsLingQuAllEmail)
        {
            m_UIIsLingQuAllEmail = false;
            m_RequireLingQuAllEmail = false;
            if (m_EmailGrid)
            {
                // Rows are collected first and removed afterwards, because RemoveRow unparents
                // each row and would shift the child indices mid-loop.
                List<GameObject> taken = new List<GameObject>();
                for (int i = 0; i < m_EmailGrid.transform.childCount; i++)
                {
                    EmailItem item = m_EmailGrid.transform.GetChild(i).GetComponent<EmailItem>();
                    if (item && FuJianEmailIDs.Contains(item.index_id))
                    {
                        taken.Add(item.gameObject);
                    }
                }
                foreach (GameObject row in taken)
                {
                    RemoveRow(row);
                }
                RepositionGrid(m_EmailGrid, _labelHasNoEmail);
            }
            // The ids are cleared only after the rows are gone, so this list is used once per
            // successful claim.
            FuJianEmailIDs.Clear();
        }
    }

    #region 数量
    public void setEmailNum(int num)
    {
        SetNum(m_LabelEmailNum, num);
    }

    public void setMeiLiNum(int num)
    {
        SetNum(m_LabelMeiLiNum, num);
    }

    public void setTiaoZhanNum(int num)
    {
        SetNum(m_LabelTiaoZhanNum, num);
    }

    public void setXiaoZhiTiaoNum(int num)
    {
        SetNum(m_LabelXiaoZhiTiaoNum, num);
    }

    /// <summary>
    /// A count of 0 or below hides the badge, though the text is still updated; 3 shows "3".
    /// </summary>
    void SetNum(UILabel label, int num)
    {
        if (label)
        {
            label.text = "" + num;
            label.gameObject.SetActive(num > 0);
        }
    }
    #endregion

    //删除成功
    public void DeleteMail()
    {
        // Whole-grid flags take priority over a single row. While one of them is set, delteItem
        // stays for a later call.
        if (m_RequireDeleteAllEmail)
        {
            m_RequireDeleteAllEmail = false;
            ClearGrid(m_EmailGrid, _labelHasNoEmail);
        }
        else if (m_RequireDeleteAllMeiLi)
        {
            m_RequireDeleteAllMeiLi = false;
            ClearGrid(m_MeiLiGrid, _labelHasNoMeili);
        }
        else if (m_RequireDeleteAllTiaoZhan)
        {
            m_RequireDeleteAllTiaoZhan = false;
            ClearGrid(m_TiaoZhanGrid, null);
        }
        else if (m_RequireDeleteAllXiaoZhiTiao)
        {
            m_RequireDeleteAllXiaoZhiTiao = false;
            ClearGrid(m_XiaoZhiTiaoGrid, null);
        }
        else if (delteItem)
        {
            // Note ids are queued before the row is destroyed, because QueuePaperIDs reads the
            // row's PaperItem.
            QueuePaperIDs(delteItem);
            RemoveRow(delteItem);
            delteItem = null;
            // The empty-state label is chosen by which grid the row was in; challenge and notes
            // grids get null.
            RepositionGrid(delteGrid, delteGrid == m_EmailGrid ? _labelHasNoEmail : (delteGrid == m_MeiLiGrid ? _labelHasNoMeili : null));
        }
    }

    //领取附件成功: 邮件随之删除
    public void LingQu()
    {
        // Always passes the email empty label, so the result is meant for delteGrid being the
        // email grid.
        if (delteItem)
        {
            RemoveRow(delteItem);
            delteItem = null;
            RepositionGrid(delteGrid, _labelHasNoEmail);
        }
    }

    //小纸条列表
    public void LoadSmallPaperEmail(JSONNode j)
    {
        // Refreshes the notes list through PaperGrid.SetItem, and only when a PaperGrid instance
        // exists.
        if (PaperGrid.m_Instance)
        {
            PaperGrid.m_Instance.SetItem();
        }
    }

    #region 按钮
    //一键清空当前页
    public void OneKeyQingKong()
    {
        // Acts on the first open tab in this order; activeInHierarchy is what identifies the
        // visible tab.
        if (m_EmailGrid && m_EmailGrid.activeInHierarchy)
        {
            MessageNet.m_Instance.OneKeyQingKongEmail();
        }
        else if (m_MeiLiGrid && m_MeiLiGrid.activeInHierarchy)
        {
            MessageNet.m_Instance.OneKeyQingKongMeiLi();
        }
        else if (m_TiaoZhanGrid && m_TiaoZhanGrid.activeInHierarchy)
        {
            MessageNet.m_Instance.OneKeyQingKongTiaoZhan();
        }
        else if (m_XiaoZhiTiaoGrid && m_XiaoZhiTiaoGrid.activeInHierarchy && m_XiaoZhiTiaoGrid.transform.childCount > 0)
        {
            // Notes ask for confirmation first and only when rows exist. The other tabs send the
            // request at once.
            NoticeWindowsController.Instance.ShowNotice("是否删除所有邮件", new NoticeButtonFunc(MessageNet.m_Instance.SetDeleteSmallPaperEmail), WindowsType.two_button);
        }
    }

    //一键领取附件
    public void OneKeyLingQu()
    {
        MessageNet.m_Instance.OneKeyLingQu();
    }
    #endregion

    void ClearGrid(GameObject grid, GameObject labelHasNo)
    {
        if (grid == null)
        {
            return;
        }
        // Always takes child 0, because RemoveRow unparents it and childCount drops by one each
        // pass. Destroy alone would not shrink childCount until the frame ends.
        while (grid.transform.childCount > 0)
        {
            QueuePaperIDs(grid.transform.GetChild(0).gameObject);
            RemoveRow(grid.transform.GetChild(0).gameObject);
        }
        RepositionGrid(grid, labelHasNo);
    }

    // a note row stands for all its sender's notes: its own went with the delete, the rest go when the screen closes;
    // all leave the notes file, from which a pushed note lists the rows again
    void QueuePaperIDs(GameObject row)
    {
        // Rows without a PaperItem, such as mail, likes and challenges, add nothing to the queue.
        PaperItem item = row.GetComponent<PaperItem>();
        if (item)
        {
            MessageNet.m_Instance.DeletePaperEmailIDs.AddRange(SmallPaperFileCtrl.Instance.GetSmallPaperMailIDs(item.user_id));
            // The row's own id leaves the queue, and every copy of that id is removed.
            MessageNet.m_Instance.DeletePaperEmailIDs.RemoveAll(id => id == item.index_id);
            SmallPaperFileCtrl.Instance.RemovePaperEmail(item.user_id);
        }
    }

    void RemoveRow(GameObject row)
    {
        // out of the grid at once, destroyed at the end of the frame
        row.transform.parent = null;
        Destroy(row);
    }

    void RepositionGrid(GameObject grid, GameObject labelHasNo)
    {
        if (grid == null)
        {
            return;
        }
        UIGrid uiGrid = grid.GetComponent<UIGrid>();
        if (uiGrid)
        {
            // Reposition closes the gaps left by removed rows; a grid without a UIGrid is left as
            // it is.
            uiGrid.Reposition();
        }
        // The label is only switched on here and never off.
        if (labelHasNo && grid.transform.childCount == 0)
        {
            labelHasNo.SetActive(true);
        }
    }
}
