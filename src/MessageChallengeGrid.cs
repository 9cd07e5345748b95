/*
 * Builds the challenge message list. Awake registers the singleton and this object as the row
 * parent, and Start requests CHALLENGE messages from MessageNet. Each setItem call instantiates
 * one MessageChallengeItem row, fills it and tags it CHALLENGE.
 */
using UnityEngine;

public class MessageChallengeGrid : MonoBehaviour {

    public static MessageChallengeGrid m_Instance;
    private GameObject m_Grid;


    void Awake()
    {
        m_Instance = this;
        m_Grid = this.transform.gameObject;
    }

	void Start () {

        MessageNet.m_Instance.SendMessageMSG(MESSAGE_TYPE.CHALLENGE);
	}
	public int m_num;
    public void setItem(int new_flag,int vip, int index_id, string nick_name, int avatar_id, int score, string send_time, int type, int score_dis, int MingCi)
    {
        GameObject e = (GameObject)GameObject.Instantiate(Resources.Load("UI/XinXi/MessageChallengeItem"));
        if (e)
        {
            // The grid is never repositioned here, because each row places itself by MingCi in its
            // own SetAllItem.
            ExClass.AddChild(m_Grid, e);  
            e.transform.localScale = new Vector3(1f, 1f, 1f);
            e.GetComponent<MessageChallengeItem>().setItem(new_flag,vip, index_id, nick_name, avatar_id, score, send_time, type, score_dis, MingCi);
            e.GetComponent<ChangeSize>().type = MESSAGE_TYPE.CHALLENGE;
        }
    }
}
