/*
 * Moves this camera's local position through three coroutine effects: a push-away-and-return run
 * by GiveSpeed, a there-and-back sweep toward an object, and a short z shake. Awake publishes the
 * component as the static Instance, and Start records old_pos, the home position where CamLerp and
 * ShakeCamera end. Only GiveSpeed stops its earlier run, so the other effects can overlap and
 * write localPosition in the same frame.
 */
using UnityEngine;
using System.Collections;

public class MainCamera : MonoBehaviour
{
    public static MainCamera Instance = null;
    public GameObject targetObj;
    /// <summary>
    /// Home position captured in Start; CamLerp and ShakeCamera snap back to it when they finish.
    /// </summary>
    public Vector3 old_pos;

    private bool m_bShake = false;
    private Coroutine m_CamLerp = null;

    //loop
    private float mLerpTime;
    /// <summary>
    /// Player position taken when CamLerpLoop starts; the sweep begins and ends here.
    /// </summary>
    private Vector3 mOriPos;

    void Awake()
    {
        Instance = this;
    }

	void Start () {
        old_pos = transform.localPosition;
    }

    public void GiveSpeed(float dis)
    {
        // Stopping the running lerp first keeps two CamLerp coroutines from pulling localPosition
        // toward different targets.
        if (m_CamLerp != null)
            StopCoroutine(m_CamLerp);
        m_CamLerp = StartCoroutine(CamLerp(targetObj, dis));
    }

    public IEnumerator CamLerp(GameObject targetObj, float dis)
    {
        // Subtracting (0, -2, dis) raises the camera by 2 and moves it back by dis, e.g. dis 10
        // from (0,5,0) gives (0,7,-10).
        Vector3 pos = new Vector3(0, -2, dis);
        Vector3 new_pos = transform.localPosition - pos;
        bool isLoop = true;
        while (isLoop)
        {
            // Lerping from the current position by a frame-time fraction gives an easing approach
            // that slows near the target, hence the 3-unit stop distance instead of exact arrival.
            transform.localPosition = Vector3.Lerp(transform.localPosition, new_pos, 1.0f * Time.smoothDeltaTime);

            if (Vector3.Distance(transform.localPosition, new_pos) < 3.0f)
            {
                isLoop = false;
            }
            yield return 0;
        }

        // The return leg uses twice the rate and a tighter 0.6 threshold, then the snap below
        // removes the remaining gap.
        isLoop = true;
        while (isLoop)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, old_pos, 2.0f * Time.smoothDeltaTime);

            if (Vector3.Distance(transform.localPosition, old_pos) < 0.6f)
            {
                isLoop = false;
            }
            yield return 0;
        }
        transform.localPosition = old_pos;

        yield return 0;
    }

    public void CamLerpLoop(GameObject obj, float duration)
    {
        mLerpTime = 0;
        mOriPos = MainPlayerController.Instance.transform.localPosition;
        StartCoroutine(CamLerpLoopCoroutine(obj, duration));
    }

    private IEnumerator CamLerpLoopCoroutine(GameObject obj, float time)
    {
        // Target lies nine tenths of the way from mOriPos to obj, e.g. origin 0 and obj at 10 give
        // 9.
        Vector3 targetPos = obj.transform.localPosition - (obj.transform.localPosition - mOriPos) / 10.0f;
			
        while(mLerpTime < time)
        {
            // First half of the duration moves out to targetPos and the second half moves back,
            // each half mapped to a 0..1 lerp factor.
            if (mLerpTime < time/2.0f)
            {
                transform.localPosition = Vector3.Lerp(mOriPos, targetPos, mLerpTime / (time / 2.0f));
            }
            else
            {
                transform.localPosition = Vector3.Lerp(targetPos, mOriPos, (mLerpTime - time / 2.0f) / (time / 2.0f));
            }
            mLerpTime += Time.smoothDeltaTime;
            yield return null;
        }
    }

    public void ActiveShake()
    {
        m_bShake = true;

        StartCoroutine(ShakeCamera());
    }

    IEnumerator ShakeCamera()
    {
        float count = 0;

        Vector3 pos = transform.localPosition;
        int step = 0;
        // count rises by about 1 per second, so the shake lasts roughly one second.
        while (count <= 1)
        {
            count += 1.0f * Time.smoothDeltaTime;

            Vector3 new_pos = pos;
            // step changes every 0.1 of count, and its parity alternates z by ±0.2 around the
            // start position, e.g. count 0.35 gives step 3, odd, so z − 0.2.
            step = (int)(count * 10);
            if (step % 2 == 0)
            {
                new_pos.z += 0.2f;
            }
            else
            {
                 new_pos.z -= 0.2f;
            }
            transform.localPosition = new_pos;
            yield return 0;
        }
        transform.localPosition = old_pos;
        m_bShake = false;
    }
}
