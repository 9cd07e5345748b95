/*
 * A Queding click reads user_id from the parent's MeiLiItem and requests that user's info from
 * RoleMsgNet. It passes true only when the id matches the local player's m_iUserId.
 */
using UnityEngine;

public class meiliTuxing : MonoBehaviour {
    public enum ItemType
    {
        Queding,
        Quxiao,
    }
    public ItemType type;
    
    private int PeopleId;
	// Use this for initialization
	void Start () 
    {
       
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    void OnClick()
    {
        if (type == ItemType.Queding)
        {

            // Requires a MeiLiItem on the parent; the id is read again on each click.
            PeopleId = transform.parent.GetComponent<MeiLiItem>().user_id;
            if(PeopleId == MainPlayerController.Instance.m_iUserId)
            {
                RoleMsgNet.Instance.GetInfoList(PeopleId, true);
            }
            else
            {
                RoleMsgNet.Instance.GetInfoList(PeopleId, false);
            }
        }
    }
}
