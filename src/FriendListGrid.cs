/*
 * Builds the friend list once at Start: one FriendItem prefab per entry of
 * AdminTools.Instance.m_ListFriends, each filled, parented under this object and given unit scale,
 * then laid out by the UIGrid.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendListGrid : MonoBehaviour
{
    public static FriendListGrid Instance;
    GameObject m_Grid;
    List<GameObject> mGoodsList = new List<GameObject>();
    List<MyNet.FriendsItem> mFriendList;

	// Use this for initialization
    void Awake()
    {
        Instance = this;
    }
	void Start () {
        m_Grid = transform.gameObject;       
        SetFriendList();
    }

    void SetFriendList()
    {
        // The new list is replaced at once by the shared one, so mFriendList refers to AdminTools'
        // list rather than a copy.
        mFriendList = new List<MyNet.FriendsItem>();
        mFriendList = AdminTools.Instance.m_ListFriends;

        for (int i = 0; i < mFriendList.Count; i++)
        {
            GameObject go = Instantiate(Resources.Load("UI/Shop/FriendItem")) as GameObject;
            MyNet.FriendsItem itme = new MyNet.FriendsItem();
            itme = mFriendList[i];
            go.GetComponent<FriendItem>().SetItem(itme);          
            ExClass.AddChild(m_Grid, go);
            go.transform.localScale = new Vector3(1, 1, 1);
        }
        // Runs after all rows are added so the grid lays them out in one pass.
        m_Grid.GetComponent<UIGrid>().Reposition();
    }
}
