/*
 * Builds and refreshes the diamond shop grid. Start instantiates one item box per ordered table
 * entry and then sets IsLoaded. Update waits for ShopNet's m_RequireFreshZhuanShi flag, then
 * reprices every box for the current VIP level and refreshes one owned count. ShopNet calls
 * FreshAllOwerNum after a purchase. Owned counts come from a linear search of the shop bag list
 * and are clamped to at least 0.
 */
using UnityEngine;
using System.Collections.Generic;
using ALLGameTables;
public class ShopZhuanShiGrid : MonoBehaviour 
{
    public static ShopZhuanShiGrid Instance;
    private GameObject m_Grid;
    private Dictionary<int, ShopTable> L_DesPlay;
    /// <summary>
    /// Set only at the end of Start, so Update refreshes nothing before then.
    /// </summary>
    private bool IsLoaded = false;
    private bool RequireFresh;
    
    private string Buttname = "img_zuanshi2_01";
    
    void Awake()
    {
        Instance = this;
    }
	void Start ()
	{
        m_Grid = this.transform.gameObject;
        int tmp_Count = ALLGameTables.ReadAllTables.Instance.m_ZhuanShiNum;
        L_DesPlay = new Dictionary<int, ShopTable>();
        L_DesPlay = ALLGameTables.ReadAllTables.Instance.L_ZhuangShiTableOrder;
        // Keys run from 1 to m_ZhuanShiNum inclusive, so the ordered table must hold each of those
        // keys.
        for (int i = 1; i != tmp_Count + 1; ++i)
        {
            GameObject item = Instantiate(Resources.Load("UI/Shop/JinBiItemBox")) as GameObject;
            int shop_id = L_DesPlay[i].ID;
            int shop_modelIndex = i;
            int tmp_Price = L_DesPlay[i].Price;
            // The VIP3 price is passed as the original price. The shown price starts as Price
            // until FreshAllMoney reprices the box.
            int YuanJia = L_DesPlay[i].PriceVIP3;
            int itemId = L_DesPlay[i].ItemID;
            // A negative owned count is shown as 0.
            int oweName = GetOweNumById(itemId);
            if (oweName <= 0)
            {
                oweName = 0;
            }
            int nameIndex = L_DesPlay[i].NameText;
            string tmp_name = ALLGameTables.ReadAllTables.Instance.TextTables[nameIndex].Chinese;
            string tmp_desc = L_DesPlay[i].Desc;
            int tmp_num = L_DesPlay[i].Quantity;
            int Hot = L_DesPlay[i].Hot;
            int id = L_DesPlay[i].ItemID;
            string icon = JsonReadClass.Instance.mSpecialItemMap[id].Icon;
            item.GetComponent<ShopUIItemBox>().SetItemBox(icon,YuanJia,Hot,itemId, tmp_num, shop_id, shop_modelIndex, tmp_Price, oweName, tmp_name, tmp_desc, Buttname);
			
            ExClass.AddChild(m_Grid, item);
            item.transform.localScale = new Vector3(1, 1, 1);
        }
        // The grid is laid out once, after all boxes are added.
        m_Grid.GetComponent<UIGrid>().Reposition();
        IsLoaded = true;
    }
    /// <summary>
    /// Returns the number of the first bag entry with this item id, or 0 when none matches.
    /// </summary>
    int GetOweNumById(int Itemid)
    {
        List<ALLGameTables.OneShop> tmp_ShopBagList = new List<ALLGameTables.OneShop>();
        tmp_ShopBagList = ALLGameTables.ReadAllTables.Instance.Shops;
        for (int i = 0; i < tmp_ShopBagList.Count; i++)
        {
            if (tmp_ShopBagList[i].item_id == Itemid)
            {
                return tmp_ShopBagList[i].number;
            }
        }
        return 0;
    }
	
