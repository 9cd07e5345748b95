/*
 * Moves this camera along splines by coroutine. Opening travels out to 90 percent of openingSpline
 * during the first half of openingTime and back during the second half. TuJi runs to 99 percent of
 * tujiSpline over tujiTime, facing along the spline normal, and then calls
 * CameraPosition.SetCamDir(false).
 */
using UnityEngine;
using System.Collections;
using BehaviorDesigner.Runtime.Tasks;
[RequireComponent(typeof(Camera))]
public class BossCameraController : MonoBehaviour
{
    public static BossCameraController Instance;

    public Spline openingSpline;
    public Spline tujiSpline;
    public float openingTime;
    public float tujiTime;

    void Awake()
    {
        Instance = this;
    }

    [ContextMenu("Opening")]
    public void Opening()
    {
        StartCoroutine(OpeningCoroutine());
    }

    private IEnumerator OpeningCoroutine()
    {
        float t = 0f;
        while (t < openingTime)
        {
            if (t < openingTime / 2)
            {
                float l = (t / (openingTime / 2)) * openingSpline.Length * 0.9f;
                GetComponent<Camera>().transform.position = openingSpline.GetPositionAtLength(l);
            }
            else if(t > openingTime/2)
            {
                // Mirrors the outward path: with openingTime 4 at t = 3, l = (1 - 1/2) * Length *
                // 0.9 = 0.45 of Length. At exactly half the time neither branch moves the camera.
                float l = (1-(t-(openingTime/2))/(openingTime / 2)) * openingSpline.Length * 0.9f;
                GetComponent<Camera>().transform.position = openingSpline.GetPositionAtLength(l);
            }
            t += Time.smoothDeltaTime;
            yield return null;
        }
    }

    public void TuJi(BossState state)
    {
        StartCoroutine(TuJiCoroutine(state));
    }

    private IEnumerator TuJiCoroutine(BossState state)
    {
        // A non-positive duration is replaced with 2 seconds and kept in the field.
        if (tujiTime <= 0f) tujiTime = 2f;
        float t = 0;
        while (t < tujiTime)
        {
            if (t < tujiTime)
            {
                float l = (t / tujiTime) * tujiSpline.Length * 0.99f;
                GetComponent<Camera>().transform.position = tujiSpline.GetPostionByDistance(l);
                GetComponent<Camera>().transform.rotation = Quaternion.LookRotation(tujiSpline.GetNormalByDistance(l));
            }
            t += Time.smoothDeltaTime;
            yield return null;
        }
        CameraPosition.Instance.SetCamDir(false);
    }
}
