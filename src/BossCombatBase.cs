/*
 * Defines what every boss fight component shares. Other scripts read its UI and pause flags, boss
 * state and HP, and per-fight item counts. It also declares hooks for the opening, skills and
 * new-user guide. Most virtual hooks have empty bodies here, so a subclass that does not override
 * one gets a no-op, while a concrete subclass must implement the abstract members. The other files
 * reach the active instance through BossLoader.Instance.bossCombat.
 */
using UnityEngine;
using System;

public abstract class BossCombatBase : MonoBehaviour
{
    //小猴子ＵＩ需要的变量
    public bool mIsUIShow;
    public UILabel mScoreLabel;
    public bool IsOnBossCombating;
    public bool mIsPause;

    //自定义需要的变量
    protected bool mIsInNewUserGuide;

    protected BossState mBossState;
    protected int mBossHp;

    protected int mTrumpetNum;
    protected int mResurrectionPotionNum;
    protected int mDiamondsNum;
    protected int mCoinNum;
    protected int mRaffleTicketsNum;

    public GameObject mUiPanel;
    public GameObject mBossModel;
    public int mBossID;
    public BossOpeningLeaveBase mBossOpeningLeave;

    protected Action mAfterBossOpenAction;

    public abstract bool IsUIShow { get; }
    public abstract int getBossID { get;}

    public int[] GetBossProfs
    {
        get
        {
            // Builds a new five-element array on every read, always in the order trumpet,
            // resurrection potion, diamonds, coin, raffle tickets; writing into the returned array
            // does not change the fields.
            int[] props = {
                              mTrumpetNum,
                              mResurrectionPotionNum,
                              mDiamondsNum,
                              mCoinNum,
                              mRaffleTicketsNum
                          };

            return props;
        }
    }


    public bool IsInNewGuide
    {
        get { return mIsInNewUserGuide;}
    }

    public BossState BossState
    {
        get { return mBossState; }
    }

    public int BossHp
    {
        get { return mBossHp; }
    }

    public virtual void SetBossState( BossState s ){}
    public virtual void ConditionOkAndStartBoss (){}
    public virtual void TreasureChestIconFollow () { }
    public virtual void StartBossForNewUserGuide(Action action){}
    public virtual void ReleaseBumpSkill() { }
    public virtual void ReleaseQTESlice() { }
    public virtual void ReleaseQTETouch() { }
    public virtual void ReleaseJinGuBang() { }
    public virtual void StopBossForNewUserGuide(){}

    public abstract void OnEnterBossScene();
    public abstract void Hurt();
    public abstract void Reset();
    public abstract void ResetProfs();
    public abstract void resetBossDiff();
}
