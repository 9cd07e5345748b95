/*
 * Builds the JinBi shop grid from ReadAllTables.L_JinBiTableOrder and keeps its prices and owned
 * counts current. Start creates one ShopUIItemBox per key from 1 to m_JinBiNum, filling prices,
 * hot flag, name, description, icon and owned count. Update waits for ShopNet's
 * m_RequireFreshJinBi flag after loading and then reprices every box for the player's VIP level;
 * FreshAllOwerNum and getPriceWithPropId are public entry points.
 */
using UnityEngine;
using System.Collections.Generic;
using ALLGameTables;
public class ShopJinBiGrid : MonoBehaviour
{
    public static ShopJinBiGrid Instance;
    GameObject m_Grid;  //网格对象
    Dictionary<int, ShopTable> L_DesPlay;
    List<GameObject> mJinbiList = new List<GameObject>();
    bool IsLoaded = false ;
    string Buttname = "img_daibi_01";

    void Awake()
    {
        
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        m_Grid = transform.gameObject;
        int num = ReadAllTables.Instance.m_JinBiNum;
        L_DesPlay = new Dictionary<int, ShopTable>();
        L_DesPlay = ReadAllTables.Instance.L_JinBiTableOrder;
        // Keys are read as 1..num, so the ordered table must hold every key in that range; num 0
        // builds nothing.
        for (int i = 1; i != num + 1; i++)
        { 

            GameObject myObj = Instantiate(Resources.Load("UI/Shop/JinBiItemBox")) as GameObject;
            myObj.gameObject.SetActive(false);
            myObj.gameObject.SetActive(true);

            int m_id = L_DesPlay[i].ID;
            // shop_id is the order key while m_id is the row's own ID; FreshAllMoney later uses
            // shop_id to index ShopTables.
            int shop_id = i;
            //价格
            int m_price = L_DesPlay[i].Price;

            int price_vip3 = L_DesPlay[i].PriceVIP3;
            int itemid = L_DesPlay[i].ItemID;
            // GetOweNumById returns -1 when the item is not in the bag; negatives are shown as 0.
            int own_number = GetOweNumById(itemid);
            if (own_number <= 0)
            {
                own_number = 0;
            }
            int nametextid = L_DesPlay[i].NameText;

            string itemName = ReadAllTables.Instance.TextTables[nametextid].Chinese;

            string descript = L_DesPlay[i].Desc;

            //物品数量
            int m_quantity = L_DesPlay[i].Quantity;
            int hot = L_DesPlay[i].Hot;

            int icontextid = L_DesPlay[i].ItemID;
            string spriteStr = JsonReadClass.Instance.mSpecialItemMap[icontextid].Icon;

            myObj.GetComponent<ShopUIItemBox>().SetItemBox(spriteStr, price_vip3, hot, itemid, m_quantity, m_id, shop_id, m_price, own_number, itemName, descript, Buttname);

            ExClass.AddChild(m_Grid, myObj);
            mJinbiList.Add(myObj);
            //此句有无均可，个人认为可视化的时候更好调节父物体大小
            myObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
        m_Grid.GetComponent<UIGrid>().Reposition();
        IsLoaded = true;
    }


    /// <summary>
    /// Linear search of the player's shop bag; the first entry with the item id gives the count, -1
    /// if none.
    /// </summary>
    int GetOweNumById(int itemid)
    {
        List<OneShop> shop = new List<OneShop>();
        shop = ReadAllTables.Instance.Shops;
        for (int i = 0; i < shop.Count; i++)
        {
            if (shop[i].item_id == itemid)
            {
                return shop[i].number;
            }
        }
        return -1;
    }

    /// <summary>
    /// id is a ShopTables key; every box holding that item gets the new owned count, clamped to 0.
    /// </summary>
    public void FreshAllOwerNum(int id)
    {
        int itemid = ReadAllTables.Instance.ShopTables[id].ItemID;
        int ownenum = GetOweNumById(itemid);
        if (ownenum <= 0)
        {
            ownenum = 0;
        }
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            Transform trans = m_Grid.transform.GetChild(i);
            if (trans.GetComponent<ShopUIItemBox>().itemId == itemid)
            {
                trans.GetComponent<ShopUIItemBox>().SetYiYouNum(ownenum);
            }
        }
    }
    public void FreshAllMoney()
    {


        int vip = ScoreMgr.Instance.GetVip();
        // Returns early when Start has not yet set the grid.
        if (m_Grid == null)
        {
            return;
        }
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            Transform trans = m_Grid.transform.GetChild(i);
            int shop_id = trans.GetComponent<ShopUIItemBox>().shop_id;
            int x = ReadAllTables.Instance.ShopTables[shop_id].Price;
            // vip + 20 is 21, 22 or 23 only for VIP 1 to 3, which take that tier's price and hide
            // the discount and original-price marks; otherwise a hot item takes Price_Hot and
            // leaves the marks as they were, and any other item shows them at its base Price. VIP
            // 0 with Hot 1 gives Price_Hot.
            int vipnum = vip + 20;
            int ishot = ReadAllTables.Instance.ShopTables[shop_id].Hot;
            if (vipnum == 21)
            {
                x = ReadAllTables.Instance.ShopTables[shop_id].PriceVIP1;
                trans.GetComponent<ShopUIItemBox>().HideDaZhe();
                trans.GetComponent<ShopUIItemBox>().HideYuanJia();
            }
            else if (vipnum == 22)
            {
                x = ReadAllTables.Instance.ShopTables[shop_id].PriceVIP2;
                trans.GetComponent<ShopUIItemBox>().HideDaZhe();
                trans.GetComponent<ShopUIItemBox>().HideYuanJia();
            }
            else if (vipnum == 23)
            {
                x = ReadAllTables.Instance.ShopTables[shop_id].PriceVIP3;
                trans.GetComponent<ShopUIItemBox>().HideDaZhe();
                trans.GetComponent<ShopUIItemBox>().HideYuanJia();
            }
            else if (ishot == 1)
            {
                x = ReadAllTables.Instance.ShopTables[shop_id].Price_Hot;
            }
            else
            {
                trans.GetComponent<ShopUIItemBox>().ShowDaZhe();
                trans.GetComponent<ShopUIItemBox>().ShowYuanJia();
            }
            trans.GetComponent<ShopUIItemBox>().ShowVip(vip);
            trans.GetComponent<ShopUIItemBox>().SetMoney(x);
        }
    }

    public int getPriceWithPropId(int propid)
    {

        // Starts from Price_Hot for hot items or Price otherwise; VIP 1 to 3 then replace it with
        // that tier's price whatever the hot flag, so VIP 3 always gets PriceVIP3.
        int pirce = ReadAllTables.Instance.ShopTables[propid].Hot == 1 ? ReadAllTables.Instance.ShopTables[propid].Price_Hot : ReadAllTables.Instance.ShopTables[propid].Price;
        int vip = ScoreMgr.Instance.GetVip();

        if (vip == 1)
        {
            pirce = ReadAllTables.Instance.ShopTables[propid].PriceVIP1;
        }
        else if (vip == 2)
        {
            pirce = ReadAllTables.Instance.ShopTables[propid].PriceVIP2;
        }
        else if (vip == 3)
        {
            pirce = ReadAllTables.Instance.ShopTables[propid].PriceVIP3;
        }
        return pirce;
    }

    void Update()
    {
        // The flag is cleared before repricing so one request causes one refresh; set before
        // loading, it stays set and is handled on the first frame after Start finishes.
        if (ShopNet.m_Instance.m_RequireFreshJinBi && IsLoaded)
        {
            ShopNet.m_Instance.m_RequireFreshJinBi = false;
            FreshAllMoney();
            return;
        }
    }
}
