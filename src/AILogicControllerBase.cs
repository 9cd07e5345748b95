/*
 * Shared state for AI logic controllers. Init stores the challenger info and AI object, resets
 * both statuses, and creates the fight effect. Subclasses start their behaviour in UpdateLogic,
 * which must follow Init.
 */
using UnityEngine;

public class AILogicControllerBase : MonoBehaviour
{

    protected FightStatus mFightStatus; // 当前状态
    protected GameObject mFightEffect;
    public float mChallangeScore;
    public GameObject mAIPlayer;
    protected AIPlayerStatus mAiPlayerStatus; // 当前状态
    protected ChallangeUserInfo mChallangeUserInfo;

    public virtual void Init(ChallangeUserInfo userInfo, GameObject aiPlayer)
    {
        mChallangeUserInfo = userInfo;
        mAIPlayer = aiPlayer;
        mFightStatus = FightStatus.None;
        mAiPlayerStatus = AIPlayerStatus.Static;

        // Created once only; a later Init reuses it and leaves it under the object it was first
        // parented to.
        if (mFightEffect == null) // 加载fightEffect预设体
        {
            mFightEffect = Instantiate(Resources.Load("Prefabs/Effect/daoju/Effect_hero_dadouyanwu")) as GameObject;
            mFightEffect.SetActive(false);
            mFightEffect.transform.parent = mAIPlayer.transform;
            mFightEffect.transform.SetToDefault();
            // Hidden child placed 1 unit above the AI's pivot at unit scale.
            mFightEffect.transform.localPosition = new Vector3(0, 1f, 0);
            mFightEffect.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    public virtual void UpdateLogic()
    {
    }

    void OnQuitGame()
    {
        this.StopAllCoroutines();
    }
}
