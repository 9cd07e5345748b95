/*
 * Caches the child Animator on enable; PlayDaFei fires its DaFei trigger, while PlayRun does
 * nothing.
 */
using UnityEngine;

public class ZhaDanRenAnimationMgr : MonoBehaviour 
{
    Animator mAnimator;

    void OnEnable()
    {
        mAnimator = GetComponentInChildren<Animator>();
    }

    public void PlayRun()
    {

    }

    public void PlayDaFei()
    {
        mAnimator.SetTrigger("DaFei");
    }
}
