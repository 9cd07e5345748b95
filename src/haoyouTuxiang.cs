/*
 * Caches the parent HaoYouItem's user_id once in Start. On a Queding click it requests that user's
 * info from RoleMsgNet, passing true for the local player's own id.
 */
using UnityEngine;

public class haoyouTuxiang : MonoBehaviour {

    public enum ItemType
    {
        Queding,
        Quxiao,
    }
    public ItemType type;
    public int PeopleId;

    public static haoyouTuxiang instance;
	// Use this for initialization
	void Start () 
    {
        // Read only here, so later changes to the parent item's user_id do not reach clicks.
        PeopleId = transform.parent.GetComponent<HaoYouItem>().user_id;

	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    void Awake()
    {
        // With several of these alive, instance refers to whichever one woke last.
        instance = this;
    }
    void OnClick()
    {
        if (type == ItemType.Queding)
        {
            if (PeopleId == MainPlayerController.Instance.m_iUserId)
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
