/*
 * One row of a friend list: SetItem fills the row from a friend record and keeps the friend's ID,
 * and a click on Btn hands that name and ID to PresentData and opens PresentCtrl's confirm frame.
 */
using UnityEngine;

public class FriendItem : MonoBehaviour {
    public UISprite Head;
    public UISprite Vip;
    public UILabel Name;
    public UILabel Level;
    public GameObject Btn;
    int ID;
	// Use this for initialization
	void Start () {
        UIEventListener.Get(Btn).onClick = SendCB;
	}

    public void SetItem(MyNet.FriendsItem item)
    {
        Level.text = "LV." + item.ilever;
        Head.spriteName = "Toux_da_0" + item.itouxiang;
        Name.text = item.FriendsName;
        showVip(item.ivip);
        this.ID = item.FriendsId;
    }

    private void showVip(int vip)
    {
        if (vip == 0)
        {
            Vip.gameObject.SetActive(false);
            return;
        }
        Vip.gameObject.SetActive(true);
        // Vip level 0 hides the badge; otherwise the sprite suffix is the level plus 18, so level
        // 2 picks suffix 20.
        vip = 18 + vip;
        Vip.spriteName = "Gongy_img_" + vip;
    }

    void SendCB(GameObject o)
    {
        PresentData.Instance.curFriendName = Name.text;
        PresentData.Instance.curSendId = ID;
        PresentCtrl.Instance.ShowSureFrame();
    }
}
