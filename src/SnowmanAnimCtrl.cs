/*
 * Drives a snowman's "Idle" animator flag and its break effect. SetTotalTime schedules the switch
 * out of idle and spawns the effect hidden under the given parent. On disable the effect is shown
 * and told to destroy itself, the wait is stopped and Idle returns to true. SetTotalTime must
 * therefore have run, and a "SnowBall" child with an Animator must exist, before the object is
 * disabled.
 */
using UnityEngine;
using System.Collections;

public class SnowmanAnimCtrl : MonoBehaviour
{
	private Animator m_Anim;
	private GameObject m_Fragmentation;
	private float m_fShakingTime = 0.3f;
	
	public void SetTotalTime( float fTotalTime, Transform ParentTran )
	{
		// The wait ends 0.3 seconds before the total, e.g. a total of 2 gives a 1.7-second wait.
		StartCoroutine( "ShakingCoroutime", fTotalTime - m_fShakingTime );
		m_Fragmentation = GameObject.Instantiate( Resources.Load( "Prefabs/Effect/pvp/Effect_pvp_xueren" ) ) as GameObject;
		m_Fragmentation.SetActive( false );
		m_Fragmentation.transform.parent = ParentTran;
		m_Fragmentation.transform.localScale = new Vector3( 1, 1, 1 );
		m_Fragmentation.transform.localPosition = new Vector3( 0, 0, 0 );
		m_Fragmentation.transform.localRotation = Quaternion.identity;
	}
	
	void Awake()
	{
		Transform snowBall = transform.Find( "SnowBall" );
		if( snowBall != null )
		{
			m_Anim = snowBall.GetComponent< Animator >();
			m_Anim.SetBool( "Idle", true );
		}
	}
	
	IEnumerator ShakingCoroutime( float fTime )
	{
		yield return new WaitForSeconds( fTime );
		m_Anim.SetBool( "Idle", false );
	}
	
	void OnDisable()
	{
		m_Fragmentation.SetActive( true );
		m_Fragmentation.GetComponent< DestroyCtrl >().StartDestroy();
		
		StopCoroutine( "ShakingCoroutime" );
		m_Anim.SetBool( "Idle", true );
	}
}
