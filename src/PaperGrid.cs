/*
 * The notes tab of the mailbox: one row (UI/XinXi/PaperItem) per sender of the notes in the mailbox,
 * newest first. It clears the local copy of the mailbox notes and asks the server for them; the
 * reply (and a new-note push) is filed by SmallPaperFileCtrl, then MsgMana.LoadSmallPaperEmail
 * calls SetItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class PaperGrid : MonoBehaviour
{
    public static PaperGrid m_Instance;
    public GameObject m_Grid;

    void Awake()
    {
        m_Instance = this;
        m_Grid = this.transform.gameObject;
    }

    void Start()
    {
        SmallPaperFileCtrl.Instance.ClearPaperEmail();
        MessageNet.m_Instance.SendMessageMSG(MESSAGE_TYPE.XiaoZhiTiao);
    }

    public void SetItem()
    {
        while (m_Grid.transform.childCount > 0)
        {
            GameObject old = m_Grid.transform.GetChild(0).gameObject;
            old.transform.parent = null;
            Destroy(old);
        }

        // newest first, so a sender's first note is the latest
        List<int> senders = new List<int>();
        foreach (PaperFile pf in SmallPaperFileCtrl.Instance.ReadFilePaperEmail())
        {
            if (senders.Contains(pf.m_SendUserID))
            {
                continue;
            }
            senders.Add(pf.m_SendUserID);

            GameObject e = (GameObject)GameObject.Instantiate(Resources.Load("UI/XinXi/PaperItem"));
            if (e)
            {
                ExClass.AddChild(m_Grid, e);
                e.transform.localScale = new Vector3(1f, 1f, 1f);
                e.GetComponent<PaperItem>().SetItem(pf.index_id, pf.m_SendUserID, pf.nick_name, pf.avatar_id, pf.m_Content, pf.m_Time1 + pf.m_Time2);
                e.GetComponent<ChangeSize>().type = MESSAGE_TYPE.XiaoZhiTiao;
            }
        }
        m_Grid.GetComponent<UIGrid>().Reposition();
    }
}
