/*
 * Sets the motorbike Animator's bool parameters for running, falling, lane changes, jumps and
 * sliding. Jump and DoubleJump only set their flags, and SetRun or FallingEnd clear them again;
 * Left and Right each clear the other.
 */
using UnityEngine;

public class MotoAnimationMgr : MonoBehaviour {

	private Animator m_anim;

	private void  Awake()
	{
		m_anim = GetComponent<Animator>();
	}

	/// <summary>
	/// Unlike FallingEnd, this also clears Slide but leaves Jump_B as it is.
	/// </summary>
	public void SetRun()
	{
		m_anim.SetBool("FallingEnd", true);
		m_anim.SetBool("Jump", false);
		m_anim.SetBool("Slide", false);
		m_anim.SetBool("Left", false);
		m_anim.SetBool("Right", false);
		m_anim.SetBool("DoubleJump", false);
	}

	public void FallingEnd()
	{
		m_anim.SetBool("FallingEnd", true);
		m_anim.SetBool("DoubleJump", false);
		m_anim.SetBool("Jump", false);
		m_anim.SetBool("Jump_B", false);
		m_anim.SetBool("Left", false);
		m_anim.SetBool("Right", false);
	}
	
	public void Left()
	{
		m_anim.SetBool("Left", true);
		m_anim.SetBool("Right", false);
	}
	
	public void Right()
	{
		m_anim.SetBool("Right", true);
		m_anim.SetBool("Left", false);
	}
	
	public void Jump()
	{
		m_anim.SetBool("Jump", true);
	}
	
	public void DoubleJump()
	{
		m_anim.SetBool("DoubleJump", true);
	}
	
	public void Slide(bool value)
	{
		m_anim.SetBool("Slide", value);
	}
}
