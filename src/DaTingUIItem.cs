/*
 * Handles clicks on lobby buttons, with itemType, set per button, choosing the action in OnClick.
 * Most types switch to a panel through UIMgr.ChangeUI or call ShowAndNotHide, while StartGame and
 * AIChallenge_UI also set the match mode. Start applies the newcomer guide: under a forced guide,
 * the DaTing root disables its child buttons except StartGame and the one named 任务. Otherwise the
 * zhuangban role button shows its XinShouEffect until the ChangeCloth stage ends.
 * HideZhuangBanEffect and ShowZhuangBanEffect toggle that effect and record the state in ishide.
 */
using UnityEngine;
/// <summary>
/// 大厅按钮的点击处理
/// </summary>
public class DaTingUIItem : MonoBehaviour
{
    /// <summary>
    /// Every button's Awake overwrites this, so it refers to whichever item awoke last.
    /// </summary>
    public static DaTingUIItem Dating_instance;
    void Awake()
    {
        Dating_instance = this;
    }
    /// <summary>
    /// Types with no case in OnClick do nothing when clicked: Mall, Setting, CheckIn, Message,
    /// LaBa, FightMain, FightItemMain and CreatePrivateRoom. Unity stores the chosen member by its
    /// number, so inserting or reordering members changes what existing buttons do.
    /// </summary>
    public enum ItemType
    {
        Pet,
        Role,
        Ride,
        Shop,
        Sign,
        Friends,
        AIChallenge_UI,
        Mall,
        Setting,
        CheckIn,
        Task,
        Activitiy,
        Message,
        StartGame,
        DaTing,
        Rank,
        XinXi,
        Chat,
        ChooseModel,
        LaBa,
        FightMain,
        FightItemMain,
        Money,
        Vip,
        CreatePrivateRoom,
        SearchPrivate,
        PvpWindow,
        GiftBag,
        ShopSelect,
        Present,
    }

