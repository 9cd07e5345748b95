/*
 * A Queding click reads user_id from the parent's ScoreItem and logs it. It then asks RoleMsgNet
 * for that user's info, passing true exactly when the id is the local player's.
 */
using UnityEngine;


public class ScoreTuxing : MonoBehaviour {
    public enum ItemType
    {
        Queding,
        Quxiao,
    }
    public ItemType type;
    private int IsPeopleId;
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

            // Read on every click, so it follows whatever id the parent item holds at that moment.
            IsPeopleId = transform.parent.GetComponent<ScoreItem>().user_id;
            Debug.Log("1122sffgggg -----  " + IsPeopleId);
            if (IsPeopleId == MainPlayerController.Instance.m_iUserId)
            {
                RoleMsgNet.Instance.GetInfoList(IsPeopleId, true);
            }
            else
            {
                RoleMsgNet.Instance.GetInfoList(IsPeopleId, false);
            }
        }
    }
}
