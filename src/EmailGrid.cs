/*
 * Builds the email list UI. Awake registers the singleton and this object as the row parent, and
 * Start asks MessageNet for EMAIL messages. SetItem later turns MessageNet.EmailList into
 * EmailItem rows tagged EMAIL, while setItem adds a single row from explicit values. Each row is a
 * prefab instance loaded from Resources and parented under this object.
 */
using UnityEngine;
using System;

public class EmailGrid : MonoBehaviour
{
    public static EmailGrid m_Instance;
    public GameObject m_Grid;


    void Awake()
    {
        // Set in Awake so that Start and later code in other scripts can reach it. If several
        // instances exist, the last one to wake wins.
        m_Instance = this;
        m_Grid = this.transform.gameObject;
    }
    void Start()
    {
        MessageNet.m_Instance.SendMessageMSG(MESSAGE_TYPE.EMAIL);
    }
    public int m_num;

    //有邮件项
    public void setItem(int new_flag, int help_id, int help_state, int equipId, int equipNum, int index_id, String nick_name, int avatar_id, String title, String content, int type, String send_time, int user_id, int MingCi)
    {
        // Unlike SetItem, this does not call Reposition on the UIGrid, so the new row is not laid
        // out here.
        GameObject e = (GameObject)GameObject.Instantiate(Resources.Load("UI/XinXi/EmailItem"));
        if (e)
        {
            ExClass.AddChild(m_Grid, e);
            e.transform.localScale = new Vector3(1f, 1f, 1f);
            e.GetComponent<EmailItem>().SetItem(new_flag, help_id, help_state, equipId, equipNum, index_id, nick_name, avatar_id, title, content, type, send_time, user_id, MingCi);
            e.GetComponent<ChangeSize>().type = MESSAGE_TYPE.EMAIL;
        }
    }

    public void SetItem()
    {
        // An empty list shows the no-email label, but the method still runs on and calls
        // Reposition.
        if (MessageNet.m_Instance.EmailList.Count == 0)
        {
            MsgMana.Instance._labelHasNoEmail.SetActive(true);
        }

        // Reverse changes MessageNet's shared list in place, so every call flips its order again.
        // For example, a list [a, b, c] builds rows c, b, a.
        MessageNet.m_Instance.EmailList.Reverse();
        foreach (MessageNet.EmailData d in MessageNet.m_Instance.EmailList)
        {
            GameObject e = (GameObject)GameObject.Instantiate(Resources.Load("UI/XinXi/EmailItem"));
            if (e)
            {
                ExClass.AddChild(m_Grid, e);
                e.transform.localScale = new Vector3(1f, 1f, 1f);
                e.GetComponent<EmailItem>().SetItem(d.new_flag, d.help_id, d.help_state, d.equipId, d.equipNum, d.index_id, d.nick_name, d.avatar_id, d.title, d.content, d.type, d.send_time, d.user_id, d.MingCi);
                e.GetComponent<ChangeSize>().type = MESSAGE_TYPE.EMAIL;
            }
        }
        // Lays out all the new children in one pass once every row exists.
        m_Grid.GetComponent<UIGrid>().Reposition();
    }
}
