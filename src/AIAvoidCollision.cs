using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#if UNITY_EDITOR
using UnityEditor;
#endif  

public class AIAvoidCollision : AIAvoidCollisionBase
{
    private LineRenderer mLineRendererL;
    private LineRenderer mLineRendererM;
    private LineRenderer mLineRendererR;

    public static void ObstacleEnqueue(int obs)
    {

    }

    private static Queue<int> mObstacleQueue = new Queue<int>();
    public RoadPosition mRoadPos;
    private Queue<AIOpCommand> mAIOpQueue = new Queue<AIOpCommand>();
 
	private MoveToAction mAIPlayerMoveTo;
    private JumpAction mAIPlayerJump;
    private FreeFallAction mAIPlayerFreeFall;

    private float mChangeRoadProbability;
    private bool mIsOnBroad;

    private float mRoadGap = 3f;
    private float mRayLength = 30f;
    private float mSafetyLength = 8f;

    private RaycastHit[] hit = new RaycastHit[5];

    private HashSet<Transform> mIgnoredObstacles = new HashSet<Transform>();
    
    void Awake()
    {
        mRoadPos = RoadPosition.Middle;
        mAIActionStatus = AIActionStatus.RUN;
    }

    public override void UpdateLogic(GameObject go)
    {
        base.UpdateLogic(go);

        mIgnoredObstacles.Clear();

        mAIPlayerMoveTo = mAIRoadPos.gameObject.AddOrGetComponent<MoveToAction>();
        mAIPlayerJump = mAIPlayer.gameObject.AddOrGetComponent<JumpAction>();
        mAIPlayerFreeFall = mAIPlayer.gameObject.AddOrGetComponent<FreeFallAction>();

        StartCoroutine(UpdateCoroutine());
    }

    private bool IsObstacle(Transform trans)
    {
        Item item = trans.GetComponent<Item>();
        if (item != null && item.typeItem >= Item.TypeItem.Obstacle)
        {
            return true;
        }

        return false;
    }

    private bool IsCanMoveLeft()
    {
        int roadIdx = (int)mRoadPos;
    
        Vector3 startRay;
        Transform aiTransform = mAIPlayer.transform;
 
        if (mRoadPos == RoadPosition.Middle)
        {
            startRay = new Vector3(0, 1.5f, 0f) + mAIRoadPos.transform.position;
        }
        else
        {
            startRay = hit[roadIdx].point;
        }

        Ray ray = new Ray(startRay, -aiTransform.right);
        
        if (Physics.Raycast(ray, out hit[3], 10f, mMask.value))
        {
            if (!IsObstacle(hit[3].transform))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        return true;
    }

    private bool IsCanMoveRight()
    {
        int roadIdx = (int)mRoadPos;

        Vector3 startRay;
        Transform aiTransform = mAIPlayer.transform;

        if (mRoadPos == RoadPosition.Middle)
        {
            startRay = new Vector3(0, 1.5f, 0f) + mAIRoadPos.transform.position;
        }
        else
        {
            startRay = hit[roadIdx].point;
        }

        Ray ray = new Ray(startRay, aiTransform.right);

        if (Physics.Raycast(ray, out hit[4], 10f, mMask.value))
        {
            if (!IsObstacle(hit[4].transform))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        return true;
    }

    public Vector3 AIPlayerRayPos
    {
        get
        {
            return mAIPlayer.transform.position + new Vector3(0, 5f, 0);
        }
    }

    public void AIPlayerRaycast()
    {       
        Transform aiTransform = mAIPlayer.transform;
        Vector3 direction = -aiTransform.up;

        Ray ray = new Ray(AIPlayerRayPos, direction);

        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo, 10f, mMask.value))
        {
            Vector3 offsetVector;
            GameObject collisionGo = hitInfo.transform.gameObject;
            Item item = collisionGo.GetComponent<Item>();
            if (item)
            {                
                mIsOnBroad = true;
                if (item.typeItem == Item.TypeItem.Broad3)
                {
                    offsetVector = AIPlayerRayPos - hitInfo.point - new Vector3(0, 5f, 0);
                    if (offsetVector.y < 0f)
                    {
                        if (aiTransform.localPosition.y > 0.5f)
                        {
                            aiTransform.localPosition -= offsetVector;
                        }
                    }
                }
                else if (item.typeItem == Item.TypeItem.Broad4)
                {
                    offsetVector = AIPlayerRayPos - hitInfo.point - new Vector3(0, 5f, 0);
                    if (offsetVector.y < 0f)
                    {
                        aiTransform.localPosition -= offsetVector;
                    }
                }
                else if (item.typeItem == Item.TypeItem.SpeedUpStage)
                {
                    offsetVector = AIPlayerRayPos - hitInfo.point - new Vector3(0, 5f, 0);
                    if (offsetVector.y < 0f)
                    {
                        aiTransform.localPosition -= offsetVector;
                    }
                }
            }
            else
            {
                mIsOnBroad = false;
            }
        }
        else
        {
            if (mIsOnBroad)
            {
                mIsOnBroad = false;
                mAIPlayerFreeFall.Fall();
            }
        }
    }
    
