/*
 * Moves the AI runner relative to the main player through MoveToDirection. UpdateLogic makes the
 * main player invincible, subscribes to speed-up, death and revive events, and starts a per-frame
 * coroutine. The coroutine reads the AI's local z. When it is over 10 behind, a delayed forward
 * push fires. When it is over 10 ahead, a Separate status is cleared. When it is within 1 and
 * within 1 world unit of the player, a fight starts and ends after a random 5–10 s timer with
 * another push. Player death pauses movement and revive resumes it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AILogicController : AILogicControllerBase
{
    /// <summary>
    /// Random threshold in seconds, drawn from the range mBehindTime1 to mBehindTime2.
    /// </summary>
    private float mBehindTime = 0f; // 切换成behind时的等待时间
    private float mFightTime = 0f; // 切换成fight时的等待时间
    private float mElapBehindTime = 0f;
    private float mElapFightTime = 0f;
    private float mElapAheadTime = 0f;
    private MainPlayerController mMPC;
    protected MoveToDirection mAIPlayerMoveToDirection;

    private float mBehindTime1 = 5f; // 切换成behind时的等待时间的最小值
    private float mBehindTime2 = 10f; // 切换成behind时的等待时间的最大值
    private float mFightTime1 = 5f; // 切换成fight时的等待时间的最小值
    private float mFightTime2 = 10f; // 切换成fight时的等待时间的最大值

    /// <summary>
    /// Needs Init to have set mAIPlayer and mFightEffect first.
    /// </summary>
    public override void UpdateLogic()
    {
        mFightStatus = FightStatus.None; // 设置为None状态
        mMPC = MainPlayerController.Instance; // 得到mainplayer角色信息

        mMPC.wudi = true; // 设置为无敌

        BuffProcessor.Instance.speedUpAction += MainPlayerSpeedUp; // 监听mainplayer加速

        MainPlayerController.Instance.dieAction += MainPlayerDie; // 监听mainplayer死亡

        MainPlayerController.Instance.fuhuoAction += MainPlayerFuHuo; // 监听mainplayer复活

        mAIPlayerMoveToDirection = mAIPlayer.AddOrGetComponent<MoveToDirection>();
        StartCoroutine(UpdateCoroutine()); // 循环效果
    }

    private void SetRandomBehindTime() // 设置随机切换成behind效果的时间
    {
        mElapBehindTime = 0f;
        // Float Random.Range, so the result lies between 5 and 10 inclusive.
        mBehindTime = UnityEngine.Random.Range(mBehindTime1, mBehindTime2);
    }

    private void SetRandomFightTime() // 设置随机切换成fight效果的时间
    {
        mElapFightTime = 0f;
        mFightTime = UnityEngine.Random.Range(mFightTime1, mFightTime2);
    }

    IEnumerator UpdateCoroutine()
    {
        SetRandomBehindTime(); // 随机切换成behind时的等待时间
        SetRandomFightTime();  // 随机切换成fight时的等待时间

        while (true)
        {
            yield return null;

            // While the main player is dead no timer advances and no state changes.
            while ((MainPlayerController.Instance.PlayerStatus == MainPlayerStatus.DEAD))
            {
                yield return null; // 如果mainplayer死亡则框则，不执行下面的功能
            }
            // More than 10 behind: behind time accumulates until a push fires.
            if (mAIPlayer.transform.localPosition.z < -10)
            {
                BehindToAhead();
            }
            else if (mAIPlayer.transform.localPosition.z > 10)
            {
                    if (mFightStatus == FightStatus.Separate)
                        mFightStatus = FightStatus.None;
            }
            else if (Mathf.Abs(mAIPlayer.transform.localPosition.z) < 1)
            {
                // 如果aiplayer和mainplayer的距离小于1m
                Vector3 curDist = mAIPlayer.transform.position - mMPC.transform.position;
                if(curDist.magnitude < 1)
                {
                // Fights need both a local z gap under 1 and a world distance under 1.
                switch (mFightStatus)
                {
                    case FightStatus.None: // 如果aiplayer的状态是None
                        if (Mathf.Abs(mAIPlayer.transform.localPosition.z) < 1f)
                        {
                        mAIPlayerMoveToDirection.Pause();
                            mFightStatus = FightStatus.ING; // 状态设置为fight，aiplayer与mainplyaer在同一水平位置
                            mFightEffect.SetActive(true);
                        }
                        break;
                    case FightStatus.ING: // 如果aiplayer的状态是fight
                        // Counts only frames spent in close range during a fight.
                        mElapFightTime += Time.deltaTime;
                        if (mElapFightTime > mFightTime) // 如果已经过了等待时间
                        {
                            EndFightingAndSpeedUp(); // 切换aiplayer的状态
                        }
                        break;
                    case FightStatus.Separate:

                        break;
                }
            }
            else
            {
                // Close in z but not in world space, so a running fight is ended.
                if(mFightStatus == FightStatus.ING)
                    EndFightingAndSpeedUp();

                }
            }
            else
            {
                // Between 1 and 10 away in z, so a running fight is ended.
                if(mFightStatus == FightStatus.ING)
                    EndFightingAndSpeedUp();

        }
        }
    }

    private void EndFightingAndSpeedUp()
    {
        Debug.Log("EndFightingAndSpeedUp");
        // A new fight threshold is drawn now, for the next fight.
        SetRandomFightTime();

        mFightStatus = FightStatus.Separate;
        mFightEffect.SetActive(false);

        // Sets Separate so the close-range check cannot start a new fight right away; it returns
        // to None only once the AI is more than 10 ahead.
        mAIPlayerMoveToDirection.MoveTo(new Vector3(0, 0, 1), 10f, 100, true);
    }

    private void BehindToAhead()
    {
        // Time accumulates only on frames where the AI is behind; it resets after each push.
        mElapBehindTime += Time.deltaTime;
        if (mElapBehindTime > mBehindTime) // 如果已经过了等待时间
        {
            Debug.Log("BehindToAhead");
            // The third argument grows with the gap: z = -12 gives 27.
            mAIPlayerMoveToDirection.MoveTo(new Vector3(0, 0, 1), 10f, Mathf.Abs(mAIPlayer.transform.localPosition.z) + 15, true);

            SetRandomBehindTime();
        }
    }

    void MainPlayerSpeedUp(float deltaSpeed, float time)
    {
        // Moves along -z; example: deltaSpeed 2 over 8 s passes 2 and 16.
        mAIPlayerMoveToDirection.MoveTo(new Vector3(0, 0, -1), deltaSpeed, deltaSpeed * time, true);
    }

    void MainPlayerDie()
    {
        mAIPlayerMoveToDirection.Pause();
    }

    void MainPlayerFuHuo()
    {
        mAIPlayerMoveToDirection.Resume();
    }

    void Start()
    {
    }

}
