/*
 * Destroys its GameObject time seconds after Start; a time of 0 at Start sets no timer. Update
 * restarts the countdown whenever time changes later. Every destruction, by timer or otherwise,
 * decrements EffectMgr's effectCount.
 */
using UnityEngine;
using System.Collections;

public class DestroyEffect : MonoBehaviour {

    public float time;
    private float tempTime = 0;

    void Start()
    {

        tempTime = time;
        if (time == 0)
        {
            return;
        }

        StartCoroutine("DestroySelfByTime");
    }

    void Update()
    {

        // The new value is counted in full from the moment of change. For example, changing 2 to 5
        // one second in destroys the object at 6 seconds, and changing to 0 destroys it almost at
        // once.
        if (tempTime != time)
        {
            tempTime = time;

            StopAllCoroutines();
            StartCoroutine("DestroySelfByTime");
        }

    }

    IEnumerator DestroySelfByTime()
    {
        yield return new WaitForSeconds(time);
        GameObject.Destroy(gameObject);
    }

    void OnDestroy()
    {
        EffectMgr.Instance.effectCount--;
    }

    void EffectDestroySelf()
    {
        GameObject.Destroy(gameObject);
    }
}
