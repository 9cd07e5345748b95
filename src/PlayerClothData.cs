/*
 * Holds in static fields the clothing chosen for the role being dressed and works out what it
 * costs. SetCurClothIDs takes an item ID and looks up its part and equip row. It stores the IDs in
 * the head, upper or lower slot, sets that slot's vip flag and tells QRoleUICtrl whether the piece
 * can be bought. SetTotalMoney then prices each slot not already in ClothNet's equip lists and
 * writes gold and diamond sums to PlayerTotalBuy, so it must follow the SetCurClothIDs calls it
 * should reflect.
 */
using UnityEngine;
using ALLGameTables;

class PlayerClothData{
    //保存当前选择的头巾/衣服/裤子装备ID/物品ID

    public static int m_ClothCurItemID = -1;
    /// <summary>
    /// Item and equip ID of the latest selection, whatever its part; both are -1 until the first
    /// call.
    /// </summary>
    public static int m_ClothCurEquipID = -1;

    /// <summary>
    /// The per-slot IDs stay 0 until SetCurClothIDs fills the slot, and SetTotalMoney prices
    /// whatever is stored.
    /// </summary>
    public static int m_ClothCurHeadEquipID;
    public static int m_ClothCurHeadItemID;
    public static int m_ClothCurShangYiEquipID;
    public static int m_ClothCurShangYiItemID;
    public static int m_ClothCurXiaYiEquipID;
    public static int m_ClothCurXiaYiItemID;