    public void AvoidCollisionRaycast()
    {
        if (mIsOnBroad)
        {
            return;
        }

        Transform aiTransform = mAIPlayer.transform;
        Vector3 direction = aiTransform.forward;

        Vector3 leftOrigin = -3f * aiTransform.right + new Vector3(0, 1f, 0) + transform.position;
        Vector3 middleOrigin = new Vector3(0, 1f, 0) + transform.position;
        Vector3 rightOrigin = 3f * aiTransform.right + new Vector3(0, 1f, 0) + transform.position;

        Ray leftRay = new Ray(leftOrigin, direction);
        Ray middleRay = new Ray(middleOrigin, direction);
        Ray rightRay = new Ray(rightOrigin, direction);

        Ray[] rayArray = new Ray[] { leftRay, middleRay, rightRay };

        float distanceObstacle = 1000f;
        Item item = null;

        int roadIdx = (int)mRoadPos;
        if (Physics.Raycast(rayArray[roadIdx], out hit[roadIdx], mRayLength, mMask.value))
        {
            item = hit[roadIdx].transform.GetComponent<Item>();

            if (item != null && !mIgnoredObstacles.Contains(item.transform) && item.typeItem >= Item.TypeItem.Obstacle)
            {
                distanceObstacle = (hit[roadIdx].point - middleOrigin).magnitude;
            }
        }
        
        if (distanceObstacle < mSafetyLength)
        {
            mIgnoredObstacles.Add(item.transform);

            bool isChangeRoad = false;

            if (item.IsOnlyChangeRoad() || Random.Range(0f, 1f) < mChangeRoadProbability)
            {
                isChangeRoad = true;
            }

            if (isChangeRoad)
            {
                int queued = mAIOpQueue.Count;
                Vector3 startRay = new Vector3(0, 1.5f, 0f) + mAIRoadPos.transform.position;
                switch (mRoadPos)
                {
                    case RoadPosition.Left:
                        if (IsCanMoveRight())
                        {
                            mAIOpQueue.Enqueue(AIOpCommand.TURN_RIGHT);
                        }
                        break;
                    case RoadPosition.Middle:
                        if (Random.Range(0f, 1f) < 0.5 && IsCanMoveLeft() && IsCanMoveRight())
                        {
                            mAIOpQueue.Enqueue(AIOpCommand.TURN_LEFT);
                        }
                        else
                        {
                            if (IsCanMoveRight())
                            {
                                mAIOpQueue.Enqueue(AIOpCommand.TURN_RIGHT);
                            }
                        }
                        break;
                    case RoadPosition.Right:
                        if (IsCanMoveLeft())
                        {
                            mAIOpQueue.Enqueue(AIOpCommand.TURN_LEFT);
                        }
                        break;
                    default:
                        break;
                }
                isChangeRoad = mAIOpQueue.Count > queued;    // the side is blocked: jump or slide instead
            }

            if (!isChangeRoad)
            {
                if (item.slide)
                {
                    mAIOpQueue.Enqueue(AIOpCommand.SLIDE);
                }
                else if (item.jump)
                {
                    mAIOpQueue.Enqueue(AIOpCommand.JUMP);
                }
            }            
        }
    }

    private void ChangeRoadPosToLeft()
    {
        Debug.Log("Left");
        mAIPlayerMoveTo.MoveToWithTime(new Vector3(-mRoadGap, 0f, 0f), 0.05f, SetRoadPosLeft);
    }

    private void ChangeRoadPosToMiddle()
    {
        Debug.Log("Middle");
        mAIPlayerMoveTo.MoveToWithTime(new Vector3(0f, 0f, 0f), 0.05f, SetRoadPosMiddle);
    }

    private void ChangeRoadPosToRight()
    {
        Debug.Log("Right");
        mAIPlayerMoveTo.MoveToWithTime(new Vector3(mRoadGap, 0f, 0f), 0.05f, SetRoadPosRight);
    }

    private void SetRoadPosLeft()
    {
        mRoadPos = RoadPosition.Left;
    }

    private void SetRoadPosMiddle()
    {
        mRoadPos = RoadPosition.Middle;
    }

    private void SetRoadPosRight()
    {
        mRoadPos = RoadPosition.Right;
    }

    public void ProcessOpCommmand()
    {
        if (mAIOpQueue.Count > 0)
        {
            AIOpCommand cmd = mAIOpQueue.Dequeue();

            switch (cmd)
            {
                case AIOpCommand.TURN_LEFT:
                    switch (mRoadPos)
                    {
                        case RoadPosition.Middle:
                            ChangeRoadPosToLeft();
                            break;
                        case RoadPosition.Right:
                            ChangeRoadPosToMiddle();
                            break;
                    }
                    break;
                case AIOpCommand.TURN_RIGHT:
                    switch (mRoadPos)
                    {
                        case RoadPosition.Middle:
                            ChangeRoadPosToRight();
                            break;
                        case RoadPosition.Left:
                            ChangeRoadPosToMiddle();
                            break;
                    }
                    break;
                case AIOpCommand.JUMP:
                    Debug.Log("JUMP");
                    mAIPlayerJump.Jump(3.5f, 0.5f);
                    break;
                case AIOpCommand.SLIDE:
                    Debug.Log("SLIDE");
					mAiAnimationController.PlaySlide();
                    break;
                default:
                    break;
            }
        }
    }

    private IEnumerator UpdateCoroutine()
    {
        while (true)
        {
            AIPlayerRaycast();
            AvoidCollisionRaycast();
            ProcessOpCommmand();

            yield return null;
        }
    }
}
