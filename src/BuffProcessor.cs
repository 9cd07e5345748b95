/*
 * Applies pickup buffs to the main player. StartProcessBuff loads extra durations from
 * SkillEffectMgr, adopts the player controller's buff queue and starts a loop that passes at most
 * one buff per frame to ProcessBuff. ProcessBuff checks each buff type the buff contains, and for
 * most types it stops the coroutine of that name and starts it again, so a repeat pickup restarts
 * its timer. Each coroutine sets player state such as wudi, speed, speedRatio or the magnet
 * object, waits the buff's time plus any extra time, then restores that state. ClearAllBuff stops
 * every coroutine, empties the queue and restarts the loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BuffProcessor : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened instance; ClearAllBuff, ClearBuffInFight and
    /// OnQuitGame reach the queue and speedUpAction through it.
    /// </summary>
    public static BuffProcessor Instance;
    /// <summary>
    /// True while a freezing effect (snowball, explosion, mine or revert) holds the player at zero
    /// speed; the same coroutine sets it back to false when it ends.
    /// </summary>
    public bool InStill;
    /// <summary>
    /// Filled from MainPlayerController.Instance in StartProcessBuff; nearly every coroutine
    /// dereferences it, so buffs must not be processed before that call.
    /// </summary>
    [HideInInspector]
    public MainPlayerController mainPlayerController;
    /// <summary>
    /// 延长时间
    /// </summary>
    [HideInInspector]
    public float prolongedTime;

    /// <summary>
    /// Set to null in OnQuitGame after all buffs are cleared.
    /// </summary>
    public Action<float, float> speedUpAction;

    //帚
    private float prolongedBambooCoptorTime;
    //加速
    private float prolongedSpeedUpTime;
    //吸铁石
    private float prolongedMagnetTime;
    //天使翅膀
    private float prolongedAngelWingTime;
    //七彩神水
    private float prolongedWineTime;
    //奔跑
    private float prolongedSprintTime;
    //魔法权杖
    private float prolongedSweetRingTime;
    //降落伞
    private float prolongedDoubleJumpTime;

    /// <summary>
    /// Pickup trigger object; the collect coroutines resize its BoxCollider, and it is active only
    /// while a magnet buff runs.
    /// </summary>
    public GameObject magnet;

    // 特效弹
    public ArrayList Dilei;

    // 扫把特效
    private GameObject eff;

    /// <summary>
    /// Duration handed from ProcessBuffBar to SprintCoroutine; SprintCoroutine is started by name
    /// without an argument, so it reads this field and extends it before waiting.
    /// </summary>
    private float _tepmTime;
    /// <summary>
    /// Remaining magnet seconds before the passive multiplier is applied; MagnetTimeDown lowers it
    /// once a second, and ClearAllBuffExpectMagnet uses it to restart the magnet.
    /// </summary>
    private float _magnetTime;
    /// <summary>
    /// True from magnet activation until CollectCoroutine finishes; tells ClearAllBuffExpectMagnet
    /// whether a magnet must be queued again.
    /// </summary>
    private bool _hasMagnet;
    /// <summary>
    /// Starts as a private queue, but StartProcessBuff swaps in the player controller's buffs
    /// queue, so Enqueue and the player then feed the same queue.
    /// </summary>
    private Queue<Buff> buffQueue = new Queue<Buff>();

    /// <summary>
    /// Only queues the buff; it takes effect on a later frame, when ProcessBuffCoroutine dequeues
    /// it, and only while that loop is running.
    /// </summary>
    public void Enqueue(Buff buff)
    {
        buffQueue.Enqueue(buff);
    }

    void Awake()
    {
        // Created here so AttackiveShieldCoroutine can add the mines it spawns.
        Dilei = new ArrayList();
        Instance = this;
    }
    void OnEnable()
    {
    }

    void OnDisable()
    {
        // Stops every buff timer, including the dequeue loop; speed, wudi and magnet values that a
        // timer would have restored stay as they are.
        StopAllCoroutines();
    }

    /// <summary>
    /// Stops the dequeue loop too; StartProcessBuff, ClearAllBuff or OnPlayerFuHuo must start it
    /// again before queued buffs are applied.
    /// </summary>
    public void StopAllCor()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// The SetProlong setters overwrite the extra seconds that the matching coroutines add to a
    /// buff's own time; StartProcessBuff overwrites all of them except the sweet-ring time.
    /// </summary>
    public void SetProlongAngelWineTime(float Value)
    {
        prolongedAngelWingTime = Value;
    }

    public void SetProlongBamBooCopterTime(float Value)
    {
        prolongedBambooCoptorTime = Value;
    }

    public void SetProlongColorfulWineTime(float Value)
    {
        prolongedWineTime = Value;
    }

    public void SetProlongMagnetTime(float Value)
    {
        prolongedMagnetTime = Value;
    }

    public void SetProlongSpeedUpTime(float Value)
    {
        prolongedSpeedUpTime = Value;
    }

    public void SetProlongedSprintTime(float Value)
    {
        prolongedSprintTime = Value;
    }

    public void SetProlongSweetRingTime(float Value)
    {
        prolongedSweetRingTime = Value;
    }

    public void SetProlongDoubleJumpTime(float value)
    {
        prolongedDoubleJumpTime = value;
    }

    //处理道具效果
    private IEnumerator ProcessBuffCoroutine() {
        // Runs for the object's lifetime and handles at most one buff per frame, so five pickups
        // queued together take five frames to apply.
        while (true) {
            if (buffQueue.Count > 0) {
                Buff buff = buffQueue.Dequeue();
                // Null entries are dropped without effect.
                if (buff != null) {

                    ProcessBuff(buff);
                }
            }
            yield return null;
        }
       
    }

    /// <summary>
    /// Must run before any buff is handled: it loads the extra times, binds mainPlayerController
    /// and starts the loop.
    /// </summary>
    public void StartProcessBuff()
    {
        SkillEffectMgr skillInstance = SkillEffectMgr.Instance;
        // Each item's extra seconds come from a fixed slot of SkillEffectMgr.skillEffectValues.
        prolongedAngelWingTime = skillInstance.skillEffectValues[8];
        prolongedBambooCoptorTime = skillInstance.skillEffectValues[1];
        prolongedMagnetTime = skillInstance.skillEffectValues[7];
        prolongedSpeedUpTime = skillInstance.skillEffectValues[6];
        prolongedSprintTime = skillInstance.skillEffectValues[10];
        prolongedDoubleJumpTime = skillInstance.skillEffectValues[11];
        prolongedWineTime = skillInstance.skillEffectValues[9];
        mainPlayerController = MainPlayerController.Instance;
        // From here on Enqueue, ClearAllBuff and the player controller all work on this one queue
        // object.
        buffQueue = mainPlayerController.buffs;
        // Stopping by name first keeps a repeated call from leaving two loops that each dequeue
        // one buff per frame.
        StopCoroutine("ProcessBuffCoroutine");
        StartCoroutine("ProcessBuffCoroutine");
    }


    /// <summary>
    /// Each supported type is checked by its own if, so a buff that contains several types starts
    /// several coroutines in this order.
    /// </summary>
    public void ProcessBuff(Buff buff)
    {
        // Only the StopCoroutine depends on the condition: ProcessBuffBar starts for every buff,
        // and only a new AngelWing cancels the bars already running.
        if (buff.type == BuffType.AngelWing)
            StopCoroutine("ProcessBuffBar");
        StartCoroutine("ProcessBuffBar", buff);

        //无敌
        if (buff.ContainsBuffType(BuffType.Invincible))
        {
            // Restarting by name means a second invincibility pickup resets the timer instead of
            // stacking; most types below follow the same pattern.
            StopCoroutine("InvincibleCoroutine");
            StartCoroutine("InvincibleCoroutine", buff);
        }

        //加速
        if (buff.ContainsBuffType(BuffType.SpeedUp))
        {
            StopCoroutine("SpeedUpCoroutine");
            StartCoroutine("SpeedUpCoroutine", buff);
            SoundManager.instance.PlayingSound("GetSpeedUpCard");
        }

        //击飞
        if (buff.ContainsBuffType(BuffType.HitAway))
        {
            StopCoroutine("HitAwayCoroutine");
            StartCoroutine("HitAwayCoroutine", buff);
            SoundManager.instance.PlayingSound("GetSprintCard");
        }

        if (buff.ContainsBuffType(BuffType.Collect))
        {
            StopCoroutine("CollectCoroutine");
            StartCoroutine("CollectCoroutine", buff);
            // When the fruit-coin trigger is on, the method returns here, so the magnet sound and
            // every later type check for this buff are skipped.
            if (GameMessageMgr.Instance.isFruitCoinTrigger == true)
            {
                return;
            }
            SoundManager.instance.PlayingSound("GetMagnet");
        }

        //水晶鞋
        if (buff.ContainsBuffType(BuffType.SweetRing))
        {
            StopCoroutine("SweetRingCoroutine");
            StartCoroutine("SweetRingCoroutine", buff);
            SoundManager.instance.PlayingSound("GetColorfulWine");
        }

        //飞行
        if (buff.ContainsBuffType(BuffType.Fly))
        {
            //叮咚叮叮咚咚
            SoundManager.instance.PlayingSound("GetAngelWings");
            // This local hides the prolongedTime field, so the field's extra time is not added to
            // the flight.
            float prolongedTime = 0;
            // Only AngelWing and BambooCopter get extra time, and any other flying buff uses 0;
            // every flight uses the AngelWing passive multiplier. Example: AngelWing with
            // effective time 5, extra 2 and passive 0.5 flies (5 + 2) × 1.5 = 10.5 s.
            switch (buff.type)
            {
                case BuffType.AngelWing:
                    prolongedTime = prolongedAngelWingTime;
                    break;
                case BuffType.BambooCopter:
                    prolongedTime = prolongedBambooCoptorTime;
                    break;
            }
            //这里判断的是翅膀的效果，其他的直接无敌就好了
            mainPlayerController.Flying((buff.getEffectiveTime() + prolongedTime) * (1 + PassiveSkill.Instance.GetPveSkillPassiveTime(BuffType.AngelWing)));
        }

        //翻转
        if (buff.ContainsBuffType(BuffType.Revert))
        {
            StopCoroutine("RevertCoroutine");
            StartCoroutine("RevertCoroutine", buff);
        }

        //丘比特之角
        if (buff.ContainsBuffType(BuffType.AngelWing))
        {
        }

        //护盾
        if (buff.ContainsBuffType(BuffType.Shield))
        {
            StopCoroutine("ShowShieldding");
            StartCoroutine("ShowShieldding", buff);
            SoundManager.instance.PlayingSound("Effect_Guard");
        }

        //UFO
        if (buff.ContainsBuffType(BuffType.UFO))  
        {
            StopCoroutine("ShowUFO");
            StartCoroutine("ShowUFO", buff);
            SoundManager.instance.PlayingSound("Effect_Ufo");
        }

        //乌云搅乱
        if (buff.ContainsBuffType(BuffType.DarkCloud))  
        {
            StopCoroutine("ShowDarkCloud");
            StartCoroutine("ShowDarkCloud", buff);
            SoundManager.instance.PlayingSound("Sound_Haixing");
        }

        //双倍跳跃
        if (buff.ContainsBuffType(BuffType.DoubleJump))  
        {
            StopCoroutine("DoubleJumpCoroutine");
            StartCoroutine("DoubleJumpCoroutine", buff);
        }

        //大跳台
        if (buff.ContainsBuffType(BuffType.BigUpStage))
        {
            StopCoroutine("BigUpStageCoroutine");
            StartCoroutine("BigUpStageCoroutine", buff);
        }

        //fight加速
        if (buff.ContainsBuffType(BuffType.FightSpeedUP))
        {
            // Started from the enumerator rather than by name, so no earlier copy is stopped
            // first.
            StartCoroutine(FightSpeedUpCoroutine(buff));
            SoundManager.instance.PlayingSound("GetSpeedUpCard");
        }

        //爆炸
        if (buff.ContainsBuffType(BuffType.Boom))
        {
            StopCoroutine("BoomCoroutine");
            StartCoroutine("BoomCoroutine", buff);
            SoundManager.instance.PlayingSound("Sound_Effect_Explode");
        }

        //三叶草护盾
        if (buff.ContainsBuffType(BuffType.Sanyecao))  
        {
            StopCoroutine("SanyecaoShieldding");
            StartCoroutine("SanyecaoShieldding", buff);
            SoundManager.instance.PlayingSound("GetBambooCopter");
        }

        //雪球
        if (buff.ContainsBuffType(BuffType.Xueqiu))
        {
            StopCoroutine("XueqiuCoroutine");
            StartCoroutine("XueqiuCoroutine", buff);
            SoundManager.instance.PlayingSound("Sound_Snowman");
        }
        //攻击护盾
        if (buff.ContainsBuffType(BuffType.AttackiveShield))
        {
            StopCoroutine("AttackiveShieldCoroutine");
            StartCoroutine("AttackiveShieldCoroutine", buff);
            SoundManager.instance.PlayingSound("GetDebuff");
        }
        //fight吸铁石
        if (buff.ContainsBuffType(BuffType.FightCollect))
        {
            StopCoroutine("FightCollectCoroutine");
            StartCoroutine("FightCollectCoroutine", buff);
            SoundManager.instance.PlayingSound("GetMagnet");
        }
        //变身类型
        if (buff.ContainsBuffType(BuffType.Transform))
        {
            StopCoroutine("TransformCoroutine");
            StartCoroutine("TransformCoroutine", buff);
        }

        //水雷
        if (buff.ContainsBuffType(BuffType.Dileibuff))
        {
            StopCoroutine("DileiCoroutine");//看来必须停止一下协程，不然会重叠。
            // DileiCoroutine takes no buff, so the freeze lasts 1.5 s whatever the buff's time.
            StartCoroutine("DileiCoroutine");
            SoundManager.instance.PlayingSound("Sound_Effect_Explode");
        }
    }

    /// <summary>
    /// 处理道具效果的线程
    /// </summary>
    public IEnumerator ProcessBuffBar(Buff buff) {
        // Shows the item timer bar. Only AngelWing runs a timed bar here; BambooCopter only adds
        // to the local time, and Sprint hands off to SprintCoroutine.
        float time = buff.getEffectiveTime();
        switch (buff.type)
        {
            case BuffType.AngelWing:
                time += prolongedAngelWingTime;
                // Same length as the flight in ProcessBuff, so the bar closes when the flight
                // ends: effective 5, extra 2 and passive 0.5 give 10.5 s.
                time *= (1 + PassiveSkill.Instance.GetPveSkillPassiveTime(BuffType.AngelWing));
                MainItemTime.Instance.ShowItem(MainItemTime.Item.AngelWing, time);

                yield return new WaitForSeconds(time);

                MainItemTime.Instance.CloseItem(MainItemTime.Item.AngelWing);
                break;
            case BuffType.BambooCopter:
                time += prolongedBambooCoptorTime;
                break;
            case BuffType.Sprint:
                // Stored in a field because SprintCoroutine is started by name without an argument
                // and reads the time from there.
                _tepmTime = time;
                // Closes any running sprint bar before SprintCoroutine shows a new one.
                MainItemTime.Instance.CloseItem(MainItemTime.Item.Sprint);
                //奔跑道具有弹簧特效,所以单独写
                StopCoroutine("SprintCoroutine");
                StartCoroutine("SprintCoroutine");
                break;
        }

    }
    /// <summary>
    /// 奔跑专用线程
    /// </summary>
    /// <returns></returns>
    private IEnumerator SprintCoroutine()
    {
        // The radius is set to 0.4 both at the start and at the end here; HitAwayCoroutine is what
        // widens it to 5 for Sprint buffs.
        mainPlayerController.GetComponentInChildren<CapsuleCollider>().radius = 0.4f; ;
        // Adds both extra times to the handed-off value; for example, 6 s base, 0 field time and 2
        // s sprint extra give an 8 s invulnerable sprint.
        _tepmTime += prolongedTime + prolongedSprintTime;
        mainPlayerController.wudi = true;
        MainItemTime.Instance.ShowItem(MainItemTime.Item.Sprint, _tepmTime);

        yield return new WaitForSeconds(_tepmTime);

        mainPlayerController.wudi = false;
        MainItemTime.Instance.CloseItem(MainItemTime.Item.Sprint);
        //石头得自己消除才行，不然奔跑结束会撞石头爆掉
        mainPlayerController.GetComponentInChildren<CapsuleCollider>().radius = 0.4f;
    }

    /// <summary>
    /// Finds the shield effect under the player by its instantiated clone name and destroys the
    /// first match; does nothing when mainPlayerController is null or no such child exists.
    /// </summary>
    public void IsWudieffect()
    {//增加盾牌无敌判断
        //无敌盾判断
        if (mainPlayerController && mainPlayerController.transform.FindChild("Effect_dunpai(Clone)") != null)
        {
            Destroy(mainPlayerController.transform.FindChild("Effect_dunpai(Clone)").gameObject);
        }
    }
    /// <summary>
    /// 显示盾牌特效
    /// </summary>
    public GameObject wudieffect()
    {//增加盾牌无敌判断
        //无敌盾判断

        GameObject dunpai;
        // Loaded from Resources on each call; resetting local scale, position and rotation after
        // parenting centres the effect on the player, so it follows the player as a child.
        dunpai = Instantiate(Resources.Load("Prefabs/Effect/daoju/Effect_dunpai")) as GameObject;
        dunpai.transform.parent = mainPlayerController.transform;
        dunpai.transform.localScale = new Vector3(1, 1, 1);
        dunpai.transform.localPosition = new Vector3(0, 0, 0);
        dunpai.transform.localRotation = Quaternion.identity;
        return dunpai;
    }

    /// <summary>
    /// Makes the player invulnerable (wudi) for the buff time plus extras, and shows a shield
    /// effect only for buffs other than AngelWing and BambooCopter.
    /// </summary>
    private IEnumerator InvincibleCoroutine(Buff buff) {
        GameObject dunpai = null;
        // Removes a shield left by an earlier run that was stopped before its own cleanup.
        IsWudieffect();
        if (dunpai != null)
        {
            Destroy(dunpai);
        }

        // The invincible timer bar is handled only for game types whose integer value is below 2,
        // and not for AngelWing, BambooCopter or Sprint buffs, which show their own bars.
        if ((int)MainPlayerController.Instance.m_GameType < 2 &&
            buff.type != BuffType.AngelWing &&
            buff.type != BuffType.BambooCopter &&
            buff.type != BuffType.Sprint)
        {
            MainItemTime.Instance.CloseItem(MainItemTime.Item.invincible);
        }
        dunpai = null;
        float time = 0;
        if (buff.type == BuffType.AngelWing)
        {
            time = prolongedAngelWingTime;
        }
        else if (buff.type == BuffType.BambooCopter)
        {
            time = prolongedBambooCoptorTime;
        }
        else
        {
            dunpai = wudieffect();
        }
        // Example: a BambooCopter with effective time 4, copter extra 1 and field time 0 stays
        // invulnerable for 5 s; other types get no per-item extra.
        time += buff.getEffectiveTime() + prolongedTime;

        mainPlayerController.wudi = true;
        if ((int)MainPlayerController.Instance.m_GameType < 2 &&
            buff.type != BuffType.AngelWing &&
            buff.type != BuffType.BambooCopter &&
            buff.type != BuffType.Sprint)
        {
            MainItemTime.Instance.ShowItem(MainItemTime.Item.invincible, time);
        }
        yield return new WaitForSeconds(time);
        // Destroys only the shield this run created; any shield from an earlier run was removed by
        // IsWudieffect at the start.
        if (dunpai != null)
        {
            Destroy(dunpai);
        }
        mainPlayerController.wudi = false;
        if ((int)MainPlayerController.Instance.m_GameType < 2 &&
            buff.type != BuffType.AngelWing &&
            buff.type != BuffType.BambooCopter &&
            buff.type != BuffType.Sprint)
        {
            MainItemTime.Instance.CloseItem(MainItemTime.Item.invincible);
        }
    }

    /// <summary>
    /// Waits the buff's own time with no extras, then asks the player to hide the fight item effect
    /// by item id and sub index.
    /// </summary>
    IEnumerator ShowShieldding(Buff buff)
    {
        SoundManager.instance.PlayingSound("Effect_Guard");
        
        yield return new WaitForSeconds(buff.getEffectiveTime());

        mainPlayerController.HideFightItemEffect((int)buff.GetItemId(), buff.GetSubIndex());

    }

    /// <summary>
    /// 可以攻击的护盾
    /// </summary>
    IEnumerator AttackiveShieldCoroutine(Buff buff)
    {
        // Spawns three mines across the track at the player's z: i = 0, 1, 2 gives x = 3, 0, -3.
        // They are kept in Dilei, and this coroutine does not remove them.
        int i = 0;
        while (i < 3)
        {
            GameObject dilei = Instantiate(Resources.Load("Prefabs/Effect/daoju/Effect_daoju_dilei")) as GameObject;
            Dilei.Add(dilei);
            dilei.transform.position = new Vector3((1 - i) * 3, 0, mainPlayerController.transform.position.z);
            i++;
        }
        yield return null;
    }

    /// <summary>
    /// Sets speedRatio to the buff value for the buff time, then resets it to 1 whatever other
    /// effects set in between.
    /// </summary>
    IEnumerator SanyecaoShieldding(Buff buff)
    {
        mainPlayerController.speedRatio = buff.getValue();

        yield return new WaitForSeconds(buff.getEffectiveTime());

        mainPlayerController.HideFightItemEffect((int)buff.GetItemId(), buff.GetSubIndex());
        mainPlayerController.speedRatio = 1;
    }

    IEnumerator ShowDarkCloud(Buff buff)
    {
        // Uses a fixed 3 s; the buff's own time is ignored.
        yield return new WaitForSeconds(3);
        mainPlayerController.HideFightItemEffect((int)buff.GetItemId(), buff.GetSubIndex());
    }

    /// <summary>
    /// Two 0.5 s phases: at 0.5 s the jump animation flag is cleared and upstagefalldown becomes
    /// -1; at 1 s IsUpStage is cleared and upstagefalldown becomes 1.
    /// </summary>
    IEnumerator BigUpStageCoroutine(Buff buff)
    {
        mainPlayerController.GetComponentInChildren<Animator>().SetBool("Jump_A", true);
        mainPlayerController.IsUpStage = true;
        yield return new WaitForSeconds(0.5f);
        mainPlayerController.upstagefalldown = -1;
        mainPlayerController.GetComponentInChildren<Animator>().SetBool("Jump_A", false);
        yield return new WaitForSeconds(0.5f);
        mainPlayerController.IsUpStage = false;
        mainPlayerController.upstagefalldown = 1;
    }


    IEnumerator DoubleJumpCoroutine(Buff buff)
    {
        // Example: effective 8, field 0 and double-jump extra 2 allow double jumps for 10 s.
        float time = buff.getEffectiveTime() + prolongedTime + prolongedDoubleJumpTime;
        MainItemTime.Instance.ShowItem(MainItemTime.Item.Jump, time);
        // Unset lifts the DOUBLE_JUMP limit for the duration, and Set puts it back after the wait.
        mainPlayerController.UnSetMainPlayerLimitAction(MainPlayerLimitActionStatus.DOUBLE_JUMP);

        yield return new WaitForSeconds(time);
        mainPlayerController.SetMainPlayerLimitAction(MainPlayerLimitActionStatus.DOUBLE_JUMP);
        MainItemTime.Instance.CloseItem(MainItemTime.Item.Jump);
    }

    IEnumerator ShowUFO(Buff buff)
    {
        SoundManager.instance.PlayingSound("Effect_Ufo");

        // Halves movement through speedRatio; the ratio is reset to 1 after the buff time.
        mainPlayerController.speedRatio = 0.5f;

        yield return new WaitForSeconds(buff.getEffectiveTime());

        mainPlayerController.speedRatio = 1;
        mainPlayerController.HideFightItemEffect((int)buff.GetItemId(), buff.GetSubIndex());
    }

    /// <summary>
    /// fight里的加速
    /// </summary>
    IEnumerator FightSpeedUpCoroutine(Buff buff)
    {
        // Yields once and ends; ProcessBuff only plays the sound for this type.
        yield return null;
    }

    /// <summary>
    /// Freezes the player with speed and speedRatio at 0 and the idle animation for the buff time,
    /// then spawns the end effect and restores run speed 25 with ratio 1.
    /// </summary>
    IEnumerator XueqiuCoroutine(Buff buff)
    {
        InStill = true;
        mainPlayerController.speed = 0;
        mainPlayerController.speedRatio = 0;
        mainPlayerController.setPlayerCanControl(true);
        mainPlayerController.SetIdle();

        yield return new WaitForSeconds(buff.getEffectiveTime());

        InStill = false;
        GameObject Effect_xuerenEnd = Instantiate(Resources.Load("Prefabs/Effect/daoju/Effect_xuerenEnd")) as GameObject;
        Effect_xuerenEnd.transform.localScale = new Vector3(1, 1, 1);
        // Without AnimationMgr.instance the effect stays unparented, and the local position set
        // below acts as a world position at the origin.
        if (AnimationMgr.instance != null)
        {
            Effect_xuerenEnd.transform.parent = AnimationMgr.instance.gameObject.transform;
        }
        Effect_xuerenEnd.transform.localPosition = new Vector3(0, 0, 0);
        mainPlayerController.HideFightItemEffect((int)buff.GetItemId(), buff.GetSubIndex());
        mainPlayerController.setPlayerCanControl(false);
        mainPlayerController.SetRun();
        mainPlayerController.speedRatio = 1;
        mainPlayerController.speed = 25;
    }

    /// <summary>
    /// Stops the player and sends speed 0 to the server, plays the scare animation after 0.2 s,
    /// then recovers after 1.5 s in total and sends speed 25.
    /// </summary>
    IEnumerator BoomCoroutine(Buff buff)
    {
        InStill = true;
        AnimationMgr mPlayerHavior = MainPlayerController.Instance.PlayerObject.GetComponent<AnimationMgr>();
        mainPlayerController.speedRatio = 0;
        mainPlayerController.speed = 0;
        mainPlayerController.setPlayerCanControl(true);
        //1.5秒后才执行

        FightGameController.Instance.SendActionDemandToSvr(0,0,0,mainPlayerController.speed);
        yield return new WaitForSeconds(0.2f);
        mPlayerHavior.Scare();

        yield return new WaitForSeconds(1.3f);

        InStill = false;
        mPlayerHavior.Return();
        mainPlayerController.setPlayerCanControl(false);
        mainPlayerController.HideFightItemEffect((int)buff.GetItemId(), buff.GetSubIndex());
        mainPlayerController.speedRatio = 1;
        mainPlayerController.speed = 25;
        FightGameController.Instance.SendActionDemandToSvr(0, 0, 0, mainPlayerController.speed);
    }

    /// <summary>
    /// Item id 0 and other ids take separate paths; in ITEM_MODE the raw speed goes 25 → 50 → 25,
    /// and in other modes speedRatio carries the boost.
    /// </summary>
    IEnumerator SpeedUpCoroutine(Buff buff)
    {
        if (buff.GetItemId() == 0)
        {
            if (mainPlayerController.m_GameType == GAMETYPE.ITEM_MODE)
            {
                mainPlayerController.speed = 50f;
                // The item-id-0 path waits only the buff's own time, without any extra seconds.
                yield return new WaitForSeconds(buff.getEffectiveTime());
                mainPlayerController.speed = 25f;
            }
            else
            {
                mainPlayerController.speedRatio = buff.getValue();
                yield return new WaitForSeconds(buff.getEffectiveTime());
                mainPlayerController.speedRatio = 1;
            }
        }
        else
        {
            //fight加速
            if (MainPlayerController.Instance.m_GameType == GAMETYPE.ITEM_MODE)
            {
                
                mainPlayerController.speed = 50f;
                float time = buff.getEffectiveTime();
                MainItemTime.Instance.ShowItem(MainItemTime.Item.SpeedUp, time);
                yield return new WaitForSeconds(time);
                mainPlayerController.speed = 25f;

                // A ratio of 0 is left alone, so ending the boost does not release a freeze that
                // set it.
                if (mainPlayerController.speedRatio != 0)
                {
                    mainPlayerController.speedRatio = 1;
                }

            }
            else
            {
                //UI计时
                if ((int)MainPlayerController.Instance.m_GameType < 2 &&
                    buff.type != BuffType.AngelWing &&
                    buff.type != BuffType.BambooCopter &&
                    buff.type != BuffType.Sprint)
                {
                    MainItemTime.Instance.CloseItem(MainItemTime.Item.SpeedUp);
                }
                float speedRatio = buff.getValue();
                // Example: effective 5, field 0 and speed-up extra 3 keep speedRatio at the buff
                // value for 8 s.
                float time = buff.getEffectiveTime() + prolongedTime + prolongedSpeedUpTime;
                mainPlayerController.speedRatio = speedRatio;
                if ((int)MainPlayerController.Instance.m_GameType < 2 &&
                    buff.type != BuffType.AngelWing &&
                    buff.type != BuffType.BambooCopter &&
                    buff.type != BuffType.Sprint)
                {
                    MainItemTime.Instance.ShowItem(MainItemTime.Item.SpeedUp, time);
                }

                if (MainPlayerController.Instance.m_GameType == GAMETYPE.ITEM_MODE)
                {
                    time = buff.getEffectiveTime();
                }

                yield return new WaitForSeconds(time);
                if (MainPlayerController.Instance.m_GameType == GAMETYPE.ITEM_MODE &&
                    buff.GetItemId() == 6)
                {
                    mainPlayerController.HideFightItemEffect((int)buff.GetItemId(), buff.GetSubIndex());
                }
                Debug.Log("加速结束了");
                if (mainPlayerController.speedRatio != 0)
                {
                    mainPlayerController.speedRatio = 1;
                }
                if ((int)MainPlayerController.Instance.m_GameType < 2 &&
                    buff.type != BuffType.AngelWing &&
                    buff.type != BuffType.BambooCopter &&
                    buff.type != BuffType.Sprint)
                {
                    MainItemTime.Instance.CloseItem(MainItemTime.Item.SpeedUp);
                }
                if (buff.type == BuffType.Sprint)
                {
                    // Restores the default collider radius for Sprint buffs that end along this
                    // path.
                    mainPlayerController.GetComponentInChildren<CapsuleCollider>().radius = 0.4f;
                }
            }
            Debug.Log("radius" + mainPlayerController.GetComponentInChildren<CapsuleCollider>().radius);
        }
    }

    /// <summary>
    /// For Sprint buffs the collider widens to radius 5 and the time gets the passive multiplier;
    /// e.g. 4 s base, 0 field time and passive 0.5 give 6 s, then IsHitAway stays on 3 s more, 9 s
    /// in total.
    /// </summary>
    IEnumerator HitAwayCoroutine(Buff buff)
    {
        float time = buff.getEffectiveTime() + prolongedTime;
        if (buff.type == BuffType.Sprint)
        {
            //v8.6.0道具加成
            time *= (1 + PassiveSkill.Instance.GetPveSkillPassiveTime(BuffType.Sprint));
            mainPlayerController.GetComponentInChildren<CapsuleCollider>().radius = 5f;
        }
        mainPlayerController.IsHitAway = true;
        yield return new WaitForSeconds(time);
        yield return new WaitForSeconds(3);
        //延迟3秒就可以结束无敌的状态了
        mainPlayerController.IsHitAway = false;
        mainPlayerController.GetComponentInChildren<CapsuleCollider>().radius = 0.4f;
        Debug.Log("radius" + mainPlayerController.GetComponentInChildren<CapsuleCollider>().radius);
    }

    /// <summary>
    /// Toggles the renderers of the player object's direct children 30 times at 0.1 s intervals,
    /// about 3 s, starting with visible, then forces them all back on.
    /// </summary>
    IEnumerator Blink()
    {
       
        bool show = false;
        for (int i = 0; i < 30; i++)
        {
            yield return new WaitForSeconds(0.1f);
            show = !show;
            for (int j = 0; j < MainPlayerController.Instance.PlayerObject.transform.childCount; j++)
            {
                if (MainPlayerController.Instance.PlayerObject.transform.GetChild(j).GetComponent<Renderer>())
                {
                    MainPlayerController.Instance.PlayerObject.transform.GetChild(j).GetComponent<Renderer>().enabled = show;
                }
            }
        }
        for (int j = 0; j < MainPlayerController.Instance.PlayerObject.transform.childCount; j++)
        {
            if (MainPlayerController.Instance.PlayerObject.transform.GetChild(j).GetComponent<Renderer>())
            {
                MainPlayerController.Instance.PlayerObject.transform.GetChild(j).GetComponent<Renderer>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Flags a big jump and passes the buff value to Jump; ends after one frame.
    /// </summary>
    IEnumerator JumpCoroutine(Buff buff)
    {
        mainPlayerController.IsBigJump = true;
        mainPlayerController.Jump(buff.getValue());
        yield return null;
    }

    /// <summary>
    /// Called every second through InvokeRepeating; once the count reaches 0, CancelInvoke with no
    /// name cancels every pending Invoke on this component, not only this one.
    /// </summary>
    private void MagnetTimeDown()
    {
        if (_magnetTime <= 0)
        {
            CancelInvoke();
            return;
        }
        _magnetTime--;
    }

    /// <summary>
    /// 改变磁铁捡道具碰撞范围
    /// </summary>
    /// <param name="vec"></param>
    private void SetMagnetBoxColliderSize(Vector3 vec)
    {
        magnet.GetComponent<BoxCollider>().size = vec;
    }

    IEnumerator CollectCoroutine(Buff buff)
    {
        // Turns off any running magnet and its bar before resizing, so a repeat pickup restarts
        // both.
        magnet.SetActive(false);
        MainItemTime.Instance.CloseItem(MainItemTime.Item.Collect);
        if (GameMessageMgr.Instance.isFruitCoinTrigger == true)
        {
            // The fruit-coin trigger uses a 16-unit cube; otherwise the cube is 30 units.
            SetMagnetBoxColliderSize(new Vector3(16f, 16f, 16f));
        }
        else
        {
            SetMagnetBoxColliderSize(new Vector3(30f, 30f, 30f));
        }
        float time = buff.getEffectiveTime() + prolongedTime + prolongedMagnetTime;
        magnet.SetActive(true);
        _hasMagnet = true;
        // Stored before the passive multiplier, so the countdown and any re-queued magnet use the
        // unscaled time. Example: effective 10, field 0 and magnet extra 2 store 12; passive 0.25
        // makes the wait 15 s.
        _magnetTime = time;
        time *= (1 + PassiveSkill.Instance.GetPveSkillPassiveTime(BuffType.Collect));
        EffectMgr.Instance.SetEffectTime("Effect_citie", time);//v8.6.0磁铁延长效果
        // Cancelling first keeps a single countdown ticking; the first tick comes after 1 s.
        CancelInvoke("MagnetTimeDown");
        InvokeRepeating("MagnetTimeDown", 1, 1);
        if (GameMessageMgr.Instance.isShowMagnetIcon == true)
        {
            MainItemTime.Instance.ShowItem(MainItemTime.Item.Collect, time);
        }
        yield return new WaitForSeconds(time);

        magnet.SetActive(false);
        if (GameMessageMgr.Instance.isShowMagnetIcon == true)
        {
            MainItemTime.Instance.CloseItem(MainItemTime.Item.Collect);
            // The icon flag is cleared when the magnet ends, so a later magnet shows its bar only
            // if the flag is set again.
            GameMessageMgr.Instance.isShowMagnetIcon = false;
        }
        _hasMagnet = false;
        _magnetTime =0;
    }

    /// <summary>
    /// fight模式的磁铁
    /// </summary>
    IEnumerator FightCollectCoroutine(Buff buff)
    {
        // Uses only the buff's own time, with no extras, passive multiplier or countdown.
        float time = buff.getEffectiveTime();

        magnet.SetActive(true);
        yield return new WaitForSeconds(time);
        magnet.SetActive(false);

        mainPlayerController.HideFightItemEffect((int)buff.GetItemId(), buff.GetSubIndex());
    }

    IEnumerator SweetRingCoroutine(Buff buff)
    {

        // Sets ScoreMgr.ParaCoinGuanKa to 2 for the buff time plus both extras, then back to 1.
        ScoreMgr.Instance.ParaCoinGuanKa = 2;

        yield return new WaitForSeconds(buff.getEffectiveTime() + prolongedTime + prolongedSweetRingTime);

        ScoreMgr.Instance.ParaCoinGuanKa = 1;
    }

    IEnumerator DileiCoroutine()
    {

        InStill = true;
        mainPlayerController.speed = 0;
        mainPlayerController.speedRatio = 0;

        yield return new WaitForSeconds(1.5f);

        InStill = false;
        mainPlayerController.speedRatio = 1;
        // Restores a fixed run speed of 25 and a ratio of 1 after the 1.5 s pause.
        mainPlayerController.speed = 25;
    }

    /// <summary>
    /// Only waits; it changes no state.
    /// </summary>
    IEnumerator NavigationCoroutine(Buff buff)
    {
        yield return new WaitForSeconds(buff.getEffectiveTime() + prolongedTime);
    }

    /// <summary>
    /// The bar shows the buff time, but the freeze starts after a 0.6 s delay and lasts the full
    /// buff time, so the whole effect takes 0.6 s plus the buff time.
    /// </summary>
    IEnumerator RevertCoroutine(Buff buff)
    {
        SoundManager.instance.PlayingSound("Effect_Lightning");

        mainPlayerController.setPlayerCanControl(true);

        float time = buff.getEffectiveTime();
        if ((int)MainPlayerController.Instance.m_GameType < 2)
        {
            MainItemTime.Instance.ShowItem(MainItemTime.Item.Revert, time);

        }
        AnimationMgr mPlayerHavior = MainPlayerController.Instance.PlayerObject.GetComponent<AnimationMgr>();
        yield return new WaitForSeconds(0.6f);
        mPlayerHavior.Flash();
        InStill = true;
        mainPlayerController.speedRatio = 0;
        mainPlayerController.speed = 0;
        yield return new WaitForSeconds(time);
        InStill = false;
        mainPlayerController.HideFightItemEffect((int)buff.GetItemId(), buff.GetSubIndex());
        mainPlayerController.setPlayerCanControl(false);
        if ((int)MainPlayerController.Instance.m_GameType < 2)
        {
            MainItemTime.Instance.CloseItem(MainItemTime.Item.Revert);
        }
        mainPlayerController.speedRatio = 1;
        mainPlayerController.speed = 25;
    }

    /// <summary>
    /// Computes the flight length the same way as ProcessBuff but also adds the field time, then
    /// only waits; ClearAllBuffExpectMagnet stops it by name.
    /// </summary>
    IEnumerator AngelWingCoroutine(Buff buff)
    {
        float time = (buff.getEffectiveTime() + prolongedTime + prolongedAngelWingTime) * (1 + PassiveSkill.Instance.GetPveSkillPassiveTime(BuffType.AngelWing));
        yield return new WaitForSeconds(time);
    }
    /// <summary>
    /// 瞬移
    /// </summary>
    /// <param name="buff"></param>
    /// <returns></returns>
    IEnumerator TransformCoroutine(Buff buff)
    {
        mainPlayerController.StartTransform();
        yield return new WaitForSeconds(buff.getEffectiveTime());
        mainPlayerController.StopTransform();
    }

    /// <summary>
    /// 护盾
    /// </summary>
    /// <param name="buff"></param>
    /// <returns></returns>
    IEnumerator DefensiveShieldCoroutine(Buff buff)
    {
        mainPlayerController.StartDefensiveShield();
        yield return new WaitForSeconds(buff.getEffectiveTime());
        mainPlayerController.StopDefensiveShield();
    }

    /// <summary>
    /// ClearAllBuff restarts the dequeue loop, and then the speed-up callback is dropped.
    /// </summary>
    void OnQuitGame()
    {
        ClearAllBuff();
        Instance.speedUpAction = null;
    }

    /// <summary>
    /// Ends the flight, speed-up and hit-away timers and their bars, resets speedRatio, collider
    /// radius and IsHitAway, and forces the player down. A running magnet is queued again as a new
    /// Collect buff built from the remaining countdown seconds; processing it restarts
    /// CollectCoroutine with that time plus extras.
    /// </summary>
    public void ClearAllBuffExpectMagnet()
    {

        // Broadcasts EffectDestroySelf through Helper before the named timers are stopped.
        Helper.SendMessageToAllGameObject("EffectDestroySelf");
        StopCoroutine("AngelWingCoroutine");
        MainItemTime.Instance.CloseItem(MainItemTime.Item.AngelWing);
        StopCoroutine("SpeedUpCoroutine");
        MainItemTime.Instance.CloseItem(MainItemTime.Item.SpeedUp);
        StopCoroutine("HitAwayCoroutine");
        MainItemTime.Instance.CloseItem(MainItemTime.Item.Sprint);
        mainPlayerController.speedRatio = 1;
        mainPlayerController.GetComponentInChildren<CapsuleCollider>().radius = 0.4f;
        mainPlayerController.IsHitAway = false;
        mainPlayerController.ForceFallingDown();
        if (_hasMagnet == true)
        {
            Enqueue(new Buff(BuffType.Collect, _magnetTime, 0, 0, 0));
        }
        Debug.Log("radius" + mainPlayerController.GetComponentInChildren<CapsuleCollider>().radius);
    }

    public void ClearAllBuff()
    {

        //特效结束
        Helper.SendMessageToAllGameObject("EffectDestroySelf");
        StopAllCoroutines();
        // Clears the shared queue, which after StartProcessBuff is the player controller's buffs
        // queue.
        Instance.buffQueue.Clear();
        if(MainItemTime.Instance)
            MainItemTime.Instance.ClearAllBuff();
        if (mainPlayerController != null)
            mainPlayerController.transform.FindChild("Magnet").gameObject.SetActive(false);
        IsWudieffect();
        // StopAllCoroutines also ended the dequeue loop, so it is started again here and buffs
        // queued later are still handled.
        StartCoroutine("ProcessBuffCoroutine");
    }

    /// <summary>
    /// 清除还未处理的道具
    /// </summary>
    public void ClearBuffInFight()
    {
        // Unlike ClearAllBuff, this does not restart the loop; OnPlayerFuHuo or StartProcessBuff
        // starts it again.
        StopAllCoroutines();
        Instance.buffQueue.Clear();
    }

    void OnPlayerDie()
    {
        ClearAllBuff();
    }

    void OnPlayerFuHuo()
    {
        StartCoroutine("ProcessBuffCoroutine");
    }
}
