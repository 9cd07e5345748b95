/*
 * Moves the attached camera for a while to a given local position and rotation with iTween, holds
 * it there, then tweens it back to the pose it had before. MoveCameraToRelativePosition only
 * starts the coroutine that does the work, and Awake publishes the component as Instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraEffect: MonoBehaviour 
{
    
    static public CameraEffect Instance;
    public GameObject target;
    private Vector3 mInitialCameraLocalPos = new Vector3();
    private Vector3 mInitialCameraLocalRot = new Vector3();
   
    public void Awake()
    {
        Instance = this;
    }

    public void MoveCameraToRelativePosition(Vector3 relativePos, Vector3 relativeRot, float duration, float transitionTime)
    {
        StartCoroutine(MoveCameraToRelativePositionCoroutine(relativePos, relativeRot, duration, transitionTime));
    }
    
    /// <summary>
    /// The timeline runs transition in, hold, then transition out; with transitionTime 0.5 and
    /// duration 2, the return starts at 2.5 s and ends at 3 s. A call made while another is running
    /// saves the camera's pose at that moment as the one to return to.
    /// </summary>
    IEnumerator MoveCameraToRelativePositionCoroutine(Vector3 relativePos, Vector3 relativeRot, float duration, float transitionTime)
    {
        mInitialCameraLocalPos = GetComponent<Camera>().transform.localPosition;
        // Kept as Euler angles because iTween's "rotation" key takes a Vector3.
        mInitialCameraLocalRot = GetComponent<Camera>().transform.localRotation.eulerAngles;

        iTween.MoveTo(GetComponent<Camera>().gameObject, iTween.Hash("position", relativePos, "time", transitionTime, "islocal", true));
        iTween.RotateTo(GetComponent<Camera>().gameObject, iTween.Hash("rotation", relativeRot, "time", transitionTime, "islocal", true));

        yield return new WaitForSeconds(transitionTime + duration);

        iTween.MoveTo(GetComponent<Camera>().gameObject, iTween.Hash("position", mInitialCameraLocalPos, "time", transitionTime, "islocal", true));
        iTween.RotateTo(GetComponent<Camera>().gameObject, iTween.Hash("rotation", mInitialCameraLocalRot, "time", transitionTime, "islocal", true));
    }
}
