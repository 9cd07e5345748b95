/*
 * On click, sets GameMessageMgr's rankAndfriendSet, switches UIMgr to the Friends screen and sets
 * DaTingUIItem's isFriendstoRanking.
 */
using UnityEngine;

public class Rankingtofriend : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnClick()
    {
        GameMessageMgr.Instance.rankAndfriendSet = true;
       UIMgr.Instance.ChangeUI(UIMgr.UIType.Friends);
       DaTingUIItem.Dating_instance.isFriendstoRanking = true;
      
    }
}
