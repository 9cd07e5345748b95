/*
 * Switches the character screen between the outfit page and the role-selection page by toggling
 * panels and retargeting the BasePlayerCircle carousel, and works out what leaving the outfit page
 * would cost. ShowMoneyTips reads the pending purchase IDs and per-part indices that ClothSelected
 * and ClothNet keep in ReadAllTables, and checks the pieces shown on the centred character. It
 * then either fills three labels with per-item and total prices or, when nothing needs paying,
 * goes straight to the role page. The live component is published through the static Instance for
 * buttons and other scripts.
 */
using UnityEngine;
using System.Collections.Generic;
using ALLGameTables;

public class ChangeToCloth : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so the last component to wake wins; CloseCloth, HuanZhuangClick and
	/// EnterHuanZhuang all reach the page through it.
	/// </summary>
	public static ChangeToCloth Instance;
    public GameObject ALLPlayer;
    public GameObject node0;
    public GameObject node1;
    public GameObject m_JueShe;
    public GameObject m_HuanZhuang;

    public GameObject m_Tips;


    public UILabel m_ShowGongXuTips;
    public UILabel m_ShowClothTips;
    public UILabel m_ShowRoleTips;

    /// <summary>
    /// Reference layout size; Awake divides it by the real screen size to get the two ratio fields.
    /// </summary>
    private float m_Standard_width = 783;
    private float m_Standard_height = 649;

    public float m_Device_width;
    public float m_Device_height;

    public float m_PerCent_width;
    public float m_PerCent_height;

    void Awake()
    {
        Instance = this;

        m_Device_width = Screen.width;
        m_Device_height = Screen.height;

        // Ratio of reference size to real size, e.g. a 1566-pixel-wide screen gives 783 / 1566 =
        // 0.5 and a 1566-pixel-high one gives about 0.41.
        m_PerCent_width = m_Standard_width / m_Device_width;
        m_PerCent_height = m_Standard_height / m_Device_height;
    }

    /// <summary>
    /// Show
    /// </summary>
    public void ShowCloth()
    {
        if (m_JueShe != null)
        {
            m_JueShe.SetActive(false);
        }
        if (m_HuanZhuang != null)
        {
            m_HuanZhuang.SetActive(true);
        }

        // The carousel's page type is switched first, and MoveALLPlayers is then called with the
        // carousel's own splineDis.
        ALLPlayer.GetComponent<BasePlayerCircle>().type = PageType.HuanZhuang;
        BasePlayerCircle.Instance.MoveALLPlayers(BasePlayerCircle.Instance.splineDis);
        ALLPlayer.SetActive(true);


        // The purchase prompt that ShowMoneyTips may have opened is hidden whenever the outfit
        // page opens.
        m_Tips.SetActive(false);



    }

    /// <summary>
    /// Click
    /// </summary>
    public void CloseCloth()
    {
        ShowMoneyTips();
    }

    /// <summary>
    /// 换装界面进入角色界面
    /// </summary>
    public void FirstInterJueSeAll()
    {
        if (m_HuanZhuang != null)
        {
        }
        if (m_JueShe != null)
        {
        }

        // The chosen model, if any, is moved under ALLPlayer and scaled by 200 on each axis before
        // the carousel rebuilds with EveryCreate.
        if (Role.curModel.chooseModel)
        {
            Role.curModel.chooseModel.transform.parent = ALLPlayer.transform;
            Role.curModel.chooseModel.transform.localScale = new Vector3(200, 200, 200);
        }

        BasePlayerCircle.Instance.EveryCreate();
        ALLPlayer.GetComponent<BasePlayerCircle>().type = PageType.JiaoSelect;
        BasePlayerCircle.Instance.MoveALLPlayers(BasePlayerCircle.Instance.splineDis);
        ALLPlayer.SetActive(true);
        m_Tips.SetActive(false);

        // The first role is refreshed only when the role list UI exists.
        if (JiaoSeAllUI.Instance)
        {
            JiaoSeAllUI.Instance.FreshFirstRole();
        }

    }


    public void ChangeToJueSeAll()
    {
        if (m_HuanZhuang != null)
        {
        }
        if (m_JueShe != null)
        {
        }

        ALLPlayer.GetComponent<BasePlayerCircle>().type = PageType.JiaoSelect;

        BasePlayerCircle.Instance.MoveALLPlayers(BasePlayerCircle.Instance.splineDis);
        ALLPlayer.SetActive(true);

        m_Tips.SetActive(false);

        // Cancel runs on every one of the first m_RoleNum models; it is the counterpart of the
        // Confirm that ClothNet calls after a successful purchase. Role.models must hold at least
        // m_RoleNum entries.
        for (int i = 0; i < ReadAllTables.Instance.m_RoleNum; i++)
        {
            Role.models[i].Cancel();
        }

    }


    /// <summary>
    /// Reached through CloseCloth when leaving the outfit page. A prompt is shown only when at
    /// least one pending purchase ID is non-zero and one of the centred character's indexed hat,
    /// cloth or pants entries exists with m_Show false. Otherwise it falls through to
    /// ChangeToJueSeAll.
    /// </summary>
    public void ShowMoneyTips()
    {
        int coinnum = ScoreMgr.Instance.GetTotalCoin();

        int buytoubu = ReadAllTables.Instance.m_BuyTouBuID;
        int buyshangyi = ReadAllTables.Instance.m_BuyShangYiID;
        int buyxiayi = ReadAllTables.Instance.m_BuyXiaYiID;

        bool isNotNull = false;

        int centerid = BasePlayerCircle.Instance.GetCenterPlayerID();
        // Uses the part index that ClothSelected.SetIndex stored; a null lookup never triggers the
        // prompt.
        OneEquipment tmpEquip = ReadAllTables.Instance.GetEquipment(centerid, (int)ReadAllTables.EquipType.Hat, ReadAllTables.Instance.m_ClothTouBuIndex);
        if (tmpEquip != null && !tmpEquip.m_Show)
        {
            isNotNull = true;
        }

        tmpEquip = ReadAllTables.Instance.GetEquipment(centerid, (int)ReadAllTables.EquipType.Cloth, ReadAllTables.Instance.m_ClothShangYiIndex);
        if (tmpEquip != null && !tmpEquip.m_Show)
        {
            isNotNull = true;
        }

        tmpEquip = ReadAllTables.Instance.GetEquipment(centerid, (int)ReadAllTables.EquipType.Pants, ReadAllTables.Instance.m_ClothXiaYiIndex);
        if (tmpEquip != null && !tmpEquip.m_Show)
        {
            isNotNull = true;
        }


        // With no purchase pending, the prompt is suppressed even when an unowned piece is shown.
        if (buytoubu == 0 && buyshangyi == 0 && buyxiayi == 0)
        {
            isNotNull = false;
        }


        if (isNotNull)
        {
            int price_touBu = 0;
            int price_shangYi = 0;
            int price_xiaYi = 0;

            int jinbi_toubu = 0;
            int jinbi_shangyi = 0;
            int jinbi_xiayi = 0;

            int tmpEuipMentPriceNum = 0;
            int tmpEuipMentCurID = 0;



            string name_touBu = string.Empty;
            string name_shangYi = string.Empty;
            string name_xiaYi = string.Empty;


            // Each pending part reads its currency and price from EquipTables and borrows
            // ShowShuoMing to resolve its localised name. A zero ID leaves price 0 and an empty
            // name, so that part's line is skipped later.
            if (buytoubu != 0)
            {
                jinbi_toubu = ReadAllTables.Instance.EquipTables[buytoubu].Currency;
                price_touBu = ReadAllTables.Instance.EquipTables[buytoubu].Price;
                ShowShuoMing.Instance.m_EquipId = buytoubu;
                ShowShuoMing.Instance.ChangeLanguage();
                name_touBu = ShowShuoMing.Instance.Name;
            }
            if (buyshangyi != 0)
            {
                jinbi_shangyi = ReadAllTables.Instance.EquipTables[buyshangyi].Currency;
                price_shangYi = ReadAllTables.Instance.EquipTables[buyshangyi].Price;
                ShowShuoMing.Instance.m_EquipId = buyshangyi;
                ShowShuoMing.Instance.ChangeLanguage();
                name_shangYi = ShowShuoMing.Instance.Name;
            }

            if (buyxiayi != 0)
            {
                jinbi_xiayi = ReadAllTables.Instance.EquipTables[buyxiayi].Currency;
                price_xiaYi = ReadAllTables.Instance.EquipTables[buyxiayi].Price;
                ShowShuoMing.Instance.m_EquipId = buyxiayi;
                ShowShuoMing.Instance.ChangeLanguage();
                name_xiaYi = ShowShuoMing.Instance.Name;
            }

            string texttmp_01 = string.Empty;

            // The carousel index is zero-based while role IDs start at 1, so index 0 is role 1.
            int RoleID = BasePlayerCircle.Instance.GetCenterPlayerID() + 1;

            List<int> roleIDs = new List<int>();
            for (int i = 0; i < ReadAllTables.Instance.Roles.Count; i++)
            {
                roleIDs.Add(ReadAllTables.Instance.Roles[i].I_RoleId);
            }
            // A role missing from Roles counts as locked. m_BuyRoleID is set, which ClothNet later
            // compares to decide whether to buy the role after the clothes, and the role's own
            // equipment price joins the totals. An owned role keeps the unlock price at 0 and the
            // role label empty.
            if (!roleIDs.Contains(RoleID))
            {
                ReadAllTables.Instance.m_BuyRoleID = RoleID;
                int euqipID = ReadAllTables.Instance.RoleTables[RoleID].EquipID;

                tmpEuipMentPriceNum = ReadAllTables.Instance.EquipTables[euqipID].Price;
                tmpEuipMentCurID = ReadAllTables.Instance.EquipTables[euqipID].Currency;
                int tmpEuipMentNameID = ReadAllTables.Instance.EquipTables[euqipID].Name;
                string tmpEquipMentName = ReadAllTables.Instance.TextTables[tmpEuipMentNameID].Chinese;

                // Currency 0 gets the gold-coin wording and currency 1 a second wording; any other
                // value leaves the role label empty.
                if (tmpEuipMentCurID == 0)
                {
                    texttmp_01 = "开启" + tmpEquipMentName + "共需" + tmpEuipMentPriceNum + "金币";

                }
                else if (tmpEuipMentCurID == 1)
                {
                    texttmp_01 = "开启" + tmpEquipMentName + "共需" + tmpEuipMentPriceNum + "砖石";
                }

            }
            m_ShowRoleTips.text = texttmp_01;


            // Two running totals: currency 1 goes to price_caogaonum and every other currency to
            // price_kuchanum. Example: a hat at 100 in currency 1, a top at 50 in currency 0, no
            // trousers and an owned role give price_caogaonum 100 and price_kuchanum 50.
            int price_caogaonum = 0;
            int price_kuchanum = 0;

            if (jinbi_toubu == 1)
            {
                price_caogaonum = price_caogaonum + price_touBu;
            }
            else
            {
                price_kuchanum = price_kuchanum + price_touBu;
            }

            if (jinbi_shangyi == 1)
            {
                price_caogaonum = price_caogaonum + price_shangYi;
            }
            else
            {
                price_kuchanum = price_kuchanum + price_shangYi;
            }

            if (jinbi_xiayi == 1)
            {
                price_caogaonum = price_caogaonum + price_xiaYi;
            }
            else
            {
                price_kuchanum = price_kuchanum + price_xiaYi;
            }

            // When the role is owned, tmpEuipMentPriceNum and its currency stay 0, so this adds 0
            // to the gold total.
            if (tmpEuipMentCurID == 1)
            {
                price_caogaonum = price_caogaonum + tmpEuipMentPriceNum;
            }
            else
            {
                price_kuchanum = price_kuchanum + tmpEuipMentPriceNum;
            }




            m_Tips.SetActive(true);
            string texttmp = string.Empty;
            // A line is built only for parts with a resolved name; blank lines follow the first
            // two entries, and the last has no trailing break.
            if (name_touBu != string.Empty)
            {
                texttmp = texttmp + "购买" + name_touBu + "需花费: " + price_touBu;
                if (jinbi_toubu == 1)
                {
                    texttmp = texttmp + "钻石";
                }
                else
                {
                     texttmp = texttmp + "金币";

                }
                texttmp = texttmp + "\n\n";
            }

            if (name_shangYi != string.Empty)
            {
                texttmp = texttmp + "购买" + name_shangYi + "需花费: " + price_shangYi;
                if (jinbi_shangyi == 1)
                {
                    texttmp = texttmp + "钻石";
                }
                else
                {
                    texttmp = texttmp + "金币";
                }

                texttmp = texttmp + "\n\n";
            }

            if (name_xiaYi != string.Empty)
            {
                texttmp = texttmp + "购买" + name_xiaYi + "需花费: " + price_xiaYi;
                if (jinbi_xiayi == 1)
                {
                    texttmp = texttmp + "钻石";
                }
                else
                {
                    texttmp = texttmp + "金币";
                }
            }

            m_ShowClothTips.text = texttmp;

            string text_01 = string.Empty;


            // A total of zero is left out. When both totals are present, the gold figure comes
            // first and a comma joins them, so the example above reads 50 gold, then 100 diamonds.
            if (price_kuchanum != 0)
            {
                text_01 = text_01 + string.Empty + price_kuchanum + "金币";
            }

            if (price_caogaonum != 0)
            {
                if (price_kuchanum != 0)
                {
                    text_01 = text_01 + "," + price_caogaonum + "钻石";

                }
                else
                {
                    text_01 = text_01 + price_caogaonum + "钻石";

                }

            }
            m_ShowGongXuTips.text = text_01;
        }
        else
        {
            ALLPlayer.SetActive(true);
            ChangeToJueSeAll();
        }


    }



}
