/*
 * One entry in an outfit grid: it shows a piece's icon, name, price or acquisition badge, tag, and
 * ownership or days left, and on click previews the piece on the centred character. Start reads
 * the part type from the parent grid's ParseSelect, and that type decides which ReadAllTables
 * index SetIndex writes. OnClick selects the entry in the grid, refreshes its views and the
 * totals, previews through ChangePart and tells the server through ChangeBuyManage. It then lays
 * out the buy buttons and may play a voice line. Ownership comes from ClothNet's parallel lists.
 */
using UnityEngine;
using ALLGameTables;
using System;

public class ClothSelected : MonoBehaviour
{

    /// <summary>
    /// Each entry's Awake overwrites it, so it refers to whichever entry woke last.
    /// </summary>
    public static ClothSelected Instance;

    public GameObject Select;//选中标志

    public UISprite Head;
    public GameObject notBuySprite;

    public UILabel Name;
    public UISprite Currency;
    public UILabel Price;
    public UILabel Property;

    public GameObject Tag;
    public GameObject Money;
    public GameObject Possession;
    public GameObject Expire;

    public string itemname;
    public int m_ItemId;

    [HideInInspector]
    public int iShowingIndex;

    public bool isShow;
    public int iIndex;

    GameObject Grid;

 
    public int m_clothType;

    public GameObject Des;

    public GameObject Vip;
    public GameObject Gift;
    public GameObject Lottery;
    public GameObject Exchange;
    public GameObject Charm;

    /// <summary>
    /// Shared by all entries: the time of the last voice line and a click counter that starts at 1.
    /// </summary>
    static float touchTime = 0;
    static int touchCount = 1;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Needs a UIGrid carrying a ParseSelect among the parents; without one, Start throws.
        Grid = transform.GetComponentInParent<UIGrid>().gameObject;

        m_clothType = (int)Grid.GetComponent<ClothGridToubu.ParseSelect>().type;

