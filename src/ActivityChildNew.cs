/*
 * One row of the activity list, filled in by ActivityControlNew.CreateActivityChild. Its button
 * either claims the prize with a getPrize request or, for a row that cannot be claimed yet, opens
 * the screen that matches the activity type.
 */
using UnityEngine;

public class ActivityChildNew : MonoBehaviour {
	/// <summary>
	/// Each row's Awake overwrites this, so it refers to the row awakened last.
	/// </summary>
	public static ActivityChildNew instance;

	public UISprite _icon;
	public UILabel _title;
	public UILabel _process;
	public UILabel _time;
	public UILabel _describe;
	public GameObject _backGroud;
	public UIButton _button;
    public UISprite _btnSprite;

	/// <summary>
	/// Holds a ButtonType value, set from the row's _state when the row is created.
	/// </summary>
	public int _buttonType;
	/// <summary>
	/// Holds an ActivityType value, which is the server type minus one.
	/// </summary>
	public int _activityType;
	public int _activityId;

	public void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{
        UIDragScrollView dragScroll = transform.GetComponent<UIDragScrollView>();
        // Lets a drag that starts on this row scroll the shared list.
        dragScroll.scrollView = ActivityControlNew.Instance._scrollView;

		UIEventListener.Get(this._button.gameObject).onClick = ButtonOnClick;
	}

	void ButtonOnClick(GameObject button)
	{
		if(this._buttonType == (int)ActivityControlNew.ButtonType.Get)//领取
		{
			JSONObject iconObj2 = new JSONObject();
			iconObj2.AddField ("activity_id", this._activityId);
			MyNet.SocketClient.Instance.RequestAsyn ("gamelogic.activity.getPrize", iconObj2);
			UIMgr.Instance.ShowNetLoading();

            // Hiding the button after the request keeps the same prize from being requested twice
            // from this row.
            button.gameObject.SetActive(false);
		}
		else if(this._buttonType == (int)ActivityControlNew.ButtonType.GoToUI)//去哪个界面
		{
			// Login and Weibo rows do nothing when pressed.
			switch(this._activityType)
			{
			case (int)ActivityControlNew.ActivityType.FirstChargeDoube:
                MoneyControl.Instance.SetDiamondShow();
				break;
			case (int)ActivityControlNew.ActivityType.Vip:
				UIMgr.Instance.ChangeUI(UIMgr.UIType.Vip);
				break;
			case (int)ActivityControlNew.ActivityType.Login:
				break;
			case (int)ActivityControlNew.ActivityType.Task:
                ZhuceRootNode.IsGoPVE = true;
                UIMgr.Instance.ChangeUI(UIMgr.UIType.ZhuCe);

                if (NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.StartBossOrangutan))
                {
                    Debug.Log("不强制刷森林场景");
                    // Random.Range with int arguments excludes the upper bound, so the id is 0 or
                    // 1.
                    MapCreator.Instance.scene_id = (uint)Random.Range(0, 2);
                    Debug.Log("随机出场景id=" + MapCreator.Instance.scene_id);
                }
                else
                {
                    Debug.Log("强制刷森林场景");
                    MapCreator.Instance.scene_id = 1;
                }

				break;
			case (int)ActivityControlNew.ActivityType.Weibo:
				break;
			case (int)ActivityControlNew.ActivityType.FirstGift:
				MoneyControl.Instance.SetDiamondShow();
				break;
			case (int)ActivityControlNew.ActivityType.Charge:
				MoneyControl.Instance.SetDiamondShow();
				break;
            case (int)ActivityControlNew.ActivityType.CDKey:
                // Opens the code entry dialog held by the controller.
                ActivityControlNew.Instance._gameObjectCDKey.gameObject.SetActive(true);
                break;
			}
		}
	}
}
