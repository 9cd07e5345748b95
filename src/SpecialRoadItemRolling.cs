/*
 * Moves a road item along a spline once the player comes within startRollingDistance. Start caches
 * the animation components and turns the speed into a per-step distance. Each FixedUpdate then
 * checks the start distance, looks up the spline once by name under the parent, and waits in a
 * coroutine until the spline has length. From then on it advances the item by one step each call,
 * and may hop once onto the player's current spline when it reaches an end. StopAllDis and
 * StopAllAng let outside code switch off the rotation and position updates separately.
 */
using UnityEngine;
using System.Collections;

public class SpecialRoadItemRolling : MonoBehaviour
{
    /// <summary>
    /// Enables the ItemFly newcomer-guide check; when false, IsNeedNewGuide returns false.
    /// </summary>
    public bool CanFly;

    /// <summary>
    /// Distance from the player's parent at which rolling starts; a value of 0 falls back to
    /// NewGuideDis in Start.
    /// </summary>
    public float startRollingDistance = 50;
    public float ItemMoveSpeed = 10;
    /// <summary>
    /// Distance moved along the spline per FixedUpdate call, set in Start.
    /// </summary>
    private float RealItemMoveSpeed;
    public enum ItemPos
    {
        NULL,
        left,
        middle,
        right
    }
    /// <summary>
    /// Left and right shift the item 3 units sideways from the spline; middle keeps it on the
    /// spline.
    /// </summary>
    public ItemPos itemPos = ItemPos.middle;

    public enum Direction
    {
        NULL,
        forward,
        back
    }
    /// <summary>
    /// Forward walks the spline toward distance 0, back walks it toward its Length.
    /// </summary>
    public Direction direction = Direction.forward;

    public string SplineName = "last/BezierSpline";

    public float NewGuideDis = 10;
    bool iSNeedNewGuide = false;

    bool bStartRolling = false;
    /// <summary>
    /// Current distance along itemspline; -1 until waitSpline sets it from the item's position.
    /// </summary>
    float dispos = -1;

    bool isTrigger = false;
    Animator m_animator;
    Animation _ani;

    Spline itemspline;
    /// <summary>
    /// True until getDis has looked up the spline once; the lookup is never retried.
    /// </summary>
    private bool get = true;

    /// <summary>
    /// Set by waitSpline; movement waits on this flag so that dispos holds a real distance.
    /// </summary>
    private bool WaitSpline = false;

    /// <summary>
    /// Allows a single switch to the player's spline; cleared the first time an end is reached.
    /// </summary>
    bool changespline = true;
    /// <summary>
    /// Cleared by StopAllDis; gates the rotation update in both move methods.
    /// </summary>
    private bool MoveDis = true;
    /// <summary>
    /// Cleared by StopAllAng; gates the position update in both move methods.
    /// </summary>
    private bool MoveAng = true;
    void Start()
    {
        m_animator = GetComponentInChildren<Animator>();
        _ani = GetComponentInChildren<Animation>();
        bStartRolling = false;
        WaitSpline = false;

        iSNeedNewGuide = IsNeedNewGuide();

        // Lets NewGuideDis act as the start threshold when no start distance is set.
        if (startRollingDistance == 0 && NewGuideDis != 0)
        {
            startRollingDistance = NewGuideDis;
        } 

        // Items start idle while the player sleeps: a legacy Animation is stopped, otherwise the
        // Animator is set to Sleep.
        if (MainPlayerController.Instance._isSleep)
        {
            if (_ani != null)
            {
                _ani.Stop();
            }
            else if (m_animator != null)
            {
                m_animator.SetBool("Walk", false);
                m_animator.SetBool("Sleep", true);
            }
        }
        // Movement runs in FixedUpdate, so speed is scaled to a per-step distance. A speed of 10
        // gives 0.2 units per step, which is 10 per second at a 0.02 s fixed step.
        RealItemMoveSpeed = ItemMoveSpeed * 0.02f;
    }
    /// <summary>
    /// Polls every 0.1 s until the spline reports a non-zero Length, then turns the nearest spline
    /// coefficient into a distance by multiplying it by Length.
    /// </summary>
    IEnumerator waitSpline()
    {
        while (itemspline.Length == 0)
        {
            yield return new WaitForSeconds(0.1f);
        } 
        dispos = itemspline.GetNearestSplineCoef(transform.position) * itemspline.Length;
        WaitSpline = true;
    }

