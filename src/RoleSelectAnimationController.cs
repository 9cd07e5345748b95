/*
 * A thin wrapper over the Animator: PlayIdle and DisableAnimator toggle it, and the Chosen and
 * Jump bools are set by Play* and cleared by the matching *ToIdle.
 */
using UnityEngine;

/// <summary>
/// 角色选择动画控制器
/// </summary>
public class RoleSelectAnimationController : MonoBehaviour
{
    /// <summary>
    /// The Animator is fetched with GetComponent on every access rather than cached.
    /// </summary>
    Animator animator
    {
        get
        {
            return GetComponent<Animator>();
        }
    }

    public void PlayIdle()
    {
        animator.enabled = true;
    }

    public void PlayChosen()
    {
        animator.SetBool("Chosen",true);
    }
    public void PlayJump()
    {
        animator.SetBool("Jump",true);
    }

    public void DisableAnimator()
    {
        animator.enabled = false;
    }

    public void ChosenToIdle()
    {
        animator.SetBool("Chosen",false);
    }

    public void JumpToIdle()
    {
        animator.SetBool("Jump",false);
    }
}
