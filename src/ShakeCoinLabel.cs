/*
 * Plays a coin sound and bounces the score label's parent up and back down, restarting any bounce
 * already running.
 */
using UnityEngine;
using System.Collections;

public class ShakeCoinLabel : MonoBehaviour 
{
    IEnumerator mShakeRoutine;

	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}

    void ShakeCoin()
    {
        SoundManager.instance.PlayingSound("Sound_Orang_Goldcoins");
        if (mShakeRoutine != null)
        {
            StopCoroutine(mShakeRoutine);
        }
        mShakeRoutine = ShakeCoinCoroutine();
        StartCoroutine(mShakeRoutine);
    }

    IEnumerator ShakeCoinCoroutine()
    {
        BossLoader.Instance.bossCombat.mBossOpeningLeave.ShakeEnd = false;
        // Setting ShakeEnd on the boss opening object from outside ends the bounce early.
        Transform Score = NormalMainSet.m_sInstance.m_ScoreLable.transform.parent;
        float tim = 0f;
        while (true)
        {
            tim += Time.deltaTime;
            if (BossLoader.Instance.bossCombat.mBossOpeningLeave.ShakeEnd == true)
            {
                Score.localPosition = new Vector3(-91, 0, 0);
                break;
            }
            // For the first 0.25 seconds (15/60), y rises by tim squared times 120 on each pass,
            // for example 1.2 at tim 0.1. After that it falls by tim squared times 66 until tim
            // reaches 0.35 seconds (21/60).
            if (tim <= ((1f / 60f) * 15f))
            {
                Score.localPosition = new Vector3(-91, Score.localPosition.y + tim * tim * 120f, 0);
            }
            else
            {
                Score.localPosition = new Vector3(-91, Score.localPosition.y - tim * tim * 66f, 0);
                if (tim >= (1f / 60f) * 21f)
                {
                    Score.localPosition = new Vector3(-91, 0, 0);
                    break;
                }
                yield return null;
            }
            yield return null;
        }
        tim = 0;
        // Both breaks lead here, so the y of 0 they set is replaced by 58.
        Score.localPosition = new Vector3(-91, 58, 0);
        yield break;
    }
}