    private void getDis()
    {
        if (get)
        {
            string s = "last/BezierSpline";
            s = SplineName;
            // SplineName is a path under the parent; if nothing is found, itemspline stays null
            // and the item never moves.
            if(transform.parent.Find(s) != null)
            {
                itemspline = transform.parent.Find(s).GetComponent<Spline>();
            }

            if (itemspline != null)
            {
                StartCoroutine(waitSpline());
            }
            
            get = false;
        }
    }
    void FixedUpdate()
    {
        // While the game is paused nothing advances, including the start-distance check.
        if (AdminTools.Instance.GetGameStatus() != GameStatus.Pause)
        {
            if (bStartRolling == false)
            {
                float DisFromPlayer = GetDis();
                // Once the threshold is crossed, rolling never switches off; movement begins on
                // the next FixedUpdate.
                if (DisFromPlayer < startRollingDistance)
                {
                    bStartRolling = true;
                }
            }
            else
            {
                // Runs at most once: within 6 units of the player, and only while the ItemFly
                // guide stage is unfinished.
                if ( iSNeedNewGuide && !NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.ItemFly) && GetDis() < 6 && CanFly)
                {
                    StartNewGuide();
                    iSNeedNewGuide = false;
                }

                // A zero speed returns here, so such items never animate or look up a spline.
                if (ItemMoveSpeed == 0) return;
                ManageAnimation();

                getDis();

                if (itemspline != null && WaitSpline)
                {
                    changeSpline();
                    // Movement halts while the child BoxCollider is missing or disabled, or while
                    // the player is dead; changeSpline above still runs.
                    if (GetComponentInChildren<BoxCollider>() != null && GetComponentInChildren<BoxCollider>().enabled && !MainPlayerController.Instance.IsMainPlayerStatusSet(MainPlayerStatus.DEAD))
                    {
                        if (direction == Direction.forward)
                        {
                            Moveforward();
                        }
                        else
                        {
                           MoveBack();
                        }
                    }
                }
            }
        }
    }
    void ManageAnimation() 
    {
        if(isTrigger == false && m_animator != null) 
        {
            m_animator.SetBool("Walk", true);
            isTrigger = true;
        }
    }

    void Moveforward()
    {
        if (MoveDis)
        {
            int a = 1;
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so each call turns about 2% of
            // the way toward the spline's orientation at a 0.02 s step.
            transform.rotation = Quaternion.Lerp(transform.rotation, itemspline.GetOrientationByDistance(dispos), a * Time.deltaTime);
        }
        if (MoveAng)
        {
            // dispos is decreased before the lookup, so the item steps toward the start of the
            // spline; the sideways offset below uses the rotation just updated.
            transform.position = itemspline.GetPostionByDistance(dispos -= RealItemMoveSpeed);

            //随着 ItemPos 的位置不同，朝左侧或右侧产生的偏移也不同
            if (itemPos == ItemPos.right)
            {
                transform.position += transform.right * 3f;
            }
            if (itemPos == ItemPos.left)
            {
                transform.position -= transform.right * 3f;
            }
        }
    }

    void MoveBack()
    {
        if (MoveDis)
        {
            int a = 1;
            transform.rotation = Quaternion.Lerp(transform.rotation, itemspline.GetOrientationByDistance(dispos), a * Time.deltaTime);
        }
        if (MoveAng)
        {
            // dispos grows here, so the item steps toward the end of the spline.
            transform.position = itemspline.GetPostionByDistance(dispos += RealItemMoveSpeed);

            //随着 ItemPos 的位置不同，朝左侧或右侧产生的偏移也不同
            if (itemPos == ItemPos.right)
            {
                transform.position += transform.right * 3f;
            }
            if (itemPos == ItemPos.left)
            {
                transform.position -= transform.right * 3f;
            }
        }
    }

    /// <summary>
    /// Fires at most once per item: the first time a forward item reaches distance 0, or a backward
    /// item reaches Length. If the item is on another spline than the player, it moves to the
    /// player's spline and continues from the point nearest its current position. Forward items
    /// compare splines by their grandparent names, backward items by the Spline references.
    /// </summary>
    void changeSpline()
    {
        //为特殊地图不启用
        if (ScenePath.Instance.mSpecialRoad)
        {
            // On special roads, switching is turned off for good, not just skipped for this step.
            changespline = false;
            return;
        }

        //item正向移动时
        if (direction == Direction.forward)
        {
            if (dispos <= 0 && changespline)
            {
                changespline = false;
                //如果当前玩家线与道具所在线不同，则改变
                if ((itemspline.transform.parent.parent).name != (ScenePath.Instance.currentPlayerSpline).transform.parent.parent.name)
                {
                    //设置为玩家当前线和距离
                    itemspline = ScenePath.Instance.currentPlayerSpline;
                    dispos = itemspline.GetNearestSplineCoef(transform.position) * itemspline.Length;
                }
            }
            return;
        }

        //item反向移动时
        if (direction == Direction.back)
        {
            if (dispos >= itemspline.Length && changespline)
            {
                changespline = false;
                //如果当前玩家线与道具所在线不同，则改变
                if (itemspline != ScenePath.Instance.currentPlayerSpline)
                {
                    //设置为玩家当前线和距离
                    itemspline = ScenePath.Instance.currentPlayerSpline;
                    dispos = itemspline.GetNearestSplineCoef(transform.position) * itemspline.Length;
                }
            }
            return;
        }
    }
    /// <summary>
    /// A legacy Animation takes priority; the Animator is used only when no Animation exists.
    /// </summary>
    void setDynamicItemStop()
    {
        if (_ani)
        {
            _ani.Stop();
        }
        else if (m_animator)
        {
            m_animator.SetBool("Walk", false);
            m_animator.SetBool("Sleep", true);
        }
        Debug.Log("setDynamicItemStop");
    }
    void setDynamicItemPlay()
    {
        if (_ani)
        {
            _ani.Play();
        }
        else if (m_animator)
        {
            m_animator.SetBool("Sleep", false);
            m_animator.SetBool("Walk", true);
        }
        
        Debug.Log("setDynamicItemPlay");
    }
    /// <summary>
    /// Freezes the rotation update for good; nothing in this class sets MoveDis back to true.
    /// </summary>
    public void StopAllDis()
    {
        MoveDis = false;
    }
    public void StopAllAng()
    {
        MoveAng = false;
    }
    void StartNewGuide()
    {
    }

    /// <summary>
    /// False for items that cannot fly; otherwise true while the ItemFly guide stage has not ended.
    /// </summary>
    bool IsNeedNewGuide()
    {   
        if (!CanFly)
            return CanFly;
        return !NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.ItemFly);
    }

    /// <summary>
    /// Measured from the player's parent transform, not from the player object itself.
    /// </summary>
    float GetDis() //获取物体距离
    {
        Vector3 pos = MainPlayerController.Instance.transform.parent.transform.position;
        float Dis= Vector3.Distance(pos, this.transform.position);
        if (Dis <= 0)
            Dis = -Dis;
        return Dis;
    }
}
