/*
 * Keeps the camera behind and above a target, easing x and y toward it in every late frame at a
 * fixed pitch, and can run a short random shake that pauses following. ActiveShake sets the shake
 * flag before it starts the coroutine, and the coroutine clears the flag when it ends, so
 * LateUpdate and the shake never move the camera in the same frame. Reset snaps the camera to a
 * pose built from the origin and also clears the flag.
 */
using UnityEngine;
using System.Collections;

public class CameraFollow : MonoBehaviour
{
    public float angle = 15;
    public float distance = -4;
    public float height = 2.5f;
    public Transform target;
    private Vector3 posCamera;
    private Vector3 angleCam;
    private bool shake = false;
    /// <summary>
    /// Set in Start, so it stays null until this component has started, and the last instance to
    /// start wins.
    /// </summary>
    public static CameraFollow instace;
    // Use this for initialization  
    void Start()
    {
        instace = this;
    }

    // Update is called once per frame  
    void LateUpdate()
    {
        if (target != null)
        {
            // Following happens only while the target's z is zero or more and no shake is running;
            // otherwise the camera keeps its last pose.
            if (target.position.z >= 0)
            {
                if (!shake)
                {
                    // The factor 5 * deltaTime is about 0.083 at 60 frames per second, so x and y
                    // close roughly 8 percent of the gap each frame.
                    posCamera.x = Mathf.Lerp(posCamera.x, target.position.x, 5 * Time.deltaTime);
                    posCamera.y = Mathf.Lerp(posCamera.y, target.position.y + height, 5 * Time.deltaTime);
                    // Here t is 5 with no deltaTime; Mathf.Lerp clamps t to 1, so z lands exactly
                    // on target z plus distance every frame.
                    posCamera.z = Mathf.Lerp(posCamera.z, target.position.z + distance, 5);

                    transform.position = posCamera;
                    angleCam.x = angle;
                    angleCam.y = Mathf.Lerp(angleCam.y, 0, 1 * Time.deltaTime);
                    angleCam.z = transform.eulerAngles.z;
                    transform.eulerAngles = angleCam;
                }
            }
        }
    }

    public void Reset()
    {
        shake = false;
        // Both vectors are zero, so with the default values the camera goes to (0, 2.5, -4) with a
        // 15 degree pitch.
        Vector3 dir = Vector3.zero;
        Vector3 des = Vector3.zero;
        posCamera.x = dir.x + des.x;
        posCamera.y = dir.y + height;
        posCamera.z = dir.z + distance;

        transform.position = posCamera;
        angleCam.x = angle;
        angleCam.y = transform.eulerAngles.y;
        angleCam.z = transform.eulerAngles.z;

        transform.eulerAngles = angleCam;
    }

    public void ActiveShake()
    {
        shake = true;
        StartCoroutine(ShakeCamera());
    }

    IEnumerator ShakeCamera()
    {
        float count = 0.0f;
        Vector3 pos = Vector3.zero;
        while (count <= 0.2f)
        {
            // count grows by smoothed frame time, so the shake lasts about 0.2 seconds whatever
            // the frame rate.
            count += 1.0f * Time.smoothDeltaTime;
            // x jitters from the current position each frame, so its offsets add up over the
            // shake, while y and z are rebuilt from the target.
            pos.x = transform.position.x + UnityEngine.Random.Range(-0.05f, 0.05f);
            pos.y = target.position.y + height + UnityEngine.Random.Range(-0.05f, 0.05f);
            pos.z = target.position.z + distance;
            transform.position = pos;
            yield return 0;
        }
        // posCamera keeps its x, y and z are aimed at the target again, and the flag is cleared
        // last so LateUpdate resumes from this pose.
        transform.position = posCamera;
        posCamera.x = transform.position.x;
        posCamera.y = target.position.y + height;
        posCamera.z = target.position.z + distance;
        transform.position = posCamera;
        angleCam.x = angle;
        angleCam.y = transform.eulerAngles.y;
        angleCam.z = transform.eulerAngles.z;
        transform.eulerAngles = angleCam;
        shake = false;
    }
}
