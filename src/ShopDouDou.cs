/*
 * Drives the doudou shop panel: a slot machine whose displayed spin cost is one ticket, 1000
 * doudou or 10 diamonds, plus a purchase confirmation, a prize record list and newcomer guide
 * elements. Start wires the buttons and subscribes to ShopDouDouNet events, then asks the server
 * whether a free spin is available, and the reply can switch the panel into free mode. Update
 * polls ScoreMgr and, when any cached count differs, reruns the three show methods in a fixed
 * order that decides which cost is shown. A spin click sends a request, and the server's prize id
 * reaches startSpinTo, which turns it into a SpinSlot stop index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopDouDou : MonoBehaviour {
	
	public static ShopDouDou instance;
	
	 /// <summary>
	 /// Records which currency the current cost display uses; set by showFreeLogic and by the three
	 /// show methods.
	 /// </summary>
	 enum SlotType { eFree = 0, eTicket, eDoudou, eDiamond };
	 /// <summary>
	 /// Prize ids that addPrizeResultItem credits locally: id 6 adds one slot ticket, id 8 adds
	 /// five diamonds.
	 /// </summary>
	 const int _slotTickIndex      = 6;
	 const int _diamondIndex       = 8;

	 OnePrizeRecordInfo[] _prizeRecordList;

	////////////////////////////////////////////////
	//▲新手引导界面元素
	public GameObject _btFirstButton;
	public GameObject _showByDiamond;
	public GameObject _newGuideLb;
	public GameObject _newGuideEffect;
	//
	///////////////////////////////////////////////
	
	
	///////////////////////////////////////////////
	//▲用于显示的元素，如：豆豆数量、钻石数量、门票数量
	public GameObject _btBuyDiamond;//购买钻石的按钮
	public GameObject _btPrizeRecord;	//点击查看中奖记录
	public UILabel _showDouDouNum;		//显示豆豆数量
	public UILabel _showDiamondNum;		//显示钻石数量
	public UILabel _showTicketNum;		//显示门票数量
	public GameObject _doudouIcon;		//点击开奖的图标
	public GameObject _diamondIcon;		//点击开奖的图标
	public GameObject _slotTickIcon;	//点击开奖的图标
	public UILabel _showNum;			//开奖消耗数量
	public GameObject _showFreeTip;		//老虎机界面免费logo1
	public GameObject _showFree;		//老虎机界面免费logo2
	public GameObject _prizeRecord;		//老虎机界面，领取记录界面
	public GameObject _btClosePrizeRecord;	//老虎机界面，领取记录界面关闭
	public GameObject[] _recordBar;			//老虎机界面，领取记录界面－－items

	public GameObject _confirmBuy;			//确认购买提示
	public GameObject _itemName;			//购买项名称
	public GameObject _itemPirce;			//购买项价格
	public GameObject _btCloseConfirmBuy;	//关闭确认购买
	public GameObject _btConfirmBuyOk;		//确认购买
	public GameObject _btConfirmBuyCancel;	//取消购买

	public GameObject _prizeTips;			//提示获得
	public GameObject _prizeTipsLb;			//提示获得

	public GameObject _btStartSlot;			//点击开的夺宝转动图标
	//
	///////////////////////////////////////////////
	

	public SpinSlot _spinSlotScript;
	/// <summary>
	/// Shop item id chosen in openConfirmBuy and sent by confirmBuyItem; -1 until a confirmation
	/// has been opened.
	/// </summary>
	int _buyShopItemId = -1;
	/// <summary>
	/// Cached counts; resetting them to -1 makes the next Update see a difference and redraw,
	/// unless ScoreMgr itself reports -1.
	/// </summary>
	int _douDouNum = -1;
	int _diamondNum = -1;
	int _slotTickNum = -1;
	bool _hasGuide = false;
	/// <summary>
	/// True while the server says the next spin is free; Update skips refreshing so the free logos
	/// are not replaced by a cost.
	/// </summary>
	bool _isFirstSlot;		//免费
	SlotType _curSlotType;

	public int douDouNum { set { _douDouNum = value; } get { return _douDouNum; } }
	public int slotTickNum { set { _slotTickNum = value; } get { return _slotTickNum; } }
	public int diamondNum { set { _diamondNum = value; } get { return _diamondNum; } }
	
	void Awake() {
		instance = this;
	}
	
	/// <summary>
	/// OnEnable runs before Start on the first activation, so the guide flag is tested before Start
	/// records it with SetNewGuideState; the guide button, label and effect are shown only while
	/// the test returns false.
	/// </summary>
	void OnEnable() {
		_douDouNum = -1;    _diamondNum = -1; _slotTickNum = -1;
		_hasGuide = NewComerGuide.Instance.testGuideStateFlag( NewComerGuide.GuideState.DouDou );
		if ( _hasGuide ) {
			_btFirstButton.SetActive( false );
			_newGuideLb.SetActive( false );
			_newGuideEffect.SetActive( false );
		}
		else {
			_btFirstButton.SetActive( true );
			_newGuideLb.SetActive( true );
			_newGuideEffect.SetActive( true );
		}
	}

	/// <summary>
	/// If the panel is closed while the reel is still turning, the pending prize is credited
	/// through addPrizeResultItem using the reel's current slot number, then the caches are reset.
	/// </summary>
	void OnDisable() {
		if ( !_spinSlotScript.IsStop() ) {
			addPrizeResultItem( _spinSlotScript.getSlotNo() );
		}
		_douDouNum = -1;    _diamondNum = -1; _slotTickNum = -1;
	}

	/// <summary>
	/// ShopDouDouNet is a singleton that outlives this panel, so the handlers added in Start must
	/// be removed or its events would keep calling into a destroyed component.
	/// </summary>
	void OnDestroy() {
		ShopDouDouNet.instance().checkFirstSlotPrizeEvent -= setFirstSlotPrize;
		ShopDouDouNet.instance().slotPrizeEvent -= startSpinTo;
		ShopDouDouNet.instance().slotSuccessEvent -= dealSlotSuccess;
		ShopDouDouNet.instance().prizeRecordInfoEvent -= setPrizeRecordInfo;
		ShopDouDouNet.instance().diamondLessEvent -= setDiamondLessShow;
	}

	void Start () {
		UIEventListener.Get( _btPrizeRecord ).onClick = openPrizeRecord;
		UIEventListener.Get( _btClosePrizeRecord ).onClick = closePrizeRecord;
		UIEventListener.Get( _btCloseConfirmBuy ).onClick = closeConfirmBuy;
		UIEventListener.Get( _btConfirmBuyOk ).onClick = confirmBuyItem;
		UIEventListener.Get( _btConfirmBuyCancel ).onClick = cancelBuyItem;
		UIEventListener.Get( _btStartSlot ).onClick = startSlot;
		UIEventListener.Get( _btBuyDiamond ).onClick = buyDiamond;
		UIEventListener.Get( _btFirstButton ).onClick = clickFirstButton;
		// Handlers are attached before sendCheckFirstSlotPrize so the free-spin reply finds a
		// listener.
		ShopDouDouNet.instance().checkFirstSlotPrizeEvent += setFirstSlotPrize;
		ShopDouDouNet.instance().slotPrizeEvent += startSpinTo;
		ShopDouDouNet.instance().slotSuccessEvent += dealSlotSuccess;
		ShopDouDouNet.instance().prizeRecordInfoEvent += setPrizeRecordInfo;
		ShopDouDouNet.instance().diamondLessEvent += setDiamondLessShow;
		NewComerGuide.Instance.SetNewGuideState( NewComerGuide.GuideState.DouDou );
		ShopDouDouNet.instance().sendCheckFirstSlotPrize();
	}

	void Update() {
		if ( _isFirstSlot ) {
			return;
		}
		// Any mismatch redraws all three; the order matters because showDouDouIcon reads the
		// ticket count just stored by showSlotTickIcon, and showDiamondIcon reads the doudou count
		// stored by showDouDouIcon.
		if ( _slotTickNum != ScoreMgr.Instance.GetSlotTicket() || 
			_douDouNum != ScoreMgr.Instance.GetTotalCredit() ||
			_diamondNum != ScoreMgr.Instance.GetTotalDaibi() ) {
			showSlotTickIcon();
			showDouDouIcon();
			showDiamondIcon();
		}
	}

	void openPrizeRecord ( GameObject obj ) {
		_prizeRecord.SetActive( true );
		ShopDouDouNet.instance().sendGetSlotRecord();
	}

	/// <summary>
	/// Fills at most ten record bars; null entries (receiveSlotRecord pads its array to ten) and
	/// unassigned bars are skipped, leaving those bars as they were.
	/// </summary>
	void setPrizeRecordInfo ( OnePrizeRecordInfo[] prizeRecordList ) {
		int listCount = ( prizeRecordList.Length > 10 ? 10 : prizeRecordList.Length );
		for ( int i = 0; i < listCount; i++ ) {
			if ( prizeRecordList[i] != null && _recordBar[i] != null ) {
				_recordBar[i].transform.FindChild( "prizeval" ).GetComponent<UILabel>().text = "您获得了";
				_recordBar[i].transform.FindChild( "timeval" ).GetComponent<UILabel>().text = prizeRecordList[i].name 
					+ "*" + prizeRecordList[i].num.ToString();
				_recordBar[i].transform.FindChild( "numval" ).GetComponent<UILabel>().text = prizeRecordList[i].time;
			}
		}
	}

	void closePrizeRecord ( GameObject obj ) {
		_prizeRecord.SetActive( false );
	}

	//商品项购买确认提示
	public void openConfirmBuy( int id, string name, string prize ) {
		// Keeps the item id for confirmBuyItem; the labels receive the given name and price text
		// unchanged.
		_buyShopItemId = id;
		_confirmBuy.SetActive( true );
		_itemName.GetComponent<UILabel>().text = name ;
		_itemPirce.GetComponent<UILabel>().text = prize;
	}
	
	/// <summary>
	/// Closes the dialog and sends the stored id; the outcome arrives in
	/// ShopDouDouNet.receiveShopDouDouItem.
	/// </summary>
	void confirmBuyItem ( GameObject obj ) {
		_confirmBuy.SetActive( false );
		ShopDouDouNet.instance().sendBuyShopDouDouItem( _buyShopItemId );
		Debug.Log( "Buy ShopDouDouItem " );
	}
	
	void cancelBuyItem ( GameObject obj ) {
		_confirmBuy.SetActive( false );
	}

	void closeConfirmBuy ( GameObject obj ) {
		_confirmBuy.SetActive( false );
	}

	//提示获得
	public void openPrizeResultTip( string name, string num, int prizeId ) {
		// Credits ticket or diamond prizes locally before showing the tip, which updataPrizeTips
		// hides after three seconds.
		addPrizeResultItem( prizeId );
		_prizeTips.SetActive( true );
		_prizeTipsLb.GetComponent<UILabel>().text = "获得:" + name + "x" + num;
		StartCoroutine( "updataPrizeTips" );
	}

	/// <summary>
	/// Only prize ids 6 and 8 change local counts: 6 raises the ticket count by one and sets bag
	/// entry 600 to the new total, 8 raises the diamond total by five and refreshes the money
	/// display if MoneyControl exists; other ids do nothing.
	/// </summary>
	void addPrizeResultItem( int prizeId ) {
		if ( prizeId == _slotTickIndex ) {
			ScoreMgr.Instance.SetSlotTicket( ScoreMgr.Instance.GetSlotTicket() + 1 );
			ALLGameTables.ReadAllTables.Instance.SetShopBagByID( 600, ScoreMgr.Instance.GetSlotTicket() );
		}
		else if ( prizeId == _diamondIndex ) {
			ScoreMgr.Instance.SetTotalDaibi( ScoreMgr.Instance.GetTotalDaibi() + 5 );
			if ( MoneyControl.Instance ) {
				MoneyControl.Instance.SetZhuanShiShow( ScoreMgr.Instance.GetTotalDaibi() );
			}
		}
	}
	
	IEnumerator updataPrizeTips() {
		yield return new WaitForSeconds( 3.0f );
		_prizeTips.SetActive( false );
		yield return 0;
	}
	
	/// <summary>
	/// The button is disabled at once so further clicks send no second request;
	/// setBtStartSlotEnabled is the public way to turn it back on.
	/// </summary>
	void startSlot ( GameObject obj ) {
		if ( !_btStartSlot.GetComponent<UIButton>().enabled ) {
			return;
		}
		setBtStartSlotEnabled( false );
		showNewGuideEffectClickLogic();
		// A free spin is consumed on this click: the flag is cleared and saved through GameTime,
		// the free logos are hidden and the cost display is recomputed before the request.
		if( _isFirstSlot ) {
			_isFirstSlot = false;
			GameTime.Instance.isFree = _isFirstSlot;
			GameTime.Instance.rewriteGameTimeXML();
			_showFreeTip.SetActive( false );
			_showFree.SetActive( false );
			showSlotTickIcon();
			showDouDouIcon();
			showDiamondIcon();
		}
		// No request is sent while the reel is still moving.
		if ( !_spinSlotScript.IsStop() ) {
			return;
		}
		ShopDouDouNet.instance().sendGetSlotPrize();
	}

	public void setBtStartSlotEnabled ( bool enabled ) {
		_btStartSlot.GetComponent<UIButton>().enabled = enabled;
	}

	void buyDiamond( GameObject obj ) {
		MoneyControl.Instance.SetDiamondShow();
	}

	/// <summary>
	/// Turns the server's 1-based prize id into a zero-based reel index, folding ids above 10 back
	/// by ten: 3 gives 2, 14 gives 3.
	/// </summary>
	void startSpinTo( int i ) {
		i = i > 10 ? i - 10 - 1 : i - 1;
		_spinSlotScript.SpinTo( i, 3.0f, false );
	}

	void dealSlotSuccess( bool b ) {
	}

	/// <summary>
	/// The server sends 1 for a free spin; any other value clears free mode, and since Update then
	/// runs again it redraws the normal cost.
	/// </summary>
	void setFirstSlotPrize( int num ) {
		_isFirstSlot = ( num == 1 ) ? true : false;
		GameTime.Instance.isFree = _isFirstSlot;
		showFreeLogic();
	}

	/// <summary>
	/// Only a true value shows the diamond-shortage panel; false never hides it here.
	/// </summary>
	void setDiamondLessShow( bool show ) {
		if ( show && _showByDiamond ) {
			_showByDiamond.SetActive( true );
		}
	}

	void clickFirstButton( GameObject obj ) {
		showNewGuideLbClickLogic();
		_btFirstButton.SetActive( false );
	}

	void showNewGuideLbClickLogic() {
		if ( _newGuideLb.activeSelf ) {
			_newGuideLb.SetActive( false );
		}
	}

	void showNewGuideEffectClickLogic() {
		if ( _newGuideEffect.activeSelf ) {
			_newGuideEffect.SetActive( false );
		}
	}

	/// <summary>
	/// In free mode the cost number and all three currency icons are cleared and the type becomes
	/// eFree; nothing happens when not free or when _showFreeTip is unassigned.
	/// </summary>
	void showFreeLogic() {
		if ( _isFirstSlot && _showFreeTip ) {
			_showFreeTip.SetActive( true );
			_showFree.SetActive( true );
			_showNum.text = string.Empty;
			_doudouIcon.SetActive( false );
			_slotTickIcon.SetActive( false );
			_diamondIcon.SetActive( false );
			//免费的情况
			_curSlotType = SlotType.eFree;
		}
	}

	/// <summary>
	/// Ticket cost wins whenever at least one ticket is held: 2 tickets and 5000 doudou show the
	/// ticket icon with cost 1.
	/// </summary>
	void showSlotTickIcon() {
		_slotTickNum = ScoreMgr.Instance.GetSlotTicket();
		_showTicketNum.text = _slotTickNum.ToString();
		if ( _slotTickNum > 0 ) {
			_slotTickIcon.SetActive( true );
			_doudouIcon.SetActive( false );
			_diamondIcon.SetActive( false );
			_showNum.text = "1";
			//优先购门票
			_curSlotType = SlotType.eTicket;
		}
	}
	/// <summary>
	/// Chosen only with no tickets and at least 1000 doudou.
	/// </summary>
	void showDouDouIcon() {
		_douDouNum = ScoreMgr.Instance.GetTotalCredit();
		_showDouDouNum.text = _douDouNum.ToString();
		if ( _slotTickNum <= 0 && _douDouNum >= 1000 ) {
			_doudouIcon.SetActive( true );
			_slotTickIcon.SetActive( false );
			_diamondIcon.SetActive( false );
			_showNum.text = "1000";
			_curSlotType = SlotType.eDoudou;
		}
	}

	/// <summary>
	/// Fallback for no tickets and under 1000 doudou, e.g. 0 tickets and 999 doudou show cost 10 in
	/// diamonds; the diamond count itself is not checked.
	/// </summary>
	void showDiamondIcon() {
		_diamondNum = ScoreMgr.Instance.GetTotalDaibi();
		_showDiamondNum.text = _diamondNum.ToString();
		if ( _slotTickNum <= 0 && _douDouNum < 1000 ) {
			_diamondIcon.SetActive( true );
			_doudouIcon.SetActive( false );
			_slotTickIcon.SetActive( false );
			_showNum.text = "10";
			_curSlotType = SlotType.eDiamond;
		}
	}
}
