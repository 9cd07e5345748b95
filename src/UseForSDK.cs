/*
 * Scene singleton for login, shop orders and the Android back key. SendShopID registers a reply
 * handler and sends a gamelogic.sdk.order request. A reply with result 0 stores the order id,
 * amount and notice URL, then calls Payment. SelectOrderAtatus follows the same pattern for
 * gamelogic.sdk.selectOrder.
 */
using UnityEngine;

public class UseForSDK : MonoBehaviour {

	static public UseForSDK instance;

	public bool LoginSuccess = false;
	public string RecievedMessage;

	public  string RecievedMIsession = null;
	public  string RecievedMINickeName = null;
	public string T360UserID = null;
	public string UserId = null;        // uid

    
    int OrderID = 0;
    int ShopID = 0;
    int OrderAmount = 0;

	string Notice_uri = null;

	string AppName = "逃离逗逗星";

	void Awake()
	{
		// instance always points at the most recently awakened copy.
		instance = this;
	}

	/// <summary>
	/// 切换用户账号
	/// </summary>
	public void ApplyForChangeLogin()
	{
		UIMgr.Instance.ChangeUI(UIMgr.UIType.LogIn);
		LoginRootNode.Instance.ChangeUI(LoginRootNode.SceneType.login);
	}

	/// <summary>
	/// 申请登录
	/// </summary>
	public void ApplyForLogin()
	{
        UIMgr.Instance.StartGameMe();
	}

	public void Payment()
	{
        // the billing service takes the order; a paid one is checked with the server
        if (Billing.Pay(OrderID, ShopID, OrderAmount, Notice_uri))
        {
            SelectOrderAtatus(OrderID);
        }
    }


    public void SendShopID(int shopid)
    {
        ShopID = shopid;
        // The handler is registered before sending so the reply finds it, and GetOrderID removes
        // it on the first reply.
        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.sdk.order", GetOrderID);
        JSONObject json = new JSONObject();
        json.AddField("shop_id", (int)shopid);
        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.sdk.order", json);
    }

    private void GetOrderID(int cmd, SimpleJSON.JSONNode j)
    {
        MyNet.GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.sdk.order", GetOrderID);

        // A nonzero or absent result changes nothing and skips Payment. Fields missing from a
        // successful reply leave the earlier OrderID, OrderAmount and Notice_uri values in place.
        if (j.HasField("result") && (int)j.GetField("result").n == 0)
        {

            if (j.HasField("order_id"))
            {
                OrderID = (int)j.GetField("order_id").n;
            }

            if (j.HasField("amount"))
            {
                OrderAmount = (int)j.GetField("amount").n;
            }

            if (j.HasField("notice_url"))
            {
                Notice_uri = (string)j.GetField("notice_url").str;
            }

            Payment();

        }
    }




    public void SelectOrderAtatus(int orderid)
    {
        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.sdk.selectOrder", GetStatus);
        JSONObject json = new JSONObject();
        json.AddField("order_id", (int)orderid);
        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.sdk.selectOrder", json);
    }

    private void GetStatus(int cmd, SimpleJSON.JSONNode j)
    {
        MyNet.GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.sdk.selectOrder", GetStatus);

        if (j.HasField("result"))
        {

        
        }
    }





	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown(KeyCode.Escape))
			{
			    // Escape doubles as the Android back key; pressing it calls RunnerQuit on the
			    // current Unity activity.
			    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			    jo.Call("RunnerQuit");
			}
	}

    /// <summary>
    /// Only the latest message is kept, and earlier ones are overwritten.
    /// </summary>
    void MessageForUnity(string str)
    {
       RecievedMessage = str;
    }
    void OnGUI()
    {
       
    }
}
