/*
 * Handles the in-game revive. yaoshuizhanshiFuHuo chooses a revive type from the potion count
 * (shop item 400) and the diamond count, sends it through SendFuHuoBuy as a
 * "gamelogic.gamepve.revive" request, and records the choice in the static mShowType. The
 * singleton's constructor registers ReceiveFuHuoBuy on the same route, so replies are handled only
 * once f_Instance has been created. ReceiveFuHuoBuy combines mShowType with the server's result to
 * close or reopen the revive UI, use up a cached potion, or go to settlement.
 */
using UnityEngine;

public class FuHuoNet {
	/// <summary>  type = 1 ;复活药水
	/// 
	/// type = 2 ;钻石复活  
	/// 
	/// type = 3     广告复活
	/// 
	/// 
	/// 回复
	/// 
	/// result 0； 正常复活
    /// 1：失败
    /// 2、vip复活次数用完了
	/// </summary>
public static int mShowType;	
	public int m_FuHuoId;
	public int m_Id;
	public int m_FuHuoNum;
	public int m_Num;
	public static     int  zuanshi;
	static System.Predicate<ALLGameTables.OneShop> pm;
	public FuHuoNet()
	{ 
	   // Registered once per instance, so each extra FuHuoNet object would add another handler for
	   // this route.
	   MyNet.GameMsgHandler.Instance.AddCustomHandler ("gamelogic.gamepve.revive", ReceiveFuHuoBuy);
	}
	#region 标准单例写法
	static FuHuoNet f_instance=null;
	public static FuHuoNet f_Instance
	{
		get
		{
			if(f_instance==null)
			{
				f_instance=new FuHuoNet();
			}

			return f_instance;
		}
	}
	#endregion

	/// <summary>
	/// 复活购买
	/// </summary>
	/// <param name="id"> 类型标识</param>
	public void SendFuHuoBuy(int id )
	{ 
		JSONObject j = new JSONObject (JSONObject.Type.OBJECT);
		j.AddField ("type", id);
	      Debug.Log("fuguounm");
		MyNet.SocketClient.Instance.RequestAsyn ("gamelogic.gamepve.revive",j);
		// Paired with HideNetLoading at the end of ReceiveFuHuoBuy.
		UIMgr.Instance.ShowNetLoading();
	}

	public void startgame(int id )
	{ 
		 Debug.Log("gamelogic.gamepve.start");
		JSONObject j = new JSONObject (JSONObject.Type.OBJECT);
		j.AddField ("type", id);
		Debug.Log ("id==:"+id);
		MyNet.SocketClient.Instance.RequestAsyn ("gamelogic.gamepve.start",j);
	}

   void ReceiveFuHuoBuy(int cmd,SimpleJSON.JSONNode j)
	{
		 
	    if(j.HasField("result"))
	   {
			Debug.Log("result");
			int Result=(int)j.GetField("result").n;
//			0： 正常复活
//				1：失败
//				2、vip复活次数用完了
			Debug.Log("resultfuohu"+Result);
			if (Result==0) {
				// paid: the revive page and the canvas' offer (and its countdown) go, the 3-2-1 (FuHuoDaoJiShi) revives
				UIMgr.Instance.HideUI (UIMgr.UIType.FuHuo_UI);
				NormalMainSet.m_sInstance.StopCoroutine ("ShowFuHuoTipsCoroutine");
				if (FuHUOShanXingDAOJiShi.instance != null) FuHUOShanXingDAOJiShi.instance.DissInvoke ();
				ButtonM.Instance.fuhuodaojishi.SetActive (false);
				ButtonM.Instance.fuhuo.SetActive (true);
				if (mShowType==1) {
					ALLGameTables.OneShop pdhy= ALLGameTables.ReadAllTables.Instance.Shops.Find((ALLGameTables.OneShop item) => {

						return  item.item_id==400;   

					});
					// Lowers the cached potion count without letting it go below zero: 1 becomes
					// 0, and 0 stays 0.
					pdhy.number=pdhy.number>0?pdhy.number-1:0;
				}
			} else if (Result==1) {
				// Switches to type 3 before the tips are shown again.
				mShowType = 3;
				NormalMainSet.m_sInstance.ShowFuHuoTips ();
				MapCreator.Instance.DestoryAllScene ();
			} else if (Result==2) {
				NoticeWindowsController.Instance.ShowTips ("购买VIP获得额外复活次数");
				UIMgr.Instance.HideUI (UIMgr.UIType.FuHuoDaoJiShi);
				NormalMainSet.m_sInstance.StopCoroutine ("ShowFuHuoTipsCoroutine"); // the canvas' tips, not up yet when this comes
				Helper.OnJieSuan ();
			}
	   }
			UIMgr.Instance.HideNetLoading();
		// Runs after every reply, whichever result came back, or when there is none.
		NormalMainSet.m_sInstance.HideFuHuoTips ();
	}
	void Start () {
		 
	}
	
	void Update () {
		 
	}

	/// <summary>
	/// 药水数量没有  钻石数量不足   显示复活还是跳转到结算界面上  1 
	/// 做跳转结算
	/// </summary>
	public static void  yaoshuizhanshiFuHuo()
	{   
		if(BossLoader.Instance.bossCombat.IsOnBossCombating)
		{
			if(BossLoader.Instance.bossCombat.getBossID==4)
			{
				SoundManager.instance.PlayingSound("BOSS1Lose");
			}else if(BossLoader.Instance.bossCombat.getBossID==2)
			{
				SoundManager.instance.PlayingSound("BOSS2Lose");
			}
		}



	UIMgr.Instance.ShowUI (UIMgr.UIType.FuHuo_UI); // the revive page (its countdowns)
	int num=ALLGameTables.ReadAllTables.Instance.GetNumByShopID (400);
		Debug.Log ("----复活药水数量----:"+num);
		Debug.Log ("yaoshuizhanshiFuHuo  zuanshi::"+ScoreMgr.zuanshinum);

		// Examples: 2 potions send type 1; no potions and 20 diamonds send type 2; no potions and
		// 19 diamonds send nothing and take type 3.
		if(num>0)
		{

		    Debug.Log ("FuHuoNet.m_Instance.SendFuHuoBuy  --0 :");
			f_Instance.SendFuHuoBuy (1); // type 1: a potion
			mShowType = 1;


			NormalMainSet.m_sInstance.ShowFuHuoTips ();
        }else if(ScoreMgr.zuanshinum > 19){
			//购买钻石
			Debug.Log ("FuHuoNet.m_Instance.SendFuHuoBuy  --1");
			Debug.Log ("FuHuoNet.m_Instance.SendFuHuoBuy  zuanshi"+zuanshi);
			f_Instance.SendFuHuoBuy (2); // type 2: diamonds


			mShowType = 2;
			NormalMainSet.m_sInstance.ShowFuHuoTips ();
		}else{
			//显示复活界面  并且屏蔽钻石复活
			mShowType = 3;
			// No request goes out here, so no reply arrives and the net loading isn't shown.
			NormalMainSet.m_sInstance.ShowFuHuoTips ();
		}
	}
}
