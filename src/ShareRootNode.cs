/*
 * Share panel. Awake finds its label and three share buttons by child name, hooks each button's
 * click and records the instance for the static Instance property. Every share button shows the
 * same success tip and then sends an empty JSON object as the gamelogic.sdk.attention request. A
 * separate private method sends a help request after a lost PvE or PvP match, based on
 * JieSuanUIController's state.
 */
using UnityEngine;

public class ShareRootNode : MonoBehaviour {
	
	//微博客户端
	public enum Client
	{
		sina_weibo,//新浪
		tencent_weibo,//腾讯
		tencent_weixin,//朋友圈
	}
	
	public Client mCur_client;
	
	
	//标签
	public GameObject mLabel;
	
	//新浪微博按钮
	private GameObject mSinaWeiboButton;
	//腾讯微博按钮
	private GameObject mTencentWeiBoButton;
	//腾讯微信按钮
	private GameObject mTencentWinXinButton;
	
	
	//是否需要联网
	public bool mIsNeedNet;
	
	/// <summary>
	/// Set in Awake, so Instance returns null until this object has woken.
	/// </summary>
	private static ShareRootNode sInstance;
	
	void Awake()
	{
		// FindChild needs children named exactly Label, WeiBo_Sina, WeiBo_Tencent and
		// WeiXin_Tencent. A missing child makes .gameObject throw and stops Awake before sInstance
		// is set.
		mLabel = this.transform.FindChild("Label").gameObject;
		mSinaWeiboButton = this.transform.FindChild("WeiBo_Sina").gameObject;
		mTencentWeiBoButton = this.transform.FindChild("WeiBo_Tencent").gameObject;
		mTencentWinXinButton = this.transform.FindChild("WeiXin_Tencent").gameObject;
		
		UIEventListener.Get(mSinaWeiboButton).onClick = SinaWeiBoButton;
		UIEventListener.Get(mTencentWeiBoButton).onClick = TencentWeiBoButton;
		UIEventListener.Get(mTencentWinXinButton).onClick = TencentWeiXinButton;
		
		sInstance = this;
	}
	
	public static ShareRootNode Instance
	{
		get
		{
			return sInstance;
		}
	}
	



	/// <summary>
	/// 新浪微博按钮 转发的地方
	/// </summary>
	/// <param name="o">O.</param>
	void SinaWeiBoButton(GameObject o)
	{
		// The success tip is shown before the request is sent, and no reply is awaited.
		NoticeWindowsController.Instance.ShowTips("分享成功");

		JSONObject value = new JSONObject(JSONObject.Type.OBJECT);
		MyNet.SocketClient.Instance.RequestAsyn("gamelogic.sdk.attention",value); 
	}
	/// <summary>
	/// 腾讯微博按钮
	/// </summary>
	/// <param name="o">O.</param>
	void TencentWeiBoButton(GameObject o)
	{
		NoticeWindowsController.Instance.ShowTips("分享成功");
		JSONObject value = new JSONObject(JSONObject.Type.OBJECT);
		MyNet.SocketClient.Instance.RequestAsyn("gamelogic.sdk.attention",value); 
	}
	/// <summary>
	/// 腾讯微信按钮
	/// </summary>
	/// <param name="o">O.</param>
	void TencentWeiXinButton(GameObject o)
	{
		NoticeWindowsController.Instance.ShowTips("分享成功");
		JSONObject value = new JSONObject(JSONObject.Type.OBJECT);
		MyNet.SocketClient.Instance.RequestAsyn("gamelogic.sdk.attention",value); 
	}
	
	
	
	/// <summary>
	/// 选择发送消息 
	/// </summary>
	private void SelectSendMsg()
	{

		Vector3 scale = new Vector3(1,1,1);
		
		
		//需要联网
		if(JieSuanUIController.Instance.cur_model == Cur_Model.pve)
		{
			if(JieSuanUIController.Instance.mIsPveWin == false)//失败
			{
				GameHelpNet.Instance.SendCreatePveHelpMsg();
			}
		}
		//需要联网
		else if(JieSuanUIController.Instance.cur_model == Cur_Model.pvp)
		{
			if(JieSuanUIController.Instance.mIsPvpWin == false)
			{
				// The PvP help request passes the fixed argument 111.
				GameHelpNet.Instance.SendCreatePvpHelpMsg(111);
			}
		}
	}
}