    public ItemType itemType;
    /// <summary>
    /// When set, a DaTing click goes to the ranking panel and clears the flag, but only if none of
    /// the earlier DaTing branches match.
    /// </summary>
    public bool isFriendstoRanking;
    GameObject ob;
    /// <summary>
    /// Start shows the guide effect only while this is false; the Hide and Show methods keep it in
    /// step.
    /// </summary>
    bool ishide=false;
    void Start()
    {
        if (CheckEnv.Instance.IsForceGuide)
        {
            if (itemType == ItemType.DaTing)
            {
                // A child's own collider is disabled; failing that, the collider on its first
                // grandchild is disabled unless that grandchild is named 任务, so the 任务 button
                // stays clickable.
                for (int i = 0; i < transform.childCount; i++)
                {
                    if (transform.GetChild(i).GetComponent<BoxCollider>() != null)
                    {
                        transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;

                    }
                    else if (transform.GetChild(i).childCount != 0 && transform.GetChild(i).GetChild(0).GetComponent<BoxCollider>() != null 
                        && transform.GetChild(i).GetChild(0).name!="任务")
                    {
                        transform.GetChild(i).GetChild(0).GetComponent<BoxCollider>().enabled = false;

                    }
                }
                // Re-enables the StartGame collider the loop just turned off; the return below
                // also skips the effect logic while the guide is forced.
                transform.FindChild("StartGame").GetComponent<BoxCollider>().enabled = true;
            }
            return;
        }
		//如果未完成换装的新手引导 
        if (!NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.ChangeCloth) && this.gameObject.name == "zhuangban" && itemType == ItemType.Role)
        {
            if (!CheckEnv.Instance.IsForceGuide)
            {
                if (!ishide)
                {
                    if (transform.FindChild("XinShouEffect")!=null)
                    {
                        ob = transform.FindChild("XinShouEffect").gameObject;
                        ob.SetActive(true);

                    }
                }
            }
        }
    }
    //隐藏特效
    public void HideZhuangBanEffect()
    {
        // Requires a direct child named XinShouEffect whenever the condition holds.
        if (!NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.ChangeCloth) && this.gameObject.name == "zhuangban" && itemType == ItemType.Role)
        {
            ob = transform.FindChild("XinShouEffect").gameObject;
            ob.SetActive(false);
            ishide = true;
        }
    }
    //显示特效
    public void ShowZhuangBanEffect()
    {
        if (!NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.ChangeCloth) && this.gameObject.name == "zhuangban" && itemType == ItemType.Role)
        {
            ob = transform.FindChild("XinShouEffect").gameObject;
            ob.SetActive(true);
            ishide = false;
        }
    }
    void OnClick()
    {
        Debug.LogError(itemType);
        switch (itemType)
        {
            case ItemType.Pet:
                UIMgr.Instance.ChangeUI(UIMgr.UIType.JiaoSeAll);
                JiaoSeAllUI.Instance.tabType = JiaoSeAllUI.TabType.Pet;
                break;
            case ItemType.Role:
                // Turns off the guide effect without setting ishide, then calls
                // FirstEnterJueSheAll.ReFresh; this branch makes no UIMgr call itself.
                if (!NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.ChangeCloth) && transform.FindChild("XinShouEffect") != null)
                {
                    transform.FindChild("XinShouEffect").gameObject.SetActive(false);
                }
				FirstEnterJueSheAll.ReFresh ();
                break;
            case ItemType.Ride:
                UIMgr.Instance.ChangeUI(UIMgr.UIType.JiaoSeAll);
                JiaoSeAllUI.Instance.tabType = JiaoSeAllUI.TabType.Ride;
                break;
            case ItemType.Shop:
                DaTingGoShop goShop = GetComponent<DaTingGoShop>();    // ChangeUI destroys the lobby: its re-pricing runs on the shop opened
                UIMgr.Instance.ChangeUI(UIMgr.UIType.Shop);
                goShop.OnClick();
                break;
            case ItemType.Sign:
                UIMgr.Instance.ChangeUI(UIMgr.UIType.Sign);
                break;
            case ItemType.StartGame:
                // Sets the mode before starting, so JieSuanUIController holds pve when
                // Helper.OnStartGame runs; the AIChallenge_UI case sets pvp instead.
                JieSuanUIController.Instance.cur_model = Cur_Model.pve;
                ZhuceRootNode.IsGoPVE = true;    // the run's loading page replaces the lobby; its StartPVE starts the run
                UIMgr.Instance.ChangeUI(UIMgr.UIType.ZhuCe);
                break;
            case ItemType.AIChallenge_UI:
                JieSuanUIController.Instance.cur_model = Cur_Model.pvp;
                UIMgr.Instance.ChangeUI(UIMgr.UIType.AIChallenge_UI);
                break;
            case ItemType.Activitiy:
                UIMgr.Instance.ChangeUI(UIMgr.UIType.Activity);
                break;
            case ItemType.DaTing:
                // Acts as a back button: branches are tested in order, the first match wins, and
                // each later branch clears its own flag. For example, with _isInAcitity and IsZB
                // both true, one click shows the lobby, hides Vip and clears _isInAcitity, and the
                // next click goes to JiaoSeAll. When the sign tag is 1, no flag is cleared.
                if (SignRootNode.Instance != null && SignRootNode.Instance.tag==1)    // no sign panel yet (signed in today, or no activity list): none to go back to
                {
                    UIMgr.Instance.ChangeUI(UIMgr.UIType.DaTing);
                    UIMgr.Instance.ShowUI(UIMgr.UIType.Sign);
                }
                else if (ActivityNetNew.Instance._isInAcitity)
                {
                    UIMgr.Instance.ShowUI(UIMgr.UIType.DaTing);
                    UIMgr.Instance.HideUI(UIMgr.UIType.Vip);
                    ActivityNetNew.Instance._isInAcitity = false;
                }
                else if(QRoleNet.m_Instance.IsZB)
                {
                    UIMgr.Instance.ChangeUI(UIMgr.UIType.JiaoSeAll);
                    UIMgr.Instance.HideUI(UIMgr.UIType.Vip);
                    ChangeBuyManage.Instance.UpdateClothIcon();
                    QRoleNet.m_Instance.IsZB = false;
                }
                else if (isFriendstoRanking)
                {
                    UIMgr.Instance.ChangeUI(UIMgr.UIType.Ranking);
                    GameMessageMgr.Instance.rankAndfriendSet = false;
                    isFriendstoRanking = false;
                }
                else {
                    UIMgr.Instance.ChangeUI(UIMgr.UIType.DaTing);
                    GameMessageMgr.Instance.friendToranking = false;
                    
                }
                break;
            case ItemType.Rank:
                UIMgr.Instance.ChangeUI(UIMgr.UIType.Ranking);
                break;
            case ItemType.XinXi:
                UIMgr.Instance.ChangeUI(UIMgr.UIType.XinXi);
                // Calls FreshXinXiNum after switching, so DaTingUIController.Instance must exist
                // by then.
                DaTingUIController.Instance.FreshXinXiNum();
                break;
            case ItemType.Chat:
                UIMgr.Instance.ChangeUI(UIMgr.UIType.Chat);
                break;
            case ItemType.Friends:
                UIMgr.Instance.ChangeUI(UIMgr.UIType.Friends);
                break;
            case ItemType.Task:
                UIMgr.Instance.ChangeUI(UIMgr.UIType.Task);
                break;
            case ItemType.ChooseModel:
                // Uses ShowAndNotHide rather than ChangeUI, as do PvpWindow, SearchPrivate,
                // GiftBag, ShopSelect and Present.
                UIMgr.Instance.ShowAndNotHide(UIMgr.UIType.ChooseModel);
                break;
            case ItemType.PvpWindow:
                UIMgr.Instance.ShowAndNotHide(UIMgr.UIType.PvpWindow);
                break;
            case ItemType.Money:
                UIMgr.Instance.ChangeUI(UIMgr.UIType.Money);
                break;
            case ItemType.Vip:
                UIMgr.Instance.ChangeUI(UIMgr.UIType.Vip);
                break;
            case ItemType.SearchPrivate:
                UIMgr.Instance.ShowAndNotHide(UIMgr.UIType.SearchPrivate);
                break;
            case ItemType.GiftBag:
                UIMgr.Instance.ShowAndNotHide(UIMgr.UIType.GiftBag);
                break;
            case ItemType.ShopSelect:
                UIMgr.Instance.ShowAndNotHide(UIMgr.UIType.ShopSelect);
                break;
            case ItemType.Present:
                UIMgr.Instance.ShowAndNotHide(UIMgr.UIType.Present);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Ignores both cmd and j and starts the game.
    /// </summary>
    void GetItem(int cmd, JSONObject j)
    {
        Helper.OnStartGame();
    }
}
