/*
 * Builds the MEILI message list. Awake registers the singleton and this object as the row parent,
 * and Start requests MEILI messages from MessageNet. SetItem turns MessageNet.MeiliList into
 * MessageMeiLiItem rows tagged MEILI and then repositions the grid. setItem adds one row from
 * explicit values without repositioning.
 */
using UnityEngine;

public class MessageMeiLiGrid : MonoBehaviour {

    public static MessageMeiLiGrid m_Instance;
    public GameObject m_Grid;


    void Awake()
    {
        m_Instance = this;
        m_Grid = this.transform.gameObject;
    }
	void Start () 
    {


        MessageNet.m_Instance.SendMessageMSG(MESSAGE_TYPE.MEILI);
       
	}

    public void setItem(int new_flag, int index_id, int user_id, string nick_name, int avatar_id, int score, string send_time, int MingCi)
    {
        GameObject e = (GameObject)GameObject.Instantiate(Resources.Load("UI/XinXi/MessageMeiLiItem"));
        if (e)
        {
            ExClass.AddChild(m_Grid, e);
            e.transform.localScale = new Vector3(1f, 1f, 1f);
            //初始化
            e.GetComponent<MessageMeiLiItem>().SetItem(new_flag,index_id,user_id, nick_name, avatar_id, score, send_time, MingCi);
            e.GetComponent<ChangeSize>().type = MESSAGE_TYPE.MEILI;
        }
    }

    public void SetItem()
    {
        // An empty list only shows the placeholder label. The loop then does nothing, and
        // Reposition still runs.
        if (MessageNet.m_Instance.MeiliList.Count == 0)
        {
            MsgMana.Instance._labelHasNoMeili.SetActive(true);
        }

        // Unlike EmailGrid.SetItem, the list is not reversed, so the rows keep MessageNet's order.
        foreach (MessageNet.MeiLiData d in MessageNet.m_Instance.MeiliList)
        {
            GameObject e = (GameObject)GameObject.Instantiate(Resources.Load("UI/XinXi/MessageMeiLiItem"));
            if (e)
            {
                ExClass.AddChild(m_Grid, e);
                e.transform.localScale = new Vector3(1f, 1f, 1f);
                //初始化
                e.GetComponent<MessageMeiLiItem>().SetItem(d.new_flag, d.index_id, d.user_id, d.nick_name, d.avatar_id, d.score, d.send_time, d.MingCi);
                e.GetComponent<ChangeSize>().type = MESSAGE_TYPE.MEILI;
            }

        }
        m_Grid.GetComponent<UIGrid>().Reposition();
    }
}
