/*
 * Runs the in-scene steps of the newcomer tutorial: swipe prompts during the first run, a scripted
 * boss fight, and pet-skill, sink-road, vine and cloud-road tips. Most steps follow one pattern.
 * They show a Spine gesture clip through gesturesGuide, put a line from Textstr into NewComerUI's
 * TipBox and play a voice clip. They stop the player by zeroing speed, speedRatio or time scale,
 * and let TouchController accept only one direction, whose callback undoes the pause. Textstr is
 * loaded from NewGuideTextForChange.ini at Awake, and Speed carries the player's speed from a
 * prompt to its matching resume.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class NewComerGuideRootNode : MonoBehaviour {

    public enum Scene
    {
        back,
        role,
        helptips,
    }
    public enum Model
    {
        startGame,
        bambooCopter,
        hand,
    }
    public enum HandDirection//控制手的方向
    {
        left,
        right,
        up,
        down,
    }
    /// <summary>
    /// Set in Awake; NewComerGuide and NewComerUI check it for null before using it.
    /// </summary>
    public static NewComerGuideRootNode Instance { get; set; }    
    public GameObject mRole { get; set; }
    /// <summary>
    /// Saved by LeftGuide, RightGuide, UpGuide and DelayHandlePetSkill just before they zero the
    /// player's speed, and written back by RestartGame and PetSkillEnd.
    /// </summary>
    private float Speed;//本身要开启的速度
    /// <summary>
    /// Created once in Awake and reused for every gesture; it is reparented under the UI camera
    /// each time it is shown.
    /// </summary>
    private GameObject mShouShi;//手势图片

    public UIChildController ChildScene = new UIChildController();
    public UIChildController ModelScene = new UIChildController();
    /// <summary>
    /// Filled in file order, so entry n is the nth value of the TextStr section; the guides read
    /// fixed indices from 0 to 13.
    /// </summary>
    public List<string> Textstr = new List<string>();//提示

    void Awake()
    {
        mShouShi = Instantiate(Resources.Load("NewComerGuide/Shoushi")) as GameObject;
        mShouShi.SetActive(false);
        Instance = this;
        iniNewGuideText();
    }                                                           
    /// <summary>
    /// If the file fails to load, Textstr stays empty and the first guide that indexes it throws.
    /// </summary>
    void iniNewGuideText()
    {
        var Ini = new IniReader("NewGuideTextForChange.ini");
        if (Ini.LoadFromFile())
        {
            InitText(Ini);
        }
    }

    void InitText(IniReader ini)
    {
        uint nItemName;
        if (ini.FindSectionIndex("TextStr", out nItemName))
        {
            uint count = ini.GetSectionItemCount(nItemName);
            for (uint j = 0; j < count; j++)
            {
                // Keys are read but only values are kept, so the section's order, not its key
                // names, decides each index.
                string key = ini.GetSectionItemKey(nItemName, j);
                string word = ini.GetSectionItemValue(nItemName, j);
                Textstr.Add(word);
            }
        }

        // The sink-road tip reads index 13, so 14 entries are needed. Fewer entries only log here,
        // and the step that reads a missing index throws when it runs.
        if(Textstr.Count < 14)
        {
            Debug.Log("谁删了init文件？？？！");
        }
    }
    /// <summary>
    /// 点击第三界面跳转至第二界面
    /// </summary>
    public void ShowStartPage(GameObject o)
    {
        // Switches ModelScene to its first child; the clicked object is not read.
        ModelScene.ChangeUI(0);
    }

    public void SetTipsType()
    {
    }

    //左滑界面，跳转至向左
    public void LeftGuide()
    {
        string stri = "huapinL";
        gesturesGuide(stri, new Vector3(0f, 2f, 100f));
        NewComerUI.Instance.Help_Start.FindChild("TipBox").FindChild("Text").GetComponent<UILabel>().text = Textstr[0];
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.TipBox);
        SoundManager.instance.PlayingSound("GuideLeft");
        // The speed is saved before it is zeroed, so RestartGame can restore it once the left
        // swipe is made.
        Speed = MainPlayerController.Instance.speed;
        MainPlayerController.Instance.speed = 0f;
        // Only a left swipe is accepted; it runs RestartGame, which locks input again and resumes
        // the run.
        TouchController.Instance.OnlyThisUnlock(DirectionInput.Left, RestartGame);
    }

    void gesturesGuide(string stri, Vector3 vec)
    {
        //创建手势序列帧
            mShouShi.transform.parent = UICamera.mainCamera.transform;
            mShouShi.transform.localPosition = vec;
            mShouShi.GetComponent<SkeletonAnimation>().AnimationName = stri;
            mShouShi.SetActive(true);
        
    }
    public void HideGesturesGuide()
    {
        // Checked for null because NewComerUI.HideComerAllUI calls this from its disable, pause
        // and death handlers.
        if(mShouShi != null && mShouShi.activeSelf)
        {
            mShouShi.SetActive(false);
        }
    }
    //右滑界面，跳转至向右
    public void RightGuide()
    {
        string stri = "huapinR";
        gesturesGuide(stri, new Vector3(0f, 2f, 100f));
        // Same pattern as LeftGuide, with text 1 and a right swipe.
        NewComerUI.Instance.Help_Start.FindChild("TipBox").FindChild("Text").GetComponent<UILabel>().text = Textstr[1];
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.TipBox);
        SoundManager.instance.PlayingSound("GuideRight");
        Speed = MainPlayerController.Instance.speed;
        MainPlayerController.Instance.speed = 0f;
        TouchController.Instance.OnlyThisUnlock(DirectionInput.Right, RestartGame);
    }

    public void EndGuide()
    {       
        // Text 4 is shown for 0.2 seconds by EndGuideIE; input and speed are left as they are.
        NewComerUI.Instance.Help_Start.FindChild("TipBox").FindChild("Text").GetComponent<UILabel>().text = Textstr[4];
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.TipBox);
        SoundManager.instance.PlayingSound("GuideComeOn");
        StartCoroutine(EndGuideIE());
    }

    IEnumerator EndGuideIE()
    {
        // WaitForSeconds counts scaled time, so this and the other delays in this class stretch or
        // stop with Time.timeScale.
        yield return new WaitForSeconds(0.2f);
        NewComerUI.Instance.HideComerUI(NewComerUI.comerUI.TipBox);
    }

    /// <summary>
    /// Ends the first run by stopping the player, playing the win animation and freeing every
    /// direction. AfterGuide then resets the forced-result flag and the camera after 1.5 seconds
    /// and returns to SingleDating through Goback 0.5 seconds later.
    /// </summary>
    public void AfterEndGuide()
    {
        UILaBa.Instance.SetPositionFarAway();
        CameraPosition.Instance.PvPoverCam();
        MainPlayerController.Instance.speed = 0.0f;
        AnimationMgr anim = MainPlayerController.Instance.PlayerObject.GetComponent<AnimationMgr>();
        anim.FightWin();
        TouchController.Instance.ClearDirectionLock();
        StartCoroutine(AfterGuide());
    }

    IEnumerator AfterGuide()
    {
        yield return new WaitForSeconds(1.5f);
        CheckEnv.Instance.IsForceGuideJiesuan = false;
        CameraPosition.Instance.StopPvPoverCam();
        CameraPosition.Instance.OnNewComerWin = false;
        ScenePath.Instance.StopPlaying();
        yield return new WaitForSeconds(0.5f);
        Goback(null);
    }
    //上滑界面，跳转至向上
    public void UpGuide()
    {
        string stri = "huapinUP";
        gesturesGuide(stri, new Vector3(0f, 2f, 100f));
        // Same pattern, with text 2 and an up swipe.
        NewComerUI.Instance.Help_Start.FindChild("TipBox").FindChild("Text").GetComponent<UILabel>().text = Textstr[2];
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.TipBox);
        SoundManager.instance.PlayingSound("GuideUp");
        Speed = MainPlayerController.Instance.speed;
        MainPlayerController.Instance.speed = 0f;
       TouchController.Instance.OnlyThisUnlock(DirectionInput.Up, RestartGame);        

    }
    //下滑界面，跳转至向下
    public void DownGuide()
    {
        string stri = "huapinDown";
        gesturesGuide(stri, new Vector3(0f, 2f, 100f));
        NewComerUI.Instance.Help_Start.FindChild("TipBox").FindChild("Text").GetComponent<UILabel>().text = Textstr[3];
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.TipBox);
        SoundManager.instance.PlayingSound("GuideDown");
        // Unlike the other swipe prompts, this stops the player through speedRatio and leaves
        // Speed untouched; RestartGameNotLock sets the ratio back to 1.
        MainPlayerController.Instance.speedRatio = 0f;
        TouchController.Instance.OnlyThisUnlock(DirectionInput.SLIDE, RestartGameNotLock);

    }

    public void ClearDirectionLockVoid()
    {
        TouchController.Instance.ClearDirectionLock();
    }

    #region 下沉区域提示
    public void SinkRoadGuide()
    {
        // Skipped once the SinkRoad bit is set in the guide mask.
        if (NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.SinkRoad))
        {
            return;
        }
         // The lock flag, the stopped camera follow and speedRatio 0 are all undone by
         // SinkRoadGuideRelease.
         MainPlayerController.Instance.isLockForSinkRoadGuide = true;
        NewComerUI.Instance.Help_Start.FindChild("TipBox").FindChild("Text").GetComponent<UILabel>().text = Textstr[13];
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.back);
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.TipBox);
        SoundManager.instance.PlayingSound("TipSink");
        CameraPosition.Instance.StopCameraFollow();
        MainPlayerController.Instance.speedRatio = 0f;
    }

    public void SinkRoadGuideRelease()
    {
        NewComerUI.Instance.HideComerUI(NewComerUI.comerUI.back);
        NewComerUI.Instance.HideComerUI(NewComerUI.comerUI.TipBox);
        MainPlayerController.Instance.speedRatio = 1f;
        // Camera follow restarts at the player's current Speed.
        CameraPosition.Instance.StartCamFollow(MainPlayerController.Instance.Speed);
        MainPlayerController.Instance.isLockForSinkRoadGuide = false;
    }
    #endregion

    #region 战斗提示
    public void ItemLeft()
    {
        LeftGuide();
    }

    public void ItemRight()
    {
        RightGuide();
    }

    public void StartBoss()
    {
        // bossCombat is handed StartBossSkill as a callback, while BossNotice shows text 5 for two
        // seconds alongside.
        BossLoader.Instance.bossCombat.StartBossForNewUserGuide(StartBossSkill);
        StartCoroutine(BossNotice());
    }

    IEnumerator BossNotice()
    {
        NewComerUI.Instance.Help_Start.FindChild("TipBox").FindChild("Text").GetComponent<UILabel>().text = Textstr[5];
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.TipBox);
        SoundManager.instance.PlayingSound("GuideDialogue6");
        yield return new WaitForSeconds(2.0f);
        NewComerUI.Instance.HideComerUI(NewComerUI.comerUI.TipBox);
    }

    void StartBossSkill()
    {
        TouchController.Instance.SetAllLock();
        // Started by name, so the same string also addresses it in StopCoroutine.
        StartCoroutine("ReleaseSkill");
    }

    IEnumerator ReleaseSkill() 
    {
        UIMgr.Instance.ShowUI(UIMgr.UIType.NewComer);
        // Timeline from the start of this coroutine: bump at 8 s, slice QTE at 12 s, touch QTE at
        // 18 s, JinGuBang at 26 s and LeaveBoss at 30 s, all in scaled time.
        yield return new WaitForSeconds(8.0f);
        BossBumpCB();
        yield return new WaitForSeconds(4.0f);
        BossQTESlidCB();
        yield return new WaitForSeconds(6.0f);
        BossQTETouchCB();
        yield return new WaitForSeconds(8.0f);
        BossJinGuBang();
        yield return new WaitForSeconds(4.0f);
        LeaveBoss();
    }
    void BossBumpCB()
    {
        BossLoader.Instance.bossCombat.ReleaseBumpSkill();
        StartCoroutine("IEBossBump");
    }

    IEnumerator IEBossBump()
    {
        // The tip waits 0.5 seconds after the bump is released, then freezes time and accepts only
        // a left swipe. BossContinueGame answers it by relocking input, hiding the tip and
        // restoring time.
        yield return new WaitForSeconds(0.5f);
        NewComerUI.Instance.Help_Start.FindChild("TipBox").FindChild("Text").GetComponent<UILabel>().text = Textstr[6];
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.TipBox);
        SoundManager.instance.PlayingSound("GuideDialogue7");
        Helper.SetTimeScaleZero();
        TouchController.Instance.OnlyThisUnlock(DirectionInput.Left, BossContinueGame);
    }

    void BossQTESlidCB()
    {
        // No direction is unlocked here; the slice tip is raised through BossPauseQTeForNewGuide
        // and the resume comes through SlicedEnd.
        BossLoader.Instance.bossCombat.ReleaseQTESlice();
    }

    public void BossPauseQTeForNewGuide()
    {
        StartCoroutine( "IEBossQTESlid");
    }
    IEnumerator IEBossQTESlid()
    {

        NewComerUI.Instance.Help_Start.FindChild("TipBox").FindChild("Text").GetComponent<UILabel>().text = Textstr[9];
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.TipBox);
        SoundManager.instance.PlayingSound("GuideDialogue8");
        Helper.SetTimeScaleZero();
        // All work runs before this yield, in the coroutine's first step.
        yield return null;
    }

    public void SlicedEnd()
    {
        BossContinueGame();
    }

    void BossQTETouchCB()
    {
        BossLoader.Instance.bossCombat.ReleaseQTETouch();
        StartCoroutine(IEBossQTETouch());
    }

    void BossJinGuBang()
    {
        BossLoader.Instance.bossCombat.ReleaseJinGuBang();
        StartCoroutine(IEBossJinGuBang());
    }

    IEnumerator IEBossQTETouch()
    {
        // Like the bump tip but after 1 second, with text 7 and a right swipe; IEBossJinGuBang
        // uses text 8 and an up swipe.
        yield return new WaitForSeconds(1.0f);
        NewComerUI.Instance.Help_Start.FindChild("TipBox").FindChild("Text").GetComponent<UILabel>().text = Textstr[7];
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.TipBox);
        SoundManager.instance.PlayingSound("GuideDialogue9");
        Helper.SetTimeScaleZero();
        TouchController.Instance.OnlyThisUnlock(DirectionInput.Right, BossContinueGame);
    }

    IEnumerator IEBossJinGuBang()
    {
        yield return new WaitForSeconds(1.0f);
        NewComerUI.Instance.Help_Start.FindChild("TipBox").FindChild("Text").GetComponent<UILabel>().text = Textstr[8];
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.TipBox);
        SoundManager.instance.PlayingSound("GuideDialogue10");
        Helper.SetTimeScaleZero();
        TouchController.Instance.OnlyThisUnlock(DirectionInput.Up, BossContinueGame);
    }
    #endregion

    #region 宠物
    public void PetSkillGuide()
    {
        StartCoroutine(DelayHandlePetSkill());
    }

    /// <summary>
    /// After 3 seconds, shows a fixed tap prompt and places the tap gesture at (-1300, 55, 100) in
    /// the UI camera's space. It then freezes time and saves and zeroes the speed; PetSkillEnd
    /// restores both.
    /// </summary>
    IEnumerator DelayHandlePetSkill()
    {
        yield return new WaitForSeconds(3.0f);
        NewComerUI.Instance.Help_Start.FindChild("TipBox").FindChild("Text").GetComponent<UILabel>().text = "点击使用宠物技能";
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.TipBox);
        string stri = "dianji";
        gesturesGuide(stri, new Vector3(-1300, 55f, 100));
        Helper.SetTimeScaleZero();
        Speed = MainPlayerController.Instance.speed;
        MainPlayerController.Instance.speed = 0f;
    }

    public void PetWickSkillGuide()
    {
        Debug.Log("播放宠物技能的弱性引导序列帧");
    }

    public void PetSkillEnd()
    {
        Helper.RecoverTimeScale();
        MainPlayerController.Instance.speed = Speed;
    }
    #endregion

    //重新开启速度
    void RestartGame()
    {
        // Locks every direction again before resuming, so no input is taken until the next prompt
        // unlocks one.
        TouchController.Instance.SetAllLock();

        NewComerUI.Instance.HideComerAllUI();
        // HideComerAllUI already hides the gesture through HideGesturesGuide; the clip name is
        // cleared here as well.
        mShouShi.GetComponent<SkeletonAnimation>().AnimationName = null;
        mShouShi.SetActive(false);
        MainPlayerController.Instance.speed = Speed;
    }

    void RestartGameNotLock()
    {

        NewComerUI.Instance.HideComerAllUI();
        mShouShi.GetComponent<SkeletonAnimation>().AnimationName = null;
        mShouShi.SetActive(false);
        MainPlayerController.Instance.speedRatio = 1f;
        // Same as RestartGame but restores speedRatio instead of Speed, and locks input last.
        TouchController.Instance.SetAllLock();
    }

    void ContinuGame()
    {
        Helper.RecoverTimeScale();
        TouchController.Instance.SetAllLock();
  }

    void BossContinueGame()
    {
        TouchController.Instance.SetAllLock();
        NewComerUI.Instance.HideComerUI(NewComerUI.comerUI.TipBox);
        Helper.RecoverTimeScale();
    }

    void LeaveBoss()
    {
        // Frees every direction before the boss stops, ending the one-direction locks used by the
        // boss tips.
        TouchController.Instance.ClearDirectionLock();
        BossLoader.Instance.bossCombat.StopBossForNewUserGuide();
    }

    public void ClearBuff()
    {
        BuffProcessor.Instance.ClearAllBuff();
        EffectMgr.Instance.ClearEffect();
    }

    //引导UI界面开启
    public void StartGameGuide(GameObject o)
    {
        CameraPosition.Instance.KeepTheDistanceForAxisOfCamera(2.9f, 0);
        TouchController.Instance.SetAllLock();
        NewComerGuide.Instance.SetNewGuideState(NewComerGuide.GuideState.NewComerDating);
        UIMgr.Instance.ShowUI(UIMgr.UIType.NewComerDating);
        UIMgr.Instance.ShowUI(UIMgr.UIType.NewComer);
        UIMgr.Instance.RegisterUICache(UIMgr.UIType.NewComer);
        UIMgr.Instance.RegisterSceneCache(UIMgr.UIType.NewComer);
        NewComerUI.Instance.HideComerAllUI();
        ButtonM.Instance.mainset.SetActive(true);   // the run's HUD (NormalMainSet), as ButtonM.startgame shows it
        Helper.OnStartGame(GAMETYPE.NewComerGuide);       

    }
    //开启新手跑酷
    void StartGame(GameObject o)
    {
        NewComerGuide.Instance.SetNewGuideState(NewComerGuide.GuideState.NewComerDating);
        // Hides the first child of both scene controllers before starting the run and creating the
        // boss.
        ChildScene.HideUI(0);
        ModelScene.HideUI(0);
        Helper.OnStartGame(GAMETYPE.NewComerGuide);    
        BossLoader.Instance.CreateBoss();     

    }

    //开始新手界面
    void Goback(GameObject o)
    {
        // If NewComerDating is already set, the mask sent is unchanged, but the request still goes
        // out.
        NewComerGuide.Instance.SetNewGuideState(NewComerGuide.GuideState.NewComerDating);
        UIMgr.Instance.ChangeUI(UIMgr.UIType.SingleDating);
    }

    public void ItemFlyDownGuide()
    {
        string stri = "huapinDown";
        gesturesGuide(stri, new Vector3(0f, 2f, 100f));
        NewComerUI.Instance.Help_Start.FindChild("TipBox").FindChild("Text").GetComponent<UILabel>().text = Textstr[12];
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.back);
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.TipBox);
        SoundManager.instance.PlayingSound("TipVine");
        // The slide only runs RestartGameNotLock_ItemFly, which just raises
        // isLockForVineRoadGuide. The tip, gesture, stopped speedRatio and _isSleep stay until
        // VineRoadGuideRelease clears them all and frees every direction.
        TouchController.Instance.OnlyThisUnlock(DirectionInput.SLIDE, RestartGameNotLock_ItemFly);
        MainPlayerController.Instance.speedRatio = 0f;
        MainPlayerController.Instance._isSleep = true;

    }

    public void EnterCloudRoadUpTips()
    {
        StartCoroutine(EnterCloudRoadUpTipsIE());
    }

    IEnumerator EnterCloudRoadUpTipsIE()
    {
        // After 3 seconds, fly-down is closed, text 11 is shown and the player is stopped; only an
        // up swipe goes on, to Releaselock.
        yield return new WaitForSeconds(3.0f);
        MainPlayerController.Instance.CloseFlyDown();
        NewComerUI.Instance.Help_Start.FindChild("TipBox").FindChild("Text").GetComponent<UILabel>().text = Textstr[11];
        NewComerUI.Instance.ShowComerUI(NewComerUI.comerUI.TipBox);
        SoundManager.instance.PlayingSound("TipFly");
        MainPlayerController.Instance.speedRatio = 0f;
        TouchController.Instance.OnlyThisUnlock(DirectionInput.Up, Releaselock);
    }

    void Releaselock()
    {
        // Setting the FlyScene bit makes WhetherEndGuideState report the cloud-road step as done
        // from here on.
        NewComerGuide.Instance.SetNewGuideState(NewComerGuide.GuideState.FlyScene);
        NewComerUI.Instance.HideComerUI(NewComerUI.comerUI.TipBox);
        MainPlayerController.Instance.speedRatio = 1f;
        TouchController.Instance.ClearDirectionLock();
        MainPlayerController.Instance.OpenFlyDown();
    }

    void RestartGameNotLock_ItemFly()
    {
        MainPlayerController.Instance.isLockForVineRoadGuide = true;
    }

    public void VineRoadGuideRelease()
    {
        NewComerUI.Instance.HideComerAllUI();
        mShouShi.GetComponent<SkeletonAnimation>().AnimationName = null;
        mShouShi.SetActive(false);
        MainPlayerController.Instance.speedRatio = 1f;
        MainPlayerController.Instance._isSleep = false;
        TouchController.Instance.ClearDirectionLock();
        MainPlayerController.Instance.isLockForVineRoadGuide = false;
    }
}
