/*
 * On Start, moves the object by _movePosition over _time seconds with the chosen easing, and asks
 * iTween for a pingPong loop.
 */
using UnityEngine;

public class FraiseMove : MonoBehaviour
{
    public Vector3 _movePosition;
    public float _time;
    public iTween.EaseType _easeType;

    public FraiseMove()
    {
    }

    // Use this for initialization
    void Start()
    {
        iTween.MoveBy(gameObject,iTween.Hash("x",_movePosition.x,"y",_movePosition.y,"z",_movePosition.z,"time",_time,"LoopType","pingPong","easeType",_easeType));
    }
}
