/*
 * Start refreshes SignButton state and runs SignRootNode.XinSign. A Queding click sets
 * SignStateSet, zeroes SignRootNode.tag, submits through UISignButtonNet, then refreshes the hall
 * icon and sets DaTingRootNode.isShowSign. Awake exposes the instance statically.
 */
using UnityEngine;
using System.Collections;


public class signxinban : MonoBehaviour {
    public static signxinban instance;

    public enum ItemType
    {
        Queding,
        Quxiao,
    }
    public ItemType type;
     
    public  int saveState;
    public int saveSign;

  
    void Awake()
    {
        instance = this;
    }
	// Use this for initialization
	void Start () {
        SignButton.instance.SetState();
        SignRootNode.Instance.XinSign();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnClick()
    {
        if (type == ItemType.Queding)
        {
          

            GameMessageMgr.Instance.SignStateSet = true;
            SignRootNode.Instance.tag = 0;//新加拉取的时候不再跳转到九宫格界面 直接展示九宫格
            UISignButtonNet.Instance.submit();

           
            SignButton.instance.SetState();//更新大厅图标的状态
            DaTingRootNode.Instance.isShowSign = true;//让大厅的排序延时执行,确保拿到签到按钮的状态了
        }

    }

    /// <summary>
    /// A zero-second wait still yields until the next frame. After it, this switches to the DaTing
    /// UI, fetches the reward panel and shows the sign reward.
    /// </summary>
    IEnumerator Signwait()
    {
        yield return new WaitForSeconds(0);
        UIMgr.Instance.ChangeUI(UIMgr.UIType.DaTing);
        UIMgr.Instance.GetPanel(UIMgr.UIType.RewardPanel);
        ActivityRewardPanel.Instance.ShowSignReward();
    }
}