    /// <summary>
    /// 设置当前选择切换的装备
    /// </summary>
    /// <param name="_itemid"></param>
    public static void SetCurClothIDs(int _itemid)
    {
       
        // An item without a row changes nothing. Otherwise the item's EquipID must have an
        // EquipTables row, because its Currency is read without a check.
        if(ALLGameTables.ReadAllTables.Instance.ItemTables[_itemid] == null)
        {
            return;
        }
        int part = ALLGameTables.ReadAllTables.Instance.ItemTables[_itemid].Part;
        m_ClothCurEquipID = ALLGameTables.ReadAllTables.Instance.ItemTables[_itemid].EquipID;
        int accounde = ALLGameTables.ReadAllTables.Instance.EquipTables[m_ClothCurEquipID].Currency;
        m_ClothCurItemID = _itemid;
       // Parts 1, 2 and 4 map to head, upper and lower. Any other part still updates
       // m_ClothCurItemID and m_ClothCurEquipID but fills no slot.
       switch (part)
        {
            case 1:
                m_ClothCurHeadEquipID = m_ClothCurEquipID;
                m_ClothCurHeadItemID = m_ClothCurItemID;
                // Currency 2 marks the head piece as vip; any other value clears the flag.
                if(accounde == 2)
                {
                    isHeadVip = true;
                }
                else
                {
                    isHeadVip = false;
                }
                // isCanBuy1 is true only for an item that is not in the equip lists and has
                // currency 0 or 1. Example: an unowned currency-1 item gives true, while an
                // unowned currency-2 item, or any owned item, gives false.
                if(!ClothNet.Instance.IsInEquipLists(m_ClothCurItemID))
                {
                    if(accounde > 1)
                    {
                        QRoleUICtrl.Instance.isCanBuy1 = false;
                    }
                    else
                    {
                        QRoleUICtrl.Instance.isCanBuy1 = true;
                    }
                }
                else
                {
                    QRoleUICtrl.Instance.isCanBuy1 = false;
                }
                break;
            case 2:
                // Same rules as the head slot, writing isClothVip and isCanBuy2.
                m_ClothCurShangYiEquipID = m_ClothCurEquipID;
                m_ClothCurShangYiItemID = m_ClothCurItemID;
                if (accounde == 2)
                {
                    isClothVip = true;
                }
                else
                {
                    isClothVip = false;
                }
                if (!ClothNet.Instance.IsInEquipLists(m_ClothCurItemID))
                {
                    if (accounde > 1)
                    {
                        QRoleUICtrl.Instance.isCanBuy2 = false;
                    }
                    else
                    {
                        QRoleUICtrl.Instance.isCanBuy2 = true;
                    }
                }
                else
                {
                    QRoleUICtrl.Instance.isCanBuy2 = false;
                }
                break;
            case 4:
                // Same rules as the head slot, writing isPantsVip and isCanBuy3.
                m_ClothCurXiaYiEquipID = m_ClothCurEquipID;
                m_ClothCurXiaYiItemID = m_ClothCurItemID;
                if (accounde == 2)
                {
                    isPantsVip = true;
                }
                else
                {
                    isPantsVip = false;
                }
                if (!ClothNet.Instance.IsInEquipLists(m_ClothCurItemID))
                {
                    if (accounde > 1)
                    {
                        QRoleUICtrl.Instance.isCanBuy3 = false;
                    }
                    else
                    {
                        QRoleUICtrl.Instance.isCanBuy3 = true;
                    }
                }
                else
                {
                    QRoleUICtrl.Instance.isCanBuy3 = false;
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Recomputes both totals from zero on each call instead of adding to the previous values.
    /// </summary>
    public static void SetTotalMoney()
    {
        int tmpgold = 0;
        int tmpDiamond = 0;
        //头巾
        if(!ClothNet.Instance.IsInEquipLists(m_ClothCurHeadItemID))
        {
            // Owned pieces are skipped. For the others, currency and money stay 0 if the equip ID
            // has no row, which adds nothing.
            int currency = 0;
            int money = 0;
            GetMoneyByID(m_ClothCurHeadEquipID, ref money, ref currency);
            // Only currency 0 and 1 count, so a currency-2 piece adds to neither total. Example:
            // head 100 at currency 0, upper 30 at currency 1 and lower at currency 2 give gold 100
            // and diamond 30.
            if (currency == 0)
            {
                tmpgold += money;
            }
            else if (currency == 1)
            {
                tmpDiamond += money;
            }
        }

        //上衣
        if(!ClothNet.Instance.IsInEquipLists(m_ClothCurShangYiItemID))
        {
            // Same steps for the upper slot.
            int currency = 0;
            int money = 0;
            GetMoneyByID(m_ClothCurShangYiEquipID, ref money, ref currency);
            if (currency == 0)
            {
                tmpgold += money;
            }
            else if (currency == 1)
            {
                tmpDiamond += money;
            }
        }
       
        //下衣
        if(!ClothNet.Instance.IsInEquipLists(m_ClothCurXiaYiItemID))
        {
            // Same steps for the lower slot.
            int currency = 0;
            int money = 0;
            GetMoneyByID(m_ClothCurXiaYiEquipID, ref money, ref currency);
            if (currency == 0)
            {
                tmpgold += money;
            }
            else if (currency == 1)
            {
                tmpDiamond += money;
            }
        }

        // Overwrites the shared totals held in PlayerTotalBuy.
        PlayerTotalBuy.TotalMoney_JingBi = tmpgold;
        PlayerTotalBuy.TotalMoney_ZhuanShi = tmpDiamond;
    }

    /// <summary>
    /// Leaves money and currency unchanged when the equip ID is missing, so callers must set both
    /// before calling.
    /// </summary>
    private static void GetMoneyByID(int equipid,ref int money,ref int currency)
    {
        if(ReadAllTables.Instance.EquipTables.ContainsKey(equipid))
        {
            currency = ReadAllTables.Instance.EquipTables[equipid].Currency;
            money = ReadAllTables.Instance.EquipTables[equipid].Price;
        }
    }

    //保存当前切换的角色ID

    public static int RoleId;

    //保存三种装备套装
    public static int Role_HeadID;  //头巾ID
    public static int Role_ClothID;  //衣服ID
    public static int Role_PantsID; //裤子ID

    public static int Role_CurHeadId;
    public static int Role_CurClothId;
    public static int Role_CurPantsId;


    public static bool HaveBuyHead;  //头巾是否已拥有
    public static bool HaveBuyCloth;  //衣服是否已拥有
    public static bool HaveBuyPants;  //裤子是否已拥有

    public static bool HaveBuyHeadVip;  //头巾是否仅用时购买
    public static bool HaveBuyClothVip;  //衣服是否仅用时购买
    public static bool HaveBuyPantsVip;  //裤子是否仅用时购买

    /// <summary>
    /// Set by SetCurClothIDs when the selected piece's Currency is 2; each slot has its own flag,
    /// so choosing another part keeps it.
    /// </summary>
    public static bool isHeadVip;
    public static bool isClothVip;
    public static bool isPantsVip;

}
