/*
 * Network layer for the doudou shop and slot machine, kept as a lazily created singleton. Its
 * constructor registers one handler per gamelogic.gamble route; each send method posts a JSON
 * request and shows the loading overlay, and the matching receive method hides it, parses the
 * reply and raises an event for the UI. Ownership is gathered in _buyInfo across replies and
 * pushed out whole through hasBuyInfoEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ShopDouDouNet {

    public delegate void CheckFirstSlotPrizeHandler( int i );
    public event CheckFirstSlotPrizeHandler checkFirstSlotPrizeEvent;
    
    public delegate void SlotPrizeHandler( int i );
    public event SlotPrizeHandler slotPrizeEvent;
    
    public delegate void PrizeRecordInfoHandler( OnePrizeRecordInfo[] info );
    public event PrizeRecordInfoHandler prizeRecordInfoEvent;
    
    public delegate void HasBuyInfoHandler( Dictionary<int, string> info );
    public event HasBuyInfoHandler hasBuyInfoEvent;
    
    public delegate void DiamondLessHandler( bool b );
    public event DiamondLessHandler diamondLessEvent;
    
    public delegate void SlotSuccessHandler ( bool b );
    public event SlotSuccessHandler slotSuccessEvent;

	private static ShopDouDouNet _instance = null;
	/// <summary>
	/// Maps item id to the ownership text shown on shop items; entries are only added or
	/// overwritten, never removed.
	/// </summary>
	public Dictionary<int, string> _buyInfo;

	public ShopDouDouNet() {
		_buyInfo = new Dictionary<int, string>();
		MyNet.GameMsgHandler.Instance.AddCustomHandler( "gamelogic.gamble.buy", receiveShopDouDouItem );
		MyNet.GameMsgHandler.Instance.AddCustomHandler( "gamelogic.gamble.list", receiveSlotRecord );
		MyNet.GameMsgHandler.Instance.AddCustomHandler( "gamelogic.gamble.do", receiveSlotPrize );
		MyNet.GameMsgHandler.Instance.AddCustomHandler( "gamelogic.gamble.ownList", receiveHasBuyDDItem );
		MyNet.GameMsgHandler.Instance.AddCustomHandler( "gamelogic.gamble.checkFirst", receiveCheckFirstSlotPrize );
	}

	/// <summary>
	/// The first call constructs the instance, which also registers the message handlers; later
	/// calls return that same object.
	/// </summary>
	public static ShopDouDouNet instance() {
		if ( _instance == null ) {
			_instance = new ShopDouDouNet();
		}
		return _instance;
	}
	
	private void setBuyInfo( int key, string value ) {
		if ( _buyInfo.ContainsKey( key ) ) {
			_buyInfo[key] = value;
		}
		else {
			_buyInfo.Add( key, value );
		}
	}
	
	//发送 购买请求 gamelogic.gamble.buy
	public void sendBuyShopDouDouItem( int Id ) {
		JSONObject jsObj = new JSONObject( JSONObject.Type.OBJECT );
		jsObj.AddField( "id", Id );
		MyNet.SocketClient.Instance.RequestAsyn( "gamelogic.gamble.buy", jsObj );
		UIMgr.Instance.ShowNetLoading();
	}
	
	//接收 购买回应 gamelogic.gamble.buy
	void receiveShopDouDouItem( int cmd, SimpleJSON.JSONNode j ) {
		UIMgr.Instance.HideNetLoading();
		if ( j.HasField( "result" ) ) {
			int resultType = j.GetField( "result" ).n;
			if ( 0 == resultType ) {
				int item_ids = j.GetField( "item_ids" ).n;
				int expire_time = j.GetField( "expire_time" ).n;
				setBuyInfo( item_ids, "已拥有" );
				refurbishHasBuyInfo();
				NoticeWindowsController.Instance.ShowTips( "购买成功!" );
			}
			else if ( 2 == resultType ) {
				NoticeWindowsController.Instance.ShowTips( "豆豆不足!" );
			}
		}
		else {
			NoticeWindowsController.Instance.ShowTips( "购买失败!" );
		}
	}
	
	//发送 获取领取记录请求 gamelogic.gamble.list
	public void sendGetSlotRecord() {
		JSONObject jsObj = new JSONObject( JSONObject.Type.OBJECT );
		MyNet.SocketClient.Instance.RequestAsyn( "gamelogic.gamble.list", jsObj );
		UIMgr.Instance.ShowNetLoading();
	}
	
	//接收 获取领取记录回应 gamelogic.gamble.list
	void receiveSlotRecord(int cmd, SimpleJSON.JSONNode j) {
		UIMgr.Instance.HideNetLoading();
		// The array always has ten slots; fewer entries leave the rest null, and a missing list
		// still raises the event with an all-null array after the tip.
		OnePrizeRecordInfo[] itemInfo = new OnePrizeRecordInfo[10];
		SimpleJSON.JSONArray l = j.list;

		if ( null != l )
		{
			for( int i = 0; i < l.Count && i < itemInfo.Length; i++ )
			{
				int gamble_id = l[i].GetField( "gamble_id" ).n;
				string time = l[i].GetField( "create_time" ).str;
				// Prize name and amount come from the local table by gamble_id, not from the
				// reply.
				string name = ALLGameTables.ReadAllTables.Instance.getShopDouDouSlotPrizeName( gamble_id );
				int num = ALLGameTables.ReadAllTables.Instance.getShopDouDouSlotPrizeNum( gamble_id );
				itemInfo[i] = new OnePrizeRecordInfo( name, time, num );
			}
		}
		else 
		{
			NoticeWindowsController.Instance.ShowTips( "获取记录失败!" );
		}
		prizeRecordInfoEvent( itemInfo );
	}
	
	//发送 抽奖请求 gamelogic.gamble.do
	public void sendGetSlotPrize() {
		JSONObject jsObj = new JSONObject( JSONObject.Type.OBJECT );
		MyNet.SocketClient.Instance.RequestAsyn( "gamelogic.gamble.do", jsObj );
		UIMgr.Instance.ShowNetLoading();
	}
	
	//接收 抽奖回应 gamelogic.gamble.do
	void receiveSlotPrize( int cmd, SimpleJSON.JSONNode j ) {
		UIMgr.Instance.HideNetLoading();
		if ( j.HasField( "result" ) ) {
			int resultType = j.GetField( "result" ).n;
			if ( 0 == resultType ) {
				int gamble_id = j.GetField( "gamble_id" ).n;
				slotPrizeEvent( gamble_id );
				slotSuccessEvent( true );
				if ( j.HasField( "item_num" ) ) {
					int num = j.GetField( "item_num" ).n;
					ScoreMgr.Instance.SetSlotTicket( num );
					ALLGameTables.ReadAllTables.Instance.SetShopBagByID( 600, num );
				}
			}
			else if ( 1 == resultType ) {
				NoticeWindowsController.Instance.ShowTips( "系统原因!" );
			}
			else if ( 2 == resultType ) {
				diamondLessEvent( true );
			}
		}
		else {
			NoticeWindowsController.Instance.ShowTips( "抽奖失败!" );
		}
	}
	
	//发送 请求已购买的兜兜商品信息 gamelogic.gamble.ownList
	public void sendHasBuyDDItem() {
		JSONObject jsObj = new JSONObject( JSONObject.Type.OBJECT );
		MyNet.SocketClient.Instance.RequestAsyn( "gamelogic.gamble.ownList", jsObj );
		UIMgr.Instance.ShowNetLoading();
	}
	
	//接收 已购买兜兜商品信息回应 gamelogic.gamble.ownList
	void receiveHasBuyDDItem( int cmd, SimpleJSON.JSONNode j ) {
		UIMgr.Instance.HideNetLoading();
		SimpleJSON.JSONArray l = j.list;
		if ( null != l ) {
			for( int i = 0; i < l.Count; i++ ) {
				int item_ids = l[i].GetField( "item_ids" ).n;
				int expire_time = l[i].GetField( "expire_time" ).n;
				setBuyInfo( item_ids, "已拥有" );
			}
			refurbishHasBuyInfo();
		}
		else {
			NoticeWindowsController.Instance.ShowTips( "获取记录失败!" );
		}
	}
	
	//发送 获取是否有免费抽奖机会 gamelogic.gamble.checkFirst
	public void sendCheckFirstSlotPrize() {
		JSONObject jsObj = new JSONObject( JSONObject.Type.OBJECT );
		MyNet.SocketClient.Instance.RequestAsyn( "gamelogic.gamble.checkFirst", jsObj );
		UIMgr.Instance.ShowNetLoading();
	}
	
	//接收 获取是否有免费抽奖机会回应 gamelogic.gamble.checkFirst
	void receiveCheckFirstSlotPrize(int cmd, SimpleJSON.JSONNode j) {
		UIMgr.Instance.HideNetLoading();
		if ( j.HasField( "result" ) ) {
			int resultType = j.GetField( "result" ).n;
			if ( 0 == resultType ) {
				int first = j.GetField( "first" ).n;
				checkFirstSlotPrizeEvent( first );
			}
			else {
				NoticeWindowsController.Instance.ShowTips( "result 非零!" );
			}
		}
		else {
			NoticeWindowsController.Instance.ShowTips( "没有 resul!" );
		}
	}
	
	public void refurbishHasBuyInfo() {
		hasBuyInfoEvent( _buyInfo );
	}
	
	/// <summary>
	/// Adds the seconds to the Unix epoch with no time zone conversion and formats with the current
	/// culture's short general pattern "g", which omits seconds.
	/// </summary>
	public string transformSecondToString( int timevalue ) {
		DateTime time = new DateTime(1970, 1, 1).AddSeconds(timevalue);
		return time.ToString("g");
	}
	
}
