/*
 * Sends the shop's two server requests, one to list owned shop items and one to buy an item, and
 * applies their replies to the local tables and money displays. The singleton's constructor
 * registers the reply handlers, so m_Instance must be read before any reply can be handled.
 * SendBuyShop stores the requested id and count in fields, and ReceiveShopBuy reads them back when
 * the reply arrives. On a successful buy, SetNewData deducts or adds currency locally by item
 * category and refreshes the shop grids. The list reply fills the shop bag and sets
 * RequireSuccess.
 */
using System;
using SimpleJSON;
using MyNet;

public class ShopNet
{
	/// <summary>
	/// Id and count of the last purchase sent. ReceiveShopBuy reads them because it takes no item
	/// id from the reply.
	/// </summary>
	public int m_WantBuyId;
	public int m_WantBuyNum;
	/// <summary>
	/// Copied from the wanted fields only when a buy reply reports result 0.
	/// </summary>
	public int m_BuyedId;
	public int m_BuyedNum;
	/// <summary>
	/// Set true when a list reply arrives as a JSON array.
	/// </summary>
	public bool RequireSuccess;
	#region instance
	private static ShopNet _instance = null;
	
	/// <summary>
	/// Lazily creates the single instance on first read, and creating it also registers the two
	/// message handlers.
	/// </summary>
	public static ShopNet m_Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new ShopNet();
			}
			return _instance;
		}
	}
    
	#endregion
	public  ShopNet()
	{
		// Handlers are keyed by the same route strings the requests use, so replies to RequireList
		// and SendBuyShop reach ReceiveShopList and ReceiveShopBuy.
		GameMsgHandler.Instance.AddCustomHandler("gamelogic.shop.list", new GameMsgHandler.CustomHandler(ReceiveShopList));
		GameMsgHandler.Instance.AddCustomHandler("gamelogic.shop.buy", new GameMsgHandler.CustomHandler(ReceiveShopBuy));
	}
	
	public void RequireList()
	{
        // The list request has no body. ReceiveShopList hides the loading indicator again.
        SocketClient.Instance.RequestAsyn("gamelogic.shop.list", (JSONObject)null);
        UIMgr.Instance.ShowNetLoading();  
	}
    	
	/// <summary>
	/// Both flags start true, so the grids refresh once after loading. ShopZhuanShiGrid clears
	/// m_RequireFreshZhuanShi after its refresh.
	/// </summary>
	public bool m_RequireFreshJinBi = true;
	public bool m_RequireFreshZhuanShi = true;
	
	/// <summary>
	/// Only the id goes into the request body. buy_num is kept locally and passed to the shop bag
	/// on success.
	/// </summary>
	public void SendBuyShop(int buy_id, int buy_num)
	{
        m_WantBuyId = buy_id;
        m_WantBuyNum = buy_num;
		JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
		json.AddField("id", buy_id);
        SocketClient.Instance.RequestAsyn("gamelogic.shop.buy", json);
        // Only these three ids show the loading indicator, and ReceiveShopBuy hides it on any
        // reply.
        if (m_WantBuyId == 1009 || m_WantBuyId == 1010 || m_WantBuyId == 1011)
        {
            UIMgr.Instance.ShowNetLoading(); 
        }
	}
	
	private void ReceiveShopList(int cmd, SimpleJSON.JSONNode j)
	{
        // The indicator is hidden before the type check, so it is dismissed even when the reply is
        // not an array.
        UIMgr.Instance.HideNetLoading();  
		
		SimpleJSON.JSONNode jnode = j;
		// Only an array reply is processed. Any other reply leaves the bag and RequireSuccess
		// untouched.
		if (jnode != null && jnode.type == typeof(SimpleJSON.JSONArray))
		{
			SimpleJSON.JSONNode[] jnodelist = jnode.list.ToArray();
			
			for (int i = 0; i != jnodelist.Length; i++)
			{
				// Missing fields default to 0, so an entry without item_id is stored under item id
				// 0.
				int item_id = 0;
				if (jnodelist[i].HasField("item_id"))
				{
					item_id = jnodelist[i].GetField("item_id").n;
				}
				int number = 0;
				if(jnodelist[i].HasField("number"))
				{
					number = jnodelist[i].GetField("number").n;
				}
				ALLGameTables.ReadAllTables.Instance.SetShopBagList(item_id, number);
			}
			// After all entries are stored, the slot ticket count is re-read from the bag by shop
			// id 600 and passed to ScoreMgr.
			ScoreMgr.Instance.SetSlotTicket(ALLGameTables.ReadAllTables.Instance.GetNumByShopID(600));
			RequireSuccess = true;	
		}
	}
	
	private void ReceiveShopBuy(int cmd, SimpleJSON.JSONNode j)
	{
        UIMgr.Instance.HideNetLoading(); 
		// A reply without a result field does nothing beyond hiding the indicator.
		if (j.HasField("result"))
		{
			int result = j.GetField("result").n;
			if (result == 0)
			{
				// Server balances, when present, are shown first. For categories 1 and 2,
				// SetNewData then overwrites these displays with a locally computed total.
				if (j.HasField("diamond"))
				{
					int diamond = j.GetField("diamond").n;
					MoneyControl.Instance.SetZhuanShiShow(diamond);
				}
				
				if (j.HasField("coin"))
				{
					int coin = j.GetField("coin").n;
					MoneyControl.Instance.SetJinBiShow(coin);
				}
				
				// The reply is paired with the id and count stored by the most recent SendBuyShop
				// call.
				m_BuyedId = m_WantBuyId;
				m_BuyedNum = m_WantBuyNum;
                
				int tmp_itemid = ALLGameTables.ReadAllTables.Instance.ShopTables[m_BuyedId].ItemID;
				ALLGameTables.ReadAllTables.Instance.SetShopBagList(tmp_itemid, m_BuyedNum);
				
				int category = ALLGameTables.ReadAllTables.Instance.ShopTables[m_BuyedId].Category;
                if (category == 3)
				{
                   NoticeWindowsController.Instance.ShowTips("购买成功");
				}
				else if (category == 11 || category == 12)
				{
					NoticeWindowsController.Instance.ShowTips("购买成功！");
					
					// Only the first successful category 12 purchase sets isHaveBuyGift and
					// requests a fresh activity list. Later purchases only show the tip.
					if (Player.MainPlayer.isHaveBuyGift == false && category == 12)
                    {
                        Player.MainPlayer.isHaveBuyGift = true;
                     
                        ActivityNetNew.Instance.GetActivityList();
                    }
                }
                else
                {
                    NoticeWindowsController.Instance.ShowTips("购买成功");
                }
				
				// Currency and grid updates run before the slot ticket count is re-read, so the
				// ticket value reflects the bag after this purchase.
				SetNewData(m_BuyedId);
                ScoreMgr.Instance.SetSlotTicket(ALLGameTables.ReadAllTables.Instance.GetNumByShopID(600));
			}
			else
			{
				// The failure branch looks up the wanted id, since m_BuyedId still holds the
				// previous successful purchase.
				int category = ALLGameTables.ReadAllTables.Instance.ShopTables[m_WantBuyId].Category;
                if (category == 3)
                {
                    // For these three ids, VipControl's _diamondNotEnugh object is activated
                    // instead of showing a tip.
                    if(m_WantBuyId == 1009 || m_WantBuyId == 1010 || m_WantBuyId == 1011)
                    {
                        VipControl.Instance._diamondNotEnugh.SetActive(true);
                    }else
                    {
                        NoticeWindowsController.Instance.ShowTips("购买失败");
                    }
                }
                else if (category == 11 || category == 12)
				{
                   NoticeWindowsController.Instance.ShowTips("购买失败！");
				}
				else
                {
                    NoticeWindowsController.Instance.ShowTips("购买失败");
                }
			}
		}
	}
	
	/// <summary>
	/// Applies a successful purchase locally according to the row's Category. Categories other than
	/// 1, 2, 3, 11 and 12 change nothing.
	/// </summary>
	private void SetNewData(int id)
	{
		int tmp_kind = ALLGameTables.ReadAllTables.Instance.ShopTables[id].Category;
		// The price depends on the VIP level, and a level outside 0 to 3 subtracts nothing.
		// Example: VIP 2 with a PriceVIP2 of 50 and a total of 300 shows 250.
		if (tmp_kind == 1)
		{
            int mTotalDaibi = ScoreMgr.Instance.GetTotalDaibi();
            int mvip = ScoreMgr.Instance.GetVip();
            if (mvip == 0)
            {
                mTotalDaibi -= ALLGameTables.ReadAllTables.Instance.ShopTables[id].Price_Hot;
            }
            else if (mvip == 1)
            {
                mTotalDaibi -= ALLGameTables.ReadAllTables.Instance.ShopTables[id].PriceVIP1;
            }
            else if (mvip == 2)
            {
                mTotalDaibi -= ALLGameTables.ReadAllTables.Instance.ShopTables[id].PriceVIP2;
            }
            else if (mvip == 3)
            {
                mTotalDaibi -= ALLGameTables.ReadAllTables.Instance.ShopTables[id].PriceVIP3;

            }
            MoneyControl.Instance.SetZhuanShiShow(mTotalDaibi);
			// Both grids refresh their owned counts. The jinbi grid is refreshed only when its
			// instance exists.
			ShopZhuanShiGrid.Instance.FreshAllOwerNum(id);
			if (ShopJinBiGrid.Instance)
			{
				ShopJinBiGrid.Instance.FreshAllOwerNum(id);
			}
			// Logged with the VIP level read before the purchase.
			GameDataStatistics.Intance.ShopBuyCountData(mvip,id);
		}
		else if (tmp_kind == 2)
		{
            // Same pricing as category 1, applied to the coin total and shown through
            // SetJinBiShow.
            int mTotalCoin = ScoreMgr.Instance.GetTotalCoin();
            int mvip = ScoreMgr.Instance.GetVip();
            if (mvip == 0)
            {
                mTotalCoin -= ALLGameTables.ReadAllTables.Instance.ShopTables[id].Price_Hot;
            }
            else if (mvip == 1)
            {
                mTotalCoin -= ALLGameTables.ReadAllTables.Instance.ShopTables[id].PriceVIP1;
            }
            else if (mvip == 2)
            {
                mTotalCoin -= ALLGameTables.ReadAllTables.Instance.ShopTables[id].PriceVIP2;
            }
            else if (mvip == 3)
            {
                mTotalCoin -= ALLGameTables.ReadAllTables.Instance.ShopTables[id].PriceVIP3;

            }
            MoneyControl.Instance.SetJinBiShow(mTotalCoin);
            ShopJinBiGrid.Instance.FreshAllOwerNum(id);
			if (ShopZhuanShiGrid.Instance)
			{
				ShopZhuanShiGrid.Instance.FreshAllOwerNum(id);
			}
			GameDataStatistics.Intance.ShopBuyCountData(mvip,id);
		}
		else if (tmp_kind == 3)
        {
          
            
			int m_BuyedItem =  ALLGameTables.ReadAllTables.Instance.ShopTables[id].Type;
            // The row's Type minus 20 is used as a VIP level, so Type 22 gives 2.
            m_BuyedItem -= 20;
			int tmp_vip = ScoreMgr.Instance.GetVip();
            // The level is applied only when it is not below the current one, so buying a lower
            // level keeps the higher one. The day display still uses the purchased level.
            if( tmp_vip <= m_BuyedItem)
            {
                ScoreMgr.Instance.SetVip(m_BuyedItem);
            }
			VipControl.Instance.SetVipShow();
			int tmp_days = ALLGameTables.ReadAllTables.Instance.ShopTables[m_BuyedId].LastingTime;
            VipControl.Instance.SetVipDayShow(m_BuyedItem, tmp_days);
			// Statistics use the VIP level from before any upgrade.
			GameDataStatistics.Intance.ShopBuyCountData(tmp_vip,id);
			
		}else if (tmp_kind == 12)
        {
            // Quantity is added to the coin total for ItemID 100, or to the daibi total for ItemID
            // 110. Any other item id changes no display.
            int tmp_num = ALLGameTables.ReadAllTables.Instance.ShopTables[id].Quantity;
            int tmp_id = ALLGameTables.ReadAllTables.Instance.ShopTables[id].ItemID;
            if (tmp_id == 100)
            {
                int coin = ScoreMgr.Instance.GetTotalCoin();
                coin += tmp_num;
                MoneyControl.Instance.SetJinBiShow(coin);
                
                
            }
            else if (tmp_id == 110)
            {
                int mTotalDaibi = ScoreMgr.Instance.GetTotalDaibi();
                mTotalDaibi += tmp_num;
                MoneyControl.Instance.SetZhuanShiShow(mTotalDaibi);
                
                
            }
        }
        else if (tmp_kind == 11)
        {
            // Category 11 handles only ItemID 100, adding Quantity to the coin total.
            int tmp_num = ALLGameTables.ReadAllTables.Instance.ShopTables[id].Quantity;
            int tmp_id = ALLGameTables.ReadAllTables.Instance.ShopTables[id].ItemID;
            if (tmp_id == 100)
            {
                int coin = ScoreMgr.Instance.GetTotalCoin();
                coin += tmp_num;
                MoneyControl.Instance.SetJinBiShow(coin);
                
                
            }
           
        }
	}
}
