/*
 * Base for a boss's entry and exit sequence. Init stores the boss root, the combat component, the
 * model and two distances, and then Opening and Leave run the overridable coroutines on this
 * component. The public flags and effect lists are state that a subclass sets. The base coroutines
 * only wait one frame, so the passed callbacks run only if a subclass invokes them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BossOpeningLeaveBase : MonoBehaviour
{
    public bool BossJiCheNanLeaveWithFront = false;
    public bool IsSmallMonkeyQTE = false;
    public bool IsBossComing = false;
    public bool SmallMonkeyParentNullFollow = false;
    public GameObject SmallMonkeyParentNull;
    public bool ShakeEnd = false;
    public bool IniBoss = false;
    public List<GameObject> BossCommonEffect = new List<GameObject>();
    public List<GameObject> MotuoYanEffect = new List<GameObject>();
    public List<GameObject> ZadiEffect = new List<GameObject>();

    protected Transform mBossRootTransform;
    protected BossCombatBase mBossCombat;

    protected BossModelBehaviour mBossModelBehaviour;
    protected BossAnimationMgrBase mBossAnimationMgr;

    protected float mFrontDistance;
    protected float mBackDistance;

    public virtual void Init(Transform bossRootTransform, BossCombatBase bossCombat, BossModelBehaviour bossModelBehaviour,
                             float frontDistance, float backDistance)
    {
        this.mBossRootTransform = bossRootTransform;
        this.mBossCombat = bossCombat;
        this.mBossModelBehaviour = bossModelBehaviour;
        // The animation manager is looked up on the model, so it is null when the model has no
        // BossAnimationMgrBase.
        this.mBossAnimationMgr = bossModelBehaviour.GetComponent<BossAnimationMgrBase>();
        this.mFrontDistance = frontDistance;
        this.mBackDistance = backDistance;
    }

    public void Opening(Action afterOpeningAction)
    {
        Debug.Log("Boss Opening");
        StartCoroutine(OpeningCoroutine(afterOpeningAction));
    }

    public void Leave(Func<IEnumerator> afterLeaveAction)
    {
        Debug.Log("Boss Leave");


        // The exit sound depends on the active boss ID: 4 and 2 each get their own clip, and any
        // other ID plays none.
        if (BossLoader.Instance.bossCombat.mBossID == 4)
        {
            SoundManager.instance.PlayingSound("BOSS1Exit");
        }
        else if (BossLoader.Instance.bossCombat.mBossID == 2)
        {
            SoundManager.instance.PlayingSound("BOSS2Win");
        }



        StartCoroutine(LeaveCoroutine(afterLeaveAction));
    }

    public virtual IEnumerator OpeningCoroutine(Action afterOpeningAction)
    {
        yield return null;
    }

    public virtual IEnumerator LeaveCoroutine(Func<IEnumerator> afterLeaveAction)
    {
        yield return null;
    }

    public virtual void OnQuitGame()
    {
        // Stops every coroutine started on this component, including an opening or leave sequence
        // that is still running.
        StopAllCoroutines();
    }
}
