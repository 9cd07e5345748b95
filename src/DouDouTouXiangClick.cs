/*
 * Clicking a QueDing item reads user_id from the parent's CaiFuItem and requests that user's info
 * from RoleMsgNet. It passes true only when the id is the main player's own. QuXiao items ignore
 * clicks.
 */
using UnityEngine;

public class DouDouTouXiangClick : MonoBehaviour {

    public ItemType itemtype;
    public static DouDouTouXiangClick instance;
    public int PeopleId;
    public enum ItemType
    {
        QueDing,
        QuXiao,
    }

    void Start () { 
	
	}
	
	void Update () {
	
	}

    void Awake()
    {
        instance = this;
    }

    void OnClick()
    {
        if (itemtype == ItemType.QueDing)//帮会头像点击
        {
            PeopleId = transform.parent.GetComponent<CaiFuItem>().user_id;
            if (PeopleId == MainPlayerController.Instance.m_iUserId)
            {
                RoleMsgNet.Instance.GetInfoList(PeopleId,true);
            }
            else
            {
                RoleMsgNet.Instance.GetInfoList(PeopleId,false);
            }
        }
    }
}
