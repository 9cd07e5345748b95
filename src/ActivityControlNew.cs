using UnityEngine;

//活动的逻辑控制，包括创建活动，领取活动奖励
public class ActivityControlNew : MonoBehaviour
{
    public UIScrollView _scrollView;
    public GameObject _activityGrid;
    public GameObject _gameObjectAward;
	public UILabel _labelAnnoutced;
    public GameObject _gameObjectCDKey;

    private string[] _giftIconNames = new string[] { "Huod_img_01", "Huod_img_03", "Huod_img_04", "Huod_img_04", "Huod_img_02", "Huod_img_01", "Huod_img_03", "Huod_img_03" };
    private string[] _buttonNames = new string[] { "Huod_text_04", "Huod_text_03", "Huod_text_04", "Huod_text_03", "Huod_text_05", "Huod_text_04", "Huod_text_04", "Huod_text_01", "Huod_text_02" };
    private string[] _buttonBackNames = new string[] { "Gongy_butt_21", "Gongy_butt_21", "Gongy_butt_21", "Gongy_butt_21", "Gongy_butt_20", "Gongy_butt_21", "Gongy_butt_21", "Gongy_butt_21"};

    public enum ButtonType
    {
        GoToUI = 0,
        Get = 1,
    };

    public enum ActivityType
    {
        FirstChargeDoube = 0,
        Vip = 1,
        Login = 2,
        Task = 3,
        Weibo = 4,
        FirstGift = 5,
        Charge = 6,
        CDKey = 7,
    };

    public enum GiftType
    {
        FirstChargeGift = 0,
        ActivityGift = 1,
        NoneGift = 2,
        ChargeGift = 3,
    };

    static ActivityControlNew _instance;
    public static ActivityControlNew Instance
    {
        get
        {
            if (null == _instance)
                _instance = new ActivityControlNew();
            return _instance;
        }
    }

    void Update()
    {
#if UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.G))
        {
            JSONObject msg = new JSONObject(JSONObject.Type.OBJECT);
            msg.AddField("content", "delete me");
            MyNet.SocketClient.Instance.RequestAsyn("gamelogic.chat.world", msg);
        }
#endif
    }

    // Use this for initialization
	void Awake () 
    {
        if (null == _instance)
        {
            _instance = this;
            this._gameObjectAward.SetActive(false);
        }
	}

	void Start () 
    {
	
	}

    public void CreateActivityChild()
    {
        bool canScroll = false;
        if (ActivityNetNew.Instance._dataList.Count <= 3)
        {
            canScroll = false;
        }
        else
        {
            canScroll = true;
        }

        foreach (ActivityDataNew data in ActivityNetNew.Instance._dataList)
        {
            GameObject tempObject = GameObject.Instantiate(Resources.Load("UI/Activity/ActivityChildShow")) as GameObject;
            ExClass.AddChild(this._activityGrid, tempObject);

            if (!canScroll)
            {
                tempObject.GetComponent<BoxCollider>().enabled = false;
            }
            tempObject.transform.localScale = new Vector3(1, 1, 1);

            ActivityChildNew activityChildNew = tempObject.GetComponent<ActivityChildNew>();
            activityChildNew._describe.text = data._describe;
            activityChildNew._time.text = data._time;
            activityChildNew._title.text = data._title;
            activityChildNew._activityId = data._activityId;
            activityChildNew._activityType = data._type - 1;
			
			if(data._process == 0)
			{
				activityChildNew._process.gameObject.SetActive(false);
			}
			else
			{
				activityChildNew._process.text = data._process.ToString();
			}

            activityChildNew._icon.spriteName = this._giftIconNames[activityChildNew._activityType];

            if (data._state == 1)//可以点击,显示领取按钮
            {
                activityChildNew._buttonType = (int)ButtonType.Get;
                activityChildNew._button.normalSprite = _buttonBackNames[_buttonBackNames.Length - 1];
                activityChildNew._btnSprite.spriteName = this._buttonNames[_buttonNames.Length - 1];
            }
            else//不可以点击，去哪个界面的按钮
            {
                activityChildNew._buttonType = (int)ButtonType.GoToUI;
                activityChildNew._button.normalSprite = _buttonBackNames[activityChildNew._activityType];
                activityChildNew._btnSprite.spriteName = this._buttonNames[activityChildNew._activityType];
            }

            if (data._type - 1 == (int)ActivityType.CDKey)
            {
                tempObject.SetActive(false);
            }
        }
    }

    public void ShowActivityAward()
    {
        _gameObjectAward.SetActive(true);
    }

    public void ShowResult()
    {
        if (ActivityNetNew.Instance._activityAwardData._result != 0)
        {
            ActivityCDKey key = _gameObjectCDKey.GetComponent<ActivityCDKey>();

            if (key)
            {
                key.ShowGetFail();
            }
        }
        else if (ActivityNetNew.Instance._activityAwardData._result == 0)
        {
            this._gameObjectCDKey.gameObject.SetActive(false);
            ShowActivityAward();
        }
    }

	public void SetAnnoutcedContent()
	{
		this._labelAnnoutced.text = ActivityNetNew.Instance._annountcedData._content;
	}
}
