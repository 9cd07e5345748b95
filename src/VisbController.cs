/*
 * Finds and caches a child Animator on the first SetRun call; each call sets Horizontal and
 * Vertical to 0.
 */
using UnityEngine;

public class VisbController : MonoBehaviour
{
    private Animator m_anim;

    public void SetRun()
    {
        if (m_anim == null) m_anim = GetComponentInChildren<Animator>();
        m_anim.SetFloat("Horizontal", 0);
        m_anim.SetFloat("Vertical", 0);

    }
}
