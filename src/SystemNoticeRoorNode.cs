/*
 * Root of a two-tab notice window that switches between a notice page and an embedded activity
 * panel. Awake finds the child buttons and pages by name, wires their clicks and publishes the
 * static instance. Start then strips the activity panel's own frame and reparents it under the
 * Activity page. mIsNomal records which tab is showing, so each tab handler ignores clicks on the
 * tab already selected. The close button hides the whole window through UIMgr.
 */
using UnityEngine;

public class SystemNoticeRoorNode : MonoBehaviour 
{
    static SystemNoticeRoorNode sInstance;
    GameObject mNoticeButton;
    GameObject mActivityButton;
    GameObject mCloseButton;

    GameObject mActivity;
    GameObject mNotice;

    /// <summary>
    /// True while the notice tab is selected; the window opens on the notice tab.
    /// </summary>
    bool mIsNomal = true;
    void Awake()
    {
        // Each child must exist under this exact name, or reading gameObject from the missing
        // result throws.
        mActivityButton = transform.FindChild("ActivityButton").gameObject;
        mNoticeButton = transform.FindChild("NoticeButton").gameObject;
        mCloseButton = transform.FindChild("CloseButton").gameObject;

        mActivity = transform.FindChild("Activity").gameObject;
        mNotice = transform.FindChild("Notice").gameObject;

        UIEventListener.Get(mActivityButton).onClick = ActivityButtonCB;
        UIEventListener.Get(mNoticeButton).onClick = NoticeButtonCB;
        UIEventListener.Get(mCloseButton).onClick = CloseButtonCB;

        sInstance = this;
    }

    void Start()
    {
        ShowSysNoticeActivity();

        // The shared activity panel is moved under the Activity page and placed at local z -900
        // with unit scale, so it shows inside this window.
        UIMgr.Instance.GetPanel(UIMgr.UIType.Activity).transform.parent = mActivity.transform;

        UIMgr.Instance.GetPanel(UIMgr.UIType.Activity).GetComponent<UIPanel>().gameObject.SetActive(false);

        UIMgr.Instance.GetPanel(UIMgr.UIType.Activity).transform.localPosition = new Vector3(0,0,-900);
        UIMgr.Instance.GetPanel(UIMgr.UIType.Activity).transform.localScale = new Vector3(1,1,1);
        UIMgr.Instance.GetPanel(UIMgr.UIType.Activity).SetActive(true);
    }
    void ActivityButtonCB(GameObject o)
    {
        if (!mIsNomal)
        {
            return;
        }

        mIsNomal = false;
        // The selected tab's button gets the _01 sprite and the other tab's button gets _02.
        UIChildController.ButtonChangeSprite(mNoticeButton, "butt_xitonggonggao_02");
        UIChildController.ButtonChangeSprite(mActivityButton, "butt_huodongzhongxin_01");

        mActivity.SetActive(true);
        mNotice.SetActive(false);
    }
    void NoticeButtonCB(GameObject o)
    {
        if (mIsNomal)
        {
            return;
        }

        mIsNomal = true;
        UIChildController.ButtonChangeSprite(mNoticeButton, "butt_xitonggonggao_01");
        UIChildController.ButtonChangeSprite(mActivityButton, "butt_huodongzhongxin_02");

        mActivity.SetActive(false);
        mNotice.SetActive(true);
    }
    void CloseButtonCB(GameObject o)
    {
        UIMgr.Instance.HideUI(UIMgr.UIType.SysNotice, UIMgr.ActionType.ScaleOutBack);
    }
    /// <summary>
    /// Hides the activity panel's own background, close button and box sprite so it fits as a page;
    /// the GetPanel result is not used.
    /// </summary>
    public void ShowSysNoticeActivity()
    {
        UIMgr.Instance.GetPanel(UIMgr.UIType.Activity);

        ActivityRootNode.Instance.mBackGround.gameObject.SetActive(false);
        ActivityRootNode.Instance.mCloseButton.gameObject.SetActive(false);
        ActivityRootNode.Instance.mBoxSprite.gameObject.SetActive(false);

    }
    /// <summary>
    /// Holds the most recently awakened instance; null before any Awake.
    /// </summary>
    public static SystemNoticeRoorNode Instance
    {
        get { return sInstance; }
    }
}