	/// <summary>
	/// Converts the shop id to its item id and updates every box with that item id, not only the
	/// first one.
	/// </summary>
	public void FreshAllOwerNum(int id)
	{
		int tmp_item_id = ALLGameTables.ReadAllTables.Instance.ShopTables[id].ItemID;
		int oweName = GetOweNumById(tmp_item_id);
		if (oweName <= 0)
		{
			oweName = 0;
		}
		for (int i = 0; i < m_Grid.transform.childCount; i++)
		{
			Transform tmp_btn = m_Grid.transform.GetChild(i);
			if ( tmp_btn.GetComponent<ShopUIItemBox>().itemId == tmp_item_id)
			{
				tmp_btn.GetComponent<ShopUIItemBox>().SetYiYouNum(oweName);
			}
		}
	}
	
	public void FreshAllMoney()
	{
		int vip = ScoreMgr.Instance.GetVip();
        // Returns early before Start has set m_Grid.
        if (m_Grid == null)
        {
            return;
        }
		for (int i = 0; i < m_Grid.transform.childCount; i++)
		{
			Transform tmp_btn = m_Grid.transform.GetChild(i);
			 int shopID = tmp_btn.GetComponent<ShopUIItemBox>().shop_id;
             int tmp_Price = ALLGameTables.ReadAllTables.Instance.ShopTables[shopID].Price;

             int tmp_hot = ALLGameTables.ReadAllTables.Instance.ShopTables[shopID].Hot;
             // VIP levels 1 to 3 become 21 to 23. For VIP 2 the box shows PriceVIP2 with the
             // discount and original price hidden.
             int t = vip + 20;
             if (t == 21)
             {
                 tmp_Price = ALLGameTables.ReadAllTables.Instance.ShopTables[shopID].PriceVIP1;
                 tmp_btn.GetComponent<ShopUIItemBox>().HideDaZhe();
                 tmp_btn.GetComponent<ShopUIItemBox>().HideYuanJia();

             }
             else if (t == 22)
             {
                 tmp_Price = ALLGameTables.ReadAllTables.Instance.ShopTables[shopID].PriceVIP2;
                 tmp_btn.GetComponent<ShopUIItemBox>().HideDaZhe();
                 tmp_btn.GetComponent<ShopUIItemBox>().HideYuanJia();
             }
             else if (t == 23)
             {
                 tmp_Price = ALLGameTables.ReadAllTables.Instance.ShopTables[shopID].PriceVIP3;
                 tmp_btn.GetComponent<ShopUIItemBox>().HideDaZhe();
                 tmp_btn.GetComponent<ShopUIItemBox>().HideYuanJia();
             }
             else if (tmp_hot == 1)
             {
                 tmp_Price = ALLGameTables.ReadAllTables.Instance.ShopTables[shopID].Price_Hot;
                 
             }
             else
             {
                 tmp_btn.GetComponent<ShopUIItemBox>().ShowDaZhe();
                 tmp_btn.GetComponent<ShopUIItemBox>().ShowYuanJia();
             }
             // The badge and price are set for every box, whichever branch ran.
             tmp_btn.GetComponent<ShopUIItemBox>().ShowVip(vip);
             tmp_btn.GetComponent<ShopUIItemBox>().SetMoney(tmp_Price);  
		}
	}
	
	/// <summary>
	/// The argument is used both as a shop id for the count lookup and as the item id that boxes
	/// are matched on.
	/// </summary>
	public void FreshShopIDNum(int ItemID)
	{
		int tmp_item_num = ALLGameTables.ReadAllTables.Instance.GetNumByShopID(ItemID);
		if (tmp_item_num <= 0)
		{
			tmp_item_num = 0;
		}
		for (int i = 0; i < m_Grid.transform.childCount; i++)
		{
			Transform tmp_btn = m_Grid.transform.GetChild(i);
			if ( tmp_btn.GetComponent<ShopUIItemBox>().itemId == ItemID)
			{
				tmp_btn.GetComponent<ShopUIItemBox>().SetYiYouNum(tmp_item_num);
			}
		}
	}
	void Update ()
    {
        // The flag lives on the shared ShopNet singleton, so clearing it makes this a one-shot
        // refresh. Item 500's owned count is refreshed along with the prices.
        if (ShopNet.m_Instance.m_RequireFreshZhuanShi && IsLoaded)
        {
            ShopNet.m_Instance.m_RequireFreshZhuanShi = false;
            FreshAllMoney();
			int ticket_id = 500;
			FreshShopIDNum(ticket_id);
        }
    }
}
