/*
 * Drives one UI button: OnClick branches on the Function and target itemType set in the inspector
 * to switch, show or hide panels through UIMgr, with extra steps while the forced newcomer guide
 * runs. Start highlights the button or turns off its clicks when the guide is forced. Some
 * branches overwrite itemType, so later clicks on the same button use the new type.
 */
using UnityEngine;
using MyNet;

public class UIChangeScene : MonoBehaviour
{

    /// <summary>
    /// 功能类型
    /// </summary>
    public enum FunctionType
    {
        ChangeUI,       //点击跳到指定的界面
        HideUI,
        ShowUI,
        start,
    }

    /// <summary>
    /// 点击后转换到的哪个UI
    /// </summary>
    public UIMgr.UIType itemType;

    public UIMgr.ActionType actiontype;

    /// <summary>
    /// 功能类型
    /// </summary>
    public FunctionType Function;

    void Start()
    {
        // Under the forced guide, the lobby button shows its XinShouEffect child and the shop
        // button stops taking clicks; other buttons are unchanged.
        if (CheckEnv.Instance.IsForceGuide)
        {
            if (itemType == UIMgr.UIType.DaTing)
            {
                transform.FindChild("XinShouEffect").gameObject.SetActive(true);
            }
            else if (itemType == UIMgr.UIType.Shop)
            {
                transform.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

    void OnClick()
    {
        // start opens ZhuCe with IsGoPVE set, then picks the scene id before the run begins.
        if (Function == FunctionType.start)
        {
            ZhuceRootNode.IsGoPVE = true;
            UIMgr.Instance.ChangeUI(UIMgr.UIType.ZhuCe);

            if (NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.StartBossOrangutan))
            {
                Debug.Log("不强制刷森林场景");
                //设置刷不同场景
                MapCreator.Instance.scene_id = (uint)UnityEngine.Random.Range(0, 2);
                Debug.Log("随机出场景id=" + MapCreator.Instance.scene_id);
            }
            else
            {
                Debug.Log("强制刷森林场景");
                MapCreator.Instance.scene_id = 1;
            }

            //强制复活处钻石数量
            FuHuoUIItem.zuanshinum = 6;
        }
        else if (Function == FunctionType.ChangeUI)
        {
            // Overwrites the field, so this button keeps targeting SingleDating on later clicks.
            if (GameMessageMgr.Instance.mIsSingleModel && itemType == UIMgr.UIType.DaTing)
            {
                itemType = UIMgr.UIType.SingleDating;
            }

            if (!CheckEnv.Instance.IsForceGuide)
            {
                UIMgr.Instance.ChangeUI(itemType, actiontype);
                // Opening Sign also shows DaTing alongside it.
                if (itemType == UIMgr.UIType.Sign)
                {
                    UIMgr.Instance.ShowUI(UIMgr.UIType.DaTing);
                }

                if (itemType == UIMgr.UIType.DaTing && CheckEnv.Instance.ForceGuideEndToDaing)
                {
                    UIMgr.Instance.DatingShow();
                }
            }
            else
            {

                // In the forced guide only a lobby target reacts: it is swapped for good to
                // NewComerDating, the result panel and back button are hidden, and the nickname
                // step starts.
                if (itemType == UIMgr.UIType.DaTing)
                {
                    transform.FindChild("XinShouEffect").gameObject.SetActive(false);
                    itemType = UIMgr.UIType.NewComerDating;
                    UIMgr.Instance.ShowUI(itemType, actiontype);
                    UIMgr.Instance.HideUI(UIMgr.UIType.JieSuan);
                    NewComerUI.Instance.HideComerUI(NewComerUI.comerUI.back);

                    NewComerGuide.Instance.StartGuide(NewComerGuide.GuideState.SetNickName);
                    Helper.OnQuitGame();
                }
            }
        }
        else if (Function == FunctionType.HideUI)
        {
            if (itemType == UIMgr.UIType.Activity)
            {
                ActivityNetNew.Instance._isInAcitity = false;
                // Leaving the activity shows the sign panel once, when SignState is not 1 and the
                // panel has not been shown yet, with ChangeToSysNotice as its callback.
                if (GameMessageMgr.Instance.SignState != 1 && !DaTingRootNode.Instance.isShowSign)
                {
                    UIMgr.Instance.ShowUIRegisterCB(UIMgr.UIType.Sign, UIMgr.ActionType.none, UIMgr.Instance.ChangeToSysNotice);
                }
            }

            // Closing this tip during a game starts the countdown and marks the game as paused.
            if (itemType == UIMgr.UIType.InviteTip1 && AdminTools.Instance.GetGameStatus() == APPSTATUS.GAMING)
            {
                Helper.OnDaoJiShi();
                Helper.Instance._isPause = true;
                ButtonM.Instance.Pause.SetActive(false); // the canvas' pause panel of a HUD pause, as the pause page's Continue closes it
            }

            // The null checks come first in the && chain, so the guide-state call runs only when
            // both instances exist.
            if (itemType == UIMgr.UIType.Task && CheckEnv.Instance.ForceGuideEndToDaing && DaTingUIItem.Dating_instance != null && NewComerGuide.Instance != null && 
                !NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.ChangeCloth))
            {
                DaTingUIItem.Dating_instance.ShowZhuangBanEffect();
            }
            // The panel is hidden after the branch steps above, whatever itemType is.
            UIMgr.Instance.HideUI(itemType, actiontype);
            Helper.HideDaTingXinShouEffect(false);

            // Marks the sign panel as shown so the activity branch won't open it again, and
            // restores the colliders hidden for the end-of-guide flow only once.
            if (itemType == UIMgr.UIType.Sign)
            {
                DaTingRootNode.Instance.isShowSign = true;
                SignRootNode.Instance.tag = 10;

                if (CheckEnv.Instance.ForceGuideEndToDaing && MoneyControl.Instance != null)
                {
                    MoneyControl.Instance.RevertHideBoxCollider();
                    CheckEnv.Instance.ForceGuideEndToDaing = false;
                }
            }
        }
        else if (Function == FunctionType.ShowUI)
        {
            UIMgr.Instance.ShowUI(itemType, actiontype);
            if (itemType == UIMgr.UIType.Vip && actiontype == UIMgr.ActionType.DownOut)
            {

            }

            Debug.Log("BtnYes---ShowUI");
            SoundManager.instance.PlayingSound("BtnYes");

            // In the forced guide the task button is disabled and drawn lower, and its first two
            // children, when present, are hidden.
            if (itemType == UIMgr.UIType.Task && CheckEnv.Instance.IsForceGuide)
            {
                //设置collider和depth
                gameObject.GetComponent<BoxCollider>().enabled = false;
                gameObject.GetComponent<UISprite>().depth=0;
                transform.parent.GetComponent<UIPanel>().startingRenderQueue = 1020;
                if (transform.childCount >= 1)
                {
                    transform.GetChild(0).gameObject.SetActive(false);
                    if (transform.childCount >= 2) transform.GetChild(1).gameObject.SetActive(false);

                }
            }

            if (itemType == UIMgr.UIType.Sign && DaTingUIItem.Dating_instance != null && NewComerGuide.Instance != null &&
                !NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.ChangeCloth))
            {
                DaTingUIItem.Dating_instance.ShowZhuangBanEffect();
            }
        }
    }

    public void QuitGame()
    {
        // Switches the music before leaving the game.
        SoundManager.instance.changeBGM("Audio/Music_MePnu");
        Helper.OnQuitGame();
    }
}