        Des.SetActive(false);
    }

    /// <summary>
    /// 点击
    /// </summary>
    public void OnClick()
    {

        isShow = true;
        Select.SetActive(true);

        // The grid clears other selections by index, then this entry's views and the money totals
        // are refreshed before the preview.
        Grid.GetComponent<ClothGridToubu.ParseSelect>().HideAndShowSelect(iIndex);

        UpdateNameAndShuoMing(m_ItemId);

        QRoleUICtrl.Instance.setTotalMoney(m_ItemId);

        ChangeBuyManage.Instance.ClickChangeShow();

           // Previews the item on the centred model using that model's pathName.
           Role.models[BasePlayerCircle.Instance.CenterPlayerID].ChangePart(BasePlayerCircle.Instance.GetCenterPlayer(), Role.models[BasePlayerCircle.Instance.CenterPlayerID].pathName, m_ItemId);

        Debug.Log(m_ItemId);

        ChangeBuyManage.Instance.SendMsg_SetCurZhuangBan();

        QRoleUICtrl.Instance.Judge();


        // The buy button shows if any of the three HaveBuy flags is set.
        if (PlayerClothData.HaveBuyHead == false && PlayerClothData.HaveBuyCloth == false && PlayerClothData.HaveBuyPants == false)
        {
            QRoleUICtrl.Instance.mClothBuyButton.gameObject.SetActive(false);
        }
        else
        {
            QRoleUICtrl.Instance.mClothBuyButton.gameObject.SetActive(true);
        }


        // Clothbuy shows and Exit's parent moves to x -141 when any isCanBuy flag is set;
        // otherwise Clothbuy hides and Exit sits at x 0.
        if (QRoleUICtrl.Instance.isCanBuy1 == true || QRoleUICtrl.Instance.isCanBuy2 == true || QRoleUICtrl.Instance.isCanBuy3 == true)
        {
            QRoleUICtrl.Instance.Clothbuy.SetActive(true);
            QRoleUICtrl.Instance.Exit.transform.parent.transform.localPosition = new Vector3(-141, -144, 0);

        }
        else
        {
            QRoleUICtrl.Instance.Clothbuy.SetActive(false);
            QRoleUICtrl.Instance.Exit.transform.parent.transform.localPosition = new Vector3(0, -144, 0);
        }
        int centerid = BasePlayerCircle.Instance.GetCenterPlayerID();
        PlayingSoundLoveCloht(centerid , touchTime, touchCount);

    }

    /// <summary>
    /// Plays only when more than 3 seconds have passed since the last line and the count mod 4 is
    /// 1, so clicks 1, 5, 9 qualify; the count rises on every call. Random.Range(1, 4) on ints
    /// gives 1 to 3, so the suffix runs 2 to 4: centre 0 and roll 2 give Voice_role1_Dressup3.
    /// </summary>
    public static void PlayingSoundLoveCloht(int n, float m , int x)
    {

        float tt = m;
        int touchTimeNum = x % 4;

        if (Time.time - tt > 3f && touchTimeNum == 1)
        {
            int tmptt = n + 1;
            float bbb = UnityEngine.Random.Range(1, 4) + 1;
            SoundManager.instance.PlayingSound("Voice_role" + tmptt + "_Dressup" + bbb);
            touchTime = Time.time;
        }
        touchCount++;


    }


    /// <summary>
    /// The description panel shows only while the press is held.
    /// </summary>
    void OnPress(bool press)
    {
        if (press == true)
        {
            Des.SetActive(true);
        }
        else
        {
            Des.SetActive(false);
        }
    }

    public void SetInfo(int itemid, string itemname)
    {
        m_ItemId = itemid;
        this.itemname = itemname;
        Head.spriteName = itemname;

    }

    public void SelectedFirst()
    {
    }

    /// <summary>
    /// Selects without preview or server call, and stores iIndex as the current index for this
    /// grid's part.
    /// </summary>
    public void Selected()
    {
        isShow = true;
        Select.SetActive(true);

        Grid.GetComponent<ClothGridToubu.ParseSelect>().HideAndShowSelect(iIndex);

        SetIndex();
    }

    private void SetIndex()
    {
        switch (m_clothType)
        {
            case 1:
                ReadAllTables.Instance.m_ClothTouBuIndex = iIndex;
                break;
            case 2:
                ReadAllTables.Instance.m_ClothShangYiIndex = iIndex;
                break;
            case 4:
                ReadAllTables.Instance.m_ClothXiaYiIndex = iIndex;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Does nothing unless the entry is currently selected.
    /// </summary>
    public void CancleSelect()
    {
        if (!isShow)
        {
            return;
        }
        Select.SetActive(false);
        isShow = false;
    }

    /// <summary>
    /// 根据ID更新显示
    /// </summary>
    /// <param name="itemid"></param>
    public void UpdateNameAndShuoMing(int itemid)
    {
        // Besides the views, this writes the item's part and this entry's iIndex into
        // ReadAllTables as the current cloth type and index. priceId and equipID both read
        // EquipID.
        int nameID = ReadAllTables.Instance.ItemTables[itemid].Name;
        int desTextID = ReadAllTables.Instance.ItemTables[itemid].DesText;
        int priceId = ReadAllTables.Instance.ItemTables[itemid].EquipID;
        int equipID = ReadAllTables.Instance.ItemTables[itemid].EquipID;

        int part = ReadAllTables.Instance.ItemTables[itemid].Part;
        ReadAllTables.Instance.m_ClothType = part;
        ReadAllTables.Instance.m_ClothIndex = iIndex;

        int New = ReadAllTables.Instance.ItemTables[itemid].New;
        int Hot = ReadAllTables.Instance.ItemTables[itemid].Hot;

        // A tag shows only for New alone or Hot alone; both or neither hide it.
        if (New == 1 && Hot == 0)
        {
            Tag.SetActive(true);
            Tag.GetComponent<UISprite>().spriteName = "Gongy_img_19";

        }
        else if (New == 0 && Hot == 1)
        {
            Tag.SetActive(true);
            Tag.GetComponent<UISprite>().spriteName = "Gongy_img_20";
        }
        else
        {
            Tag.SetActive(false);
        }

        // 当前选择的装备是否已经解锁
        for (int i = 0; i < ClothNet.Instance.Unlockequipments.Count; i++)
        {
            // Entries before a match switch to the price view, and the loop stops at the match. An
            // empty unlocked list leaves all three views as they were.
            if (itemid == ClothNet.Instance.Unlockequipments[i])
            {
                int xufeiEquiId =  ReadAllTables.Instance.ItemTables[itemid].EquipID;
                int xufeiLimit = ReadAllTables.Instance.EquipTables[xufeiEquiId].TimeLimit;

                // A positive expiry counts seconds and is shown as whole days rounded down: 172800
                // gives 2 and 86399 gives 0. Zero or less shows the ownership marker.
                if (ClothNet.Instance.expires[i] > 0)
                {
                    int leftDay;

                    leftDay = ClothNet.Instance.expires[i];
                    leftDay /= 86400;

                    Expire.SetActive(true);
                    Possession.SetActive(false);
                    Money.SetActive(false);
                    Expire.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = "" + leftDay;

                }
                else
                {
                    Expire.SetActive(false);
                    Possession.SetActive(true);
                    Money.SetActive(false);
                }
                 break;
            }
            else
            {
                Expire.SetActive(false);
                Possession.SetActive(false);
                Money.SetActive(true);
            }
        }



        // ChangeBuyManage fills the name, price, sprite, description and acquisition flags read
        // below, so this call must come first.
        ChangeBuyManage.Instance.SetNameAndShuoMing(nameID, desTextID, priceId);

        Name.text = ChangeBuyManage.Instance.showName;

        // Flags are checked in the order Vip, Gift, Charm, Lottery, Exchange, and the first true
        // one replaces the price with its badge. With none set, only the currency sprite and price
        // text are assigned.
        if (ChangeBuyManage.Instance.Vip == true)
        {
            Currency.gameObject.SetActive(false);
            Price.gameObject.SetActive(false);

            Vip.SetActive(true);
            Gift.SetActive(false);
            Charm.SetActive(false);
            Lottery.SetActive(false);
            Exchange.SetActive(false);
        }
        else if (ChangeBuyManage.Instance.Gift == true)
        {
            Currency.gameObject.SetActive(false);
            Price.gameObject.SetActive(false);
            Vip.SetActive(false);
            Gift.SetActive(true);
            Charm.SetActive(false);
            Lottery.SetActive(false);
            Exchange.SetActive(false);
        }
        else if (ChangeBuyManage.Instance.Charm == true)
        {
            Currency.gameObject.SetActive(false);
            Price.gameObject.SetActive(false);
            Vip.SetActive(false);
            Gift.SetActive(false);
            Charm.SetActive(true);
            Lottery.SetActive(false);
            Exchange.SetActive(false);
        }
        else if (ChangeBuyManage.Instance.Lottery == true)
        {
            Currency.gameObject.SetActive(false);
            Price.gameObject.SetActive(false);
            Vip.SetActive(false);
            Gift.SetActive(false);
            Charm.SetActive(false);
            Lottery.SetActive(true);
            Exchange.SetActive(false);
        }
        else if (ChangeBuyManage.Instance.Exchange == true)
        {
            Currency.gameObject.SetActive(false);
            Price.gameObject.SetActive(false);
            Vip.SetActive(false);
            Gift.SetActive(false);
            Charm.SetActive(false);
            Lottery.SetActive(false);
            Exchange.SetActive(true);
        }
        else
        {
            Currency.spriteName = ChangeBuyManage.Instance.showSprite;
            Price.text = "" + ChangeBuyManage.Instance.showPrice;
        }
        


        Property.text = ChangeBuyManage.Instance.showDestext;
    }
}
