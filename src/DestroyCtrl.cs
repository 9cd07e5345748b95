/*
 * StartDestroy starts a coroutine that waits m_fTime seconds and then destroys this GameObject.
 */
using UnityEngine;
using System.Collections;

public class DestroyCtrl : MonoBehaviour {
    
    public float m_fTime;

	public void StartDestroy () {
        StartCoroutine("DestroyCoroutime");
	}

    IEnumerator DestroyCoroutime()
    {
        yield return new WaitForSeconds(m_fTime);
        UnityEngine.Object.Destroy(gameObject);
    }
	
	
}
