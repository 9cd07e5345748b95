/*
 * Dispatches the newcomer tutorial's steps and tracks their progress through one shared instance.
 * Progress lives as a bit mask in GameMessageMgr.Instance.NewComerGuideState, with one GuideState
 * bit per finished step. The test, set and clear helpers edit that mask locally, while
 * SetNewGuideState also reports the new mask to the server and ConfirmSendOut checks the reply.
 * StartGuide looks a state up in the map filled by the constructor and runs its handler, which
 * mostly hands off to UIMgr, NewComerDatingRootNode or NewComerGuideRootNode. IsStartGuide turns a
 * fresh or low mask into the first step to run.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewComerGuide
{
    /// <summary>
    /// Each state is added once, since Dictionary.Add throws on a repeated key; states left out of
    /// the map make StartGuide do nothing.
    /// </summary>
    private NewComerGuide()
    {
        NewComerFuncMap.Add(GuideState.Story, StrartStoryGuide);
        NewComerFuncMap.Add(GuideState.NewComerDating, TransitionAction);
        // Binds to the parameterless private StartGuide overload, not the public one that takes a
        // state.
        NewComerFuncMap.Add(GuideState.StartRunGuide, StartGuide);
        NewComerFuncMap.Add(GuideState.SetNickName, SetNickNameGuide);
        NewComerFuncMap.Add(GuideState.SinkRoad, EnterSinkRoad);
        NewComerFuncMap.Add(GuideState.FlyScene, EnterCloudRoad);
        NewComerFuncMap.Add(GuideState.DouDou, douDouNewLogic);
        NewComerFuncMap.Add(GuideState.PetWickSkill, PetWickSkillGuide);   // PetSkillUIItem.Show starts it by name
    }
    #region 状态


    /// <summary>
    /// Every value is a distinct bit, so finished steps combine in one int; the highest, 1 &lt;&lt;
    /// 14, is 16384.
    /// </summary>
    public enum GuideState
    {
        Story                  = 1 << 0,
        NewComerDating         = 1 << 1,
        StartRunGuide          = 1 << 2,
        SetNickName            = 1 << 3,
        StartBossOrangutan     = 1 << 4,
        ChangeCloth            = 1 << 5,
        Role_Shengji           = 1 << 6,
        ZhuangBan_Fly_ShengJi  = 1 << 7,
        ZhuangBan_Pet_ShengJi  = 1 << 8,
        PetWickSkill           = 1 << 9,

        ItemFly                = 1 << 10,//弱引导
        SinkRoad               = 1 << 11 ,
        FlyScene               = 1 << 12 ,

        DouDou                 = 1 << 13,
        StartBossLocomotive    = 1 << 14,
    };

    /// <summary>
    /// Created eagerly when the class loads; Instance re-creates it only if the field is null.
    /// </summary>
    private static NewComerGuide sInstance = new NewComerGuide();
    private GuideState sta;
    
    private Dictionary<GuideState, NewComerGuideFunc> NewComerFuncMap = new Dictionary<GuideState, NewComerGuideFunc>();

    public static NewComerGuide Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new NewComerGuide();
            }
            return sInstance;
        }
    }


    /// <summary>
    /// True when the step's bit is already set: ORing a set bit leaves the mask unchanged, so the
    /// comparison holds, while an unset bit raises the value. Example: mask 5 (101) with Story 1
    /// gives 5 &gt;= 5, true; with NewComerDating 2 it gives 5 &gt;= 7, false. A mask of -1 has
    /// every bit set, so every step reads as done.
    /// </summary>
    public bool WhetherEndGuideState(GuideState state)
    {
        bool b = false;
        if (GameMessageMgr.Instance.NewComerGuideState >= (GameMessageMgr.Instance.NewComerGuideState | (int)state))
        {
            b = true;
        }
        return b;
    }

    /// <summary>
    /// 打光
    /// </summary>
    public void GaoLiangEffect(GameObject obj, bool isshow = true)
    {
        if (isshow)
        {
            obj.SetActive(true);
        }
        else
        {
            obj.SetActive(false);
        }
    }

    public bool IsStartGuide(GuideState state)
    {
        // Only masks up to 3, other than -1, still need the forced opening: 0 runs Story, 1 (Story
        // done) runs NewComerDating, and 2 or 3 runs StartRunGuide. Any other negative mask passes
        // this test but matches no branch, so the caller's state is run.
        if (GameMessageMgr.Instance.NewComerGuideState <= 3 && GameMessageMgr.Instance.NewComerGuideState != -1)
        {
            CheckEnv.Instance.IsForceGuideJiesuan = true;
            CheckEnv.Instance.IsForceGuide = true;
            if (GameMessageMgr.Instance.NewComerGuideState == 0)//开始剧情
            {
                state = NewComerGuide.GuideState.Story;
            }
            else if (GameMessageMgr.Instance.NewComerGuideState == 1)//跑酷场景
            {
                state = NewComerGuide.GuideState.NewComerDating;
            }
            else if (GameMessageMgr.Instance.NewComerGuideState == 3
                    || GameMessageMgr.Instance.NewComerGuideState == 2)//开始跑酷引导
            {
                state = NewComerGuide.GuideState.StartRunGuide;
            }
            StartGuide(state);
            UIMgr.Instance.ExeIntoDaTingCb();
            // The true result tells the caller that the forced tutorial was started.
            return true;
        }
        return false;
    }

    public bool testGuideStateFlag(GuideState state)
    {
        // Example: with mask 6, NewComerDating (2) tests true and Story (1) tests false.
        return ((GameMessageMgr.Instance.NewComerGuideState & (int)state) != 0) ? true : false;
    }

    public void setGuideStateFlag(GuideState state)
    {
        GameMessageMgr.Instance.NewComerGuideState |= (int)state;
    }

    public void clearGuideStateFlag(GuideState state)
    {
        // Clears only the given bit; with mask 7, clearing StartRunGuide (4) leaves 3.
        GameMessageMgr.Instance.NewComerGuideState &= ~(int)state;
    }

    /// <summary>
    /// Merges the step into the mask, sends the merged value as "status", and writes it back
    /// locally straight after the request rather than on the reply. A failed reply only shows a tip
    /// and keeps the local value. Re-sending a step that is already set sends an unchanged mask.
    /// </summary>
    public void SetNewGuideState(GuideState state)
    {
        GameDataStatistics.Intance.NewComerGuideStateData();
        sta = state;
        int m_newUserGuideStatus = GameMessageMgr.Instance.NewComerGuideState | (int)state;
        //发送请求协议
        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.guide.setStatus", ConfirmSendOut);
        JSONObject reqJs = new JSONObject(JSONObject.Type.OBJECT);
        reqJs.AddField("status", m_newUserGuideStatus);
        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.guide.setStatus", reqJs);
        GameMessageMgr.Instance.NewComerGuideState = m_newUserGuideStatus;
    }

    private void ConfirmSendOut(int cmd, SimpleJSON.JSONNode js)
    {
        // Unregisters first, so the handler runs once per registration. A result of 0 counts as
        // success; any other value or a missing field shows the connection-failed tip.
        MyNet.GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.guide.setStatus", ConfirmSendOut);
        if (js.HasField("result"))
        {
            float ret = js.GetField("result").n;
            if (ret == 0)
            {
                
            }
            else
            {
                Debug.Log("发送失败！！！");
                NoticeWindowsController.Instance.ShowTips("连接不上服务器数据发送失败");
            }
        }
        else
        {
            NoticeWindowsController.Instance.ShowTips("连接不上服务器数据发送失败");
        }
    }

    #endregion

    #region 引导按钮绑定

    public void StartGuide(GuideState state)
    {
        NewComerGuideFunc guideFunc = null;
        // States without a handler, such as StartBossOrangutan or ChangeCloth, fall through
        // without effect.
        if (NewComerFuncMap.ContainsKey(state))
        {
            guideFunc = NewComerFuncMap[state];
            guideFunc();
        }
    }

    private void StrartStoryGuide()
    {
        UIMgr.Instance.ChangeUI(UIMgr.UIType.JuQing);
    }

    private void TransitionAction()
    {
        // Marks Story as finished before leaving the story view for the NewComerDating scene.
        SetNewGuideState(GuideState.Story);
        UIMgr.Instance.ChangeUI(UIMgr.UIType.NewComerDating);
        // The NewComer panel's scene cache is dropped and the panel hidden and shown again before
        // it is re-registered in both caches and reset by Ini, and only then does the dating intro
        // start.
        UIMgr.Instance.DestroySceneCache(UIMgr.UIType.NewComer);

        UIMgr.Instance.HideUI(UIMgr.UIType.NewComer);
        UIMgr.Instance.ShowUI(UIMgr.UIType.NewComer);

        UIMgr.Instance.RegisterUICache(UIMgr.UIType.NewComer);
        UIMgr.Instance.RegisterSceneCache(UIMgr.UIType.NewComer);
        NewComerUI.Instance.Ini();
        NewComerDatingRootNode.Instance.StartAction();
    }

    private void StartGuide()
    {
        NewComerGuideRootNode root = new NewComerGuideRootNode();
        // StartGameGuide does not read its GameObject argument, so null is passed.
        root.StartGameGuide(null);
    }

    private void SetNickNameGuide()
    {
        NewComerDatingRootNode.Instance.SetNameDaTing();
        GameObject model = Player.MainPlayer.chooseModel;
        // The anchor is reset first; the chosen model is then parented to it with zero offset,
        // turned -180 degrees about Y and scaled 300 times.
        NewComerDatingRootNode.Instance.mDaTingRolepos.localPosition = new Vector3(0f, -265f, -160f);
        NewComerDatingRootNode.Instance.mDaTingRolepos.localScale = new Vector3(1f, 1f, 1f);
        model.transform.parent = NewComerDatingRootNode.Instance.mDaTingRolepos;
        model.transform.localPosition = Vector3.zero;
        model.transform.localRotation = Quaternion.Euler(0f, -180f, 0f);
        model.transform.localScale = new Vector3(300f, 300f, 300f);
        SoundManager.instance.PlayingSound("GuideSetName");
        NewComerDatingRootNode.Instance.ChildController.ChangeUI(3);
        NewComerDatingRootNode.Instance.IniNickName();
        CameraPosition.Instance.KeepTheDistanceForAxisOfCamera(0f, 0f);
    }

    private void EnterSinkRoad()
    {
        // Locks all touch input, turns player control off and centres the player with SetMiddle.
        TouchController.Instance.SetAllLock();
        MainPlayerController.Instance.setPlayerCanControl(false);
        MainPlayerController.Instance.SetMiddle();
    }

    private void EnterCloudRoad()
    {
        // NewComerGuideRootNode.Instance is only set once such a node has run Awake, so this
        // forward and the one in PetWickSkillGuide are skipped before then.
        if (NewComerGuideRootNode.Instance != null)
        {
            NewComerGuideRootNode.Instance.EnterCloudRoadUpTips();
        }
    }

    private void PetWickSkillGuide()
    {
        if (NewComerGuideRootNode.Instance != null)
        {
            NewComerGuideRootNode.Instance.PetWickSkillGuide();
        }
    }

    private void douDouNewLogic()
    {
    }
    #endregion
}
