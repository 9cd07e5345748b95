/*
 * Each time the object is enabled, checks the particle system every half second. Once it and its
 * children hold no live particles, the object is deactivated or destroyed.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	/// <summary>
	/// When true, the object is only deactivated, so enabling it again restarts the check.
	/// </summary>
	public bool OnlyDeactivate;
    
	void OnEnable() 
	{
        StartCoroutine("CheckIfAlive");
    }
    
	IEnumerator CheckIfAlive ()
	{
		ParticleSystem ps = GetComponent<ParticleSystem>();
        
		while(true && ps != null)
		{
			yield return new WaitForSeconds(0.5f);
			if(!ps.IsAlive(true))
			{
				if(OnlyDeactivate)
				{
					gameObject.SetActive(false);
				}
				else
				{
					GameObject.Destroy(gameObject);
				}
				break;
			}
		}
	}
}
