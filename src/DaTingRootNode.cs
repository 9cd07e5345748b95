/*
 * Root of the DaTing screen. It finds its child objects, shows the device's unique identifier, and
 * at start requests role info and first-gift data. It fills the name, level, experience bar and
 * portrait either from PlayerMessage on enable or from a RoleMsg through SetUserInfo. The static
 * Instance points at the latest awakened copy, which GiftBag uses to hide the gift entry. The
 * public bool flags are set in Start and in the Activity button handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class DaTingRootNode : MonoBehaviour
{

    private static DaTingRootNode sInstance;
    private Transform mChongzhi;
    private GameObject mActivity_butt;
    private GameObject mStartGame;
    private GameObject mJiqima;

    public GameObject Name;
    public GameObject Level;
    public GameObject Icon;
    public GameObject Exp;
    public GameObject ExpLabel;

    public bool FirstDaT;

    public bool IsJieSuanToRoleXinxi;

    public GameObject Gift;
    private void Awake()
    {
        sInstance = this;
        // The children Activity, StartGame and jiqima must exist, because .gameObject on a missing
        // child throws; a missing ChongzhiGift only leaves Chongzhi null.
        mChongzhi = transform.FindChild("ChongzhiGift");
        mActivity_butt = transform.FindChild("Activity").gameObject;
        mStartGame = transform.FindChild("StartGame").gameObject;
        mJiqima = transform.FindChild("jiqima").gameObject;
        UIEventListener.Get(mActivity_butt).onClick = ActivityButtonCB;
        mJiqima.GetComponent<UILabel>().text = SystemInfo.deviceUniqueIdentifier;
    }

    private void Start()
    {
        FirstDaT = true;
        RoleMsgNet.Instance.GetInfoList(MainPlayerController.Instance.m_iUserId, true);
        ActivityNetNew.Instance.GetFirstGiftType();
        // The gift entry is hidden once the main player has received the gift and shown otherwise;
        // the null checks allow a screen with no Gift assigned.
        if (Player.MainPlayer.isHaveRecive)
        {
            if (Gift)
            {
                Gift.SetActive(false);
            }
        }
        else
        {
            if (Gift)
            {
                Gift.SetActive(true);
            }
        }
    }

    public void SetHide()
    {
        if (Gift)
        {
            Gift.SetActive(false);
        }
    }
    public void SetShow()
    {
        if (Gift)
        {
            Gift.SetActive(true);
        }
    }

    public bool _isShowActivity;
    public bool isShowSign;
    public bool activityShow;
    /// <summary>
    /// Raises the show flags and requests the activity list. Integer division keeps only ids from
    /// 69000 to 69999 in idList, e.g. 69012 / 1000 is 69.
    /// </summary>
    private void ActivityButtonCB(GameObject o)
    {
        isShowSign = true;
        _isShowActivity = true;
        List<int> idList = new List<int>();
        foreach (int i in CreateActivity.Instance.mCenterActivityList)
        {
            if (i / 1000 == 69)
            {
                idList.Add(i);
            }
        }

        activityShow = true;
        ActivityNetNew.Instance.GetActivityList();
    }

    /// <summary>
    /// 返回当前创建的对象 供其他地方调用 
    /// 本身只有一个  
    /// </summary>
    public static DaTingRootNode Instance
    {
        get { return sInstance; }
    }

    public Transform Chongzhi
    {
        get { return mChongzhi; }
    }

    private void OnEnable()
    {
        if (Name.GetComponent<UILabel>())
        {
            Name.GetComponent<UILabel>().text = MainPlayerController.Instance.m_strUserName;
            // The level is clamped into 0..60 and written back to PlayerMessage before it indexes
            // mEXPList, so that table needs entries 0 through 60.
            if (PlayerMessage.Instance.mCur_lv >= 60)
            {
                PlayerMessage.Instance.mCur_lv = 60;
            }
            if (PlayerMessage.Instance.mCur_lv <= 0)
            {
                PlayerMessage.Instance.mCur_lv = 0;
            }
            // Both values are cast to float so the slider gets a fraction, e.g. 150 exp against
            // 600 needed shows 0.25.
            Exp.GetComponent<UISlider>().value = (float)PlayerMessage.Instance.mCur_exp / (float)JsonReadClass.Instance.mEXPList[PlayerMessage.Instance.mCur_lv].Exp;
            Level.GetComponent<UILabel>().text = "Lv:" + PlayerMessage.Instance.mCur_lv;
            // The portrait sprite name is the prefix plus the role id, e.g. role 2 gives
            // "Toux_da_02".
            Icon.GetComponent<UISprite>().spriteName = "Toux_da_0" + PlayerMessage.Instance.mRole_id;
        }

    }

    /// <summary>
    /// Only the player's own data is applied; other players' RoleMsg values are ignored. The level
    /// here is clamped to 1..60 on r itself before indexing mEXPList.
    /// </summary>
    public void SetUserInfo(RoleMsg r, bool isSelf)
    {
        if (isSelf)
        {
            if (r.Level >= 60)
            {
                r.Level = 60;
            }
            if (r.Level <= 1)
            {
                r.Level = 1;
            }
            if (Exp.GetComponent<UISlider>())
            {
                Exp.GetComponent<UISlider>().value = (float)r.Exprience / (float)JsonReadClass.Instance.mEXPList[r.Level].Exp;
                Level.GetComponent<UILabel>().text = "Lv:" + r.Level;
                Icon.GetComponent<UISprite>().spriteName = "Toux_da_0" + r.role_id;
            }
        }
    }



}
