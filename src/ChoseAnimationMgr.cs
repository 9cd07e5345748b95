/*
 * Chooses the next standing clip by writing the Animator's integer parameter "State", based on
 * which layer-0 state is playing and how far through it is. Each public method reads the current
 * state's name and normalizedTime. In most branches the parameter is written only once the clip
 * has finished at least one pass; some branches write it at once. Update separately moves Stand_2
 * on to state 5 every frame. Awake must run before any of these methods, since they all use the
 * Animator cached there.
 */
using UnityEngine;

public class ChoseAnimationMgr : MonoBehaviour {

    private Animator m_anim;

	void Awake () 
	{
        m_anim = GetComponent<Animator>();
	}

    public void UpdateAnimationState()
    {
        // normalizedTime counts passes through the clip: 0.5 is halfway through the first pass and
        // 1.0 is its end, so each t >= 1 check waits for at least one complete play.
        float t = m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime;

        if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("Stand_0"))
        {
            if (t >= 1)
            {
                // The integer Random.Range excludes its maximum, so rand is 0 or 1 with about even
                // odds; from Stand_0 the parameter becomes 1 or 3.
                int rand = Random.Range(0, 2);
                if (rand == 0)
                {
                    m_anim.SetInteger("State", 1);
                }
                else
                {
                    m_anim.SetInteger("State", 3);
                }
            }
        }
        else if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("Stand_1"))
        {
            if (t >= 1)
            {
                // From Stand_1 the choice is 0 or 1, again about half and half.
                int rand = Random.Range(0, 2);
                if (rand == 0)
                {
                    m_anim.SetInteger("State", 0);
                }
                else
                {
                    m_anim.SetInteger("State", 1);
                }
            }
        }
        else if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("Stand_3"))
        {
            // 自己 1/2 播3 2/2播0
            if (t >= 1)
            {
                int rand = Random.Range(0, 2);
                if (rand == 0)
                {
                    m_anim.SetInteger("State", 0);
                }
                else
                {
                    m_anim.SetInteger("State", 3);
                }
            }
        }
    }

    /// <summary>
    /// Inside Stand_0 the request waits until the clip has played through before setting 0; from
    /// any other state it writes 0 immediately.
    /// </summary>
    public void DoStandAction()
    {
        float t = m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime;

        if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("Stand_0"))
        {
            // 自己播完
            if (t >= 1)
            {
                m_anim.SetInteger("State", 0);
            }
        }
        else
        {
            m_anim.SetInteger("State", 0);
        }
    }

    /// <summary>
    /// From Stand_2 this moves to 3 and from Stand_1 it keeps 1, each only after a full pass; any
    /// other state switches to 3 at once.
    /// </summary>
    public void DoRandomAction()
    {
        float t = m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime;

        if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("Stand_2"))
        {
            if (t >= 1)
            {
                m_anim.SetInteger("State", 3);
            }
        }
        else if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("Stand_1"))
        {
            if (t >= 1)
            {
                m_anim.SetInteger("State", 1);
            }
        }
        else
        {
            m_anim.SetInteger("State", 3);
        }
    }

    /// <summary>
    /// DoChooseAction and DoLevelUpAction write the same value, 10, whatever the current state or
    /// time.
    /// </summary>
    public void DoChooseAction()
    {
        m_anim.SetInteger("State", 10);
    }

    public void DoDanceAction()
    {

    }

    public void DoLevelUpAction()
    {
        m_anim.SetInteger("State", 10);
    }

    /// <summary>
    /// Once Stand_2 has played through, State becomes 5, so Stand_2 moves on without any method
    /// being called.
    /// </summary>
    void Update()
    {
        float t = m_anim.GetCurrentAnimatorStateInfo(0).normalizedTime;
        if (m_anim.GetCurrentAnimatorStateInfo(0).IsName("Stand_2"))
        {
            if (t >= 1)
            {
                m_anim.SetInteger("State", 5);
            }
        }
    }
}
