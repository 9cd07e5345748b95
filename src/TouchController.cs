/*
 * Turns either keyboard presses or a mouse drag into DirectionInput values queued in results, at
 * most one per press, for other code to dequeue. Update picks the source each frame from
 * isKeyInput. Both paths pass every result through ResultEnqueue, which drops directions whose bit
 * is set in the lock mask and fires a one-shot callback on the first accepted one. The lock
 * methods and the callback are set from outside through the static Instance. touchStatus gates
 * each press, so once a direction is emitted no more are produced until a new press starts.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TouchController : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake; if more than one instance exists, the last to wake wins.
    /// </summary>
    public static TouchController Instance;

    /// <summary>
    /// Created in Start, so it is null before then; this class only enqueues, and consumers
    /// dequeue.
    /// </summary>
    public Queue<DirectionInput> results;
    /// <summary>
    /// One-shot callback set by OnlyThisUnlock; ResultEnqueue invokes it and then clears it on the
    /// next accepted direction.
    /// </summary>
    TouchCB TouchFunc;

    // 记录上次输入
    DirectionInput lastInput;
    /// <summary>
    /// 二进制控制输入区
    /// 1.禁用后面  2.禁用右边  3.禁用上面  4.禁用左边  5.禁用下面 6.禁用湿滑
    /// </summary>
    int mLockDirection;

    /// <summary>
    /// Directions are produced only while Touching; each emitted one switches it to TouchEnd until
    /// a new key press or mouse press.
    /// </summary>
    public TouchStatus touchStatus;
    public bool isKeyInput;

    /// <summary>
    /// Mouse-drag anchor, set on press and moved to the pointer after each emitted direction.
    /// </summary>
    Vector3 _currentPos;

    void ResultEnqueue(DirectionInput res)
    {
        // A direction is accepted only when its own bit is 0. For example, with mask 5 (bits 0 and
        // 2), enum value 1 gives 5>>1=2, 2%2=0, so it is queued, while value 2 gives 1 and is
        // dropped.
        if ((mLockDirection >> (int)res) % 2 == 0)
        {
            results.Enqueue(res);
            if (TouchFunc != null)
            {
                TouchFunc();
                TouchFunc = null;
            }
        }
    }

    /// <summary>
    /// 设置锁定方向
    /// </summary>
    /// <param name="res"></param>
    public void SetDirectionLock(DirectionInput res)
    {
        // The bit test keeps repeated calls idempotent; adding 1<<n twice would carry into the
        // next bit instead of leaving it set.
        if ((mLockDirection >> (int)res) % 2 == 0)
            mLockDirection += (1 << (int)res);
    }

    /// <summary>
    /// 仅当前方向操作有效
    /// </summary>
    /// <param name="res">使用的方向</param>
    public void OnlyThisUnlock(DirectionInput res, TouchCB func)
    {
        // Sets bits 0–5 and then clears the one for res; for example, enum value 2 gives 63-4=59,
        // so only that direction passes. A null func keeps any pending callback.
        mLockDirection = (1 << 6) - 1 - (1 << (int)res);

        if (func != null)
            TouchFunc = func;
    }

    /// <summary>
    /// 锁定所有方向
    /// </summary>
    public void SetAllLock()
    {
        // 63 covers only bits 0–5, so a direction with enum value 6 or higher is not blocked by
        // this mask.
        mLockDirection = (1 << 6) - 1;
    }

    /// <summary>
    /// 清除禁用方向
    /// </summary>
    public void ClearDirectionLock()
    {
        mLockDirection = 0;
    }

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        touchStatus = TouchStatus.NotTouch;
        results = new Queue<DirectionInput>();
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    // Update is called once per frame
    void Update ()
    {
        if (isKeyInput)
            KeyInput();
        else
            DirectionAngleInput();
    }

    void KeyInput()
    {
        // Releasing S is handled before the press check, so STOPSLIDE is queued even when no press
        // is active.
        if (Input.GetKeyUp(KeyCode.S))
        {
            ResultEnqueue(DirectionInput.STOPSLIDE);
            touchStatus = TouchStatus.TouchEnd;
        }

        // If the same frame also released S, this overrides the TouchEnd just set.
        if (Input.anyKeyDown)
            touchStatus = TouchStatus.Touching;

        // Keys are tested in the order A, D, W, then S. A, D and W use GetKey, so a key already
        // held counts when any other key goes down, while S needs its own down event this frame.
        // Within this class, only this keyboard path records actions.
        if (touchStatus == TouchStatus.Touching)
        {
            if (Input.GetKey(KeyCode.A))
            {
                ResultEnqueue(DirectionInput.Left);
                RecordAction("Left");
                touchStatus = TouchStatus.TouchEnd;
            }
            else if (Input.GetKey(KeyCode.D))
            {
                ResultEnqueue(DirectionInput.Right);
                RecordAction("Right");
                touchStatus = TouchStatus.TouchEnd;
            }
            else if (Input.GetKey(KeyCode.W))
            {
                ResultEnqueue(DirectionInput.Up);
                RecordAction("Up");
                touchStatus = TouchStatus.TouchEnd;
            }
            else if (Input.GetKeyDown(KeyCode.S))
            {
                ResultEnqueue(DirectionInput.SLIDE);
                RecordAction("Slide");
                touchStatus = TouchStatus.TouchEnd;
            }
            else
            {
                // An unmapped key still ends the press, so a held A, D or W will not fire again
                // until the next key down.
                touchStatus = TouchStatus.TouchEnd;
            }
        }
    }

    void DirectionAngleInput() // 计算方向角度式输入
    {
        if (Input.GetMouseButtonDown(0))
        {
            _currentPos = Input.mousePosition;
            touchStatus = TouchStatus.Touching;
        }
        if (Input.GetMouseButton(0) && touchStatus == TouchStatus.Touching)
        {
            float angle = CalculateAngle.GetAngle(_currentPos, Input.mousePosition);

            // The horizontal test runs first with a 20-pixel threshold, so any drag with |dx| over
            // 20 goes through these two branches whatever dy is. For example, dx=10, dy=25 skips
            // both and lands in the upward branch.
            if (Input.mousePosition.x - _currentPos.x > 20)              // 右
            {
                // Angle strictly inside ±45 gives Right, 45 and above gives Up, and -45 and below
                // gives SLIDE; the left branch swaps which sign gives Up and which gives SLIDE.
                if (angle < 45 && angle > -45)
                {
                    ResultEnqueue(DirectionInput.Right);
                    _currentPos = Input.mousePosition;
                    touchStatus = TouchStatus.TouchEnd;
                }
                else if (angle >= 45)
                {
                    ResultEnqueue(DirectionInput.Up);
                    _currentPos = Input.mousePosition;
                    touchStatus = TouchStatus.TouchEnd;
                }
                else if (angle <= -45)
                {
                    ResultEnqueue(DirectionInput.SLIDE);
                    _currentPos = Input.mousePosition;
                    touchStatus = TouchStatus.TouchEnd;
                }
            }
            else if (Input.mousePosition.x - _currentPos.x < -20)              // 左
            {
                if (angle < 45 && angle > -45)
                {
                    ResultEnqueue(DirectionInput.Left);
                    _currentPos = Input.mousePosition;
                    touchStatus = TouchStatus.TouchEnd;
                }
                else if (angle >= 45)
                {
                    ResultEnqueue(DirectionInput.SLIDE);
                    _currentPos = Input.mousePosition;
                    touchStatus = TouchStatus.TouchEnd;
                }
                else if (angle <= -45)
                {
                    ResultEnqueue(DirectionInput.Up);
                    _currentPos = Input.mousePosition;
                    touchStatus = TouchStatus.TouchEnd;
                }
            }
            else if (Input.mousePosition.y - _currentPos.y > 20)              // 上
            {
                // When dx is exactly 0 neither side matches, so nothing is emitted and the press
                // stays Touching, to be re-tested next frame from the same anchor.
                if (Input.mousePosition.x - _currentPos.x > 0)      // 在右
                {
                    if (angle > 45 && angle <= 90)
                    {
                        ResultEnqueue(DirectionInput.Up);
                        _currentPos = Input.mousePosition;
                        touchStatus = TouchStatus.TouchEnd;
                    }
                    else if (angle <= 45 && angle >= -45)
                    {
                        ResultEnqueue(DirectionInput.Right);
                        _currentPos = Input.mousePosition;
                        touchStatus = TouchStatus.TouchEnd;
                    }
                }
                else if (Input.mousePosition.x - _currentPos.x < 0)      // 在左
                {
                    // Angles below -89 match neither case, which likewise leaves the press open.
                    if (angle < -45 && angle >= -89)
                    {
                        ResultEnqueue(DirectionInput.Up);
                        _currentPos = Input.mousePosition;
                        touchStatus = TouchStatus.TouchEnd;
                    }
                    else if (angle >= -45)
                    {
                        ResultEnqueue(DirectionInput.Left);
                        _currentPos = Input.mousePosition;
                        touchStatus = TouchStatus.TouchEnd;
                    }
                }
            }
            else if (Input.mousePosition.y - _currentPos.y < -20)              // 下
            {
                if (Input.mousePosition.x - _currentPos.x > 0)      // 在右
                {
                    if (angle > -89 && angle < -45)
                    {
                        ResultEnqueue(DirectionInput.SLIDE);
                        _currentPos = Input.mousePosition;
                        touchStatus = TouchStatus.TouchEnd;
                    }
                    else if (angle >= -45)
                    {
                        ResultEnqueue(DirectionInput.Right);
                        _currentPos = Input.mousePosition;
                        touchStatus = TouchStatus.TouchEnd;
                    }
                }
                else if (Input.mousePosition.x - _currentPos.x < 0)      // 在左
                {
                    // Angles of 89 or above match nothing here and leave the press open.
                    if (angle > 45 && angle < 89)
                    {
                        ResultEnqueue(DirectionInput.SLIDE);
                        _currentPos = Input.mousePosition;
                        touchStatus = TouchStatus.TouchEnd;
                    }
                    else if (angle <= 45)
                    {
                        ResultEnqueue(DirectionInput.Left);
                        _currentPos = Input.mousePosition;
                        touchStatus = TouchStatus.TouchEnd;
                    }
                }
            }

        }
        // A press released before crossing any 20-pixel threshold emits nothing.
        if (Input.GetMouseButtonUp(0))
        {
            touchStatus = TouchStatus.NotTouch;
            lastInput = DirectionInput.Null;
        }
    }

    // 记录玩家操作
    public void RecordAction(string actionStatus)
    {
        // Counts are kept in the shared GameMessageMgr map, keyed by name. A name's first call
        // stores 1 and each later call adds 1, so three "Left" presses leave 3.
        if (!GameMessageMgr.Instance.playerActionMap.ContainsKey(actionStatus))
            GameMessageMgr.Instance.playerActionMap.Add(actionStatus, 1);
        else
            GameMessageMgr.Instance.playerActionMap[actionStatus] += 1;
    }
}
