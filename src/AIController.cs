/*
 * Moves this object along a chain of spline nodes taken from ScenePath. Each frame it advances by
 * WalkSpeed times the frame time and carries any overshoot onto the next node's spline. Reset must
 * run first, because Update does nothing while no node is set. WalkSpeed is raised to FastSpeed at
 * start and while a collider named "Player" stays in the trigger, and RevertSpeed sets it back to
 * NormalSpeed after SpeedingTime seconds.
 */
using UnityEngine;
using System.Collections;

public class AIController : MonoBehaviour
{
	public int mMaxScore;		

	public float FastSpeed=50;
    [HideInInspector]
    public float WalkSpeed = 30;
    public float NormalSpeed = 30;

	public float SpeedingTime =2;
	
	[HideInInspector]
	public float mTotalPlayerRunDistance;
	
	[HideInInspector]
	public RoadPosition mRoadPos;
	
	
    public static AIController Instance;

    public float mMaxDistance = 20.0f;
    public float DisInterval=5.0f;

    private path_node_t AIPlayerSplineNode = null;
    private Spline AIPlayerSpline = null;

    /// <summary>
    /// Distance along the current node's spline only; it restarts from the overshoot whenever a
    /// node boundary is crossed.
    /// </summary>
    private float mPlayerCurrentNodeDistance = 0.0f;

    void Awake()
    {
        Instance = this;
    }



    void Start()
    {
        Speeding();
		StartCoroutine("RevertSpeed");
    }

    public void Reset()
    {
        AIPlayerSplineNode = ScenePath.Instance.GetCurrentNode();
        // The spline is chosen with the lane held at this moment, before SetRightPosition switches
        // mRoadPos to Right.
        setCurrentPlayerSpline();

        SetRightPosition();
    }
	
	void Speeding()
	{
		WalkSpeed = FastSpeed;
	}

    public void SetAheadPosition()
    {
    }

    public void SetRightPosition()
    {
        GetComponentInChildren<AIAnimatorController>().SetRight();
        mRoadPos = RoadPosition.Right;
		transform.position = AIPlayerSpline.GetPostionByDistance(mPlayerCurrentNodeDistance);
		transform.rotation = AIPlayerSpline.GetOrientationByDistance(mPlayerCurrentNodeDistance);
    }

    void Update()
    {
		if(AIPlayerSplineNode == null)
        {
			return;
		}
        float add = WalkSpeed* Time.deltaTime;
        mPlayerCurrentNodeDistance += add;
		// Example: with spline length 10, distance 9 and add 2, the distance becomes 11, so the
		// next node starts at distance 1.
		if(mPlayerCurrentNodeDistance >= AIPlayerSpline.Length)
        {
			float offsetDistance = mPlayerCurrentNodeDistance-AIPlayerSpline.Length;
			
            AIPlayerSplineNode = AIPlayerSplineNode.nextObj;
	
			// With no next node the field stays null, so every later Update returns at the first
			// check and the object stops moving.
			if(AIPlayerSplineNode == null)
            {
				Debug.Log("AIPlayerSplineNode is null");
            }
            else
            {
				mPlayerCurrentNodeDistance = offsetDistance;
				

				setCurrentPlayerSpline();
				
				mTotalPlayerRunDistance += add;
				//position
				transform.position = AIPlayerSpline.GetPostionByDistance(mPlayerCurrentNodeDistance);
					
				//rotation
				transform.rotation = AIPlayerSpline.GetOrientationByDistance(mPlayerCurrentNodeDistance);
            }
        }
        else
        {
			mTotalPlayerRunDistance += add;
			//position
			transform.position = AIPlayerSpline.GetPostionByDistance(mPlayerCurrentNodeDistance);
				
			//rotation
			transform.rotation = AIPlayerSpline.GetOrientationByDistance(mPlayerCurrentNodeDistance);
        }

        // While the player's total is ahead of the AI's, each frame starts another RevertSpeed, so
        // WalkSpeed drops to NormalSpeed SpeedingTime seconds later.
        if (ScenePath.Instance.TotalPlayerRunDistance > mTotalPlayerRunDistance)
        {
			StartCoroutine("RevertSpeed");
        }

    }

    void ChangeAfterEndLine()
    {
    }

    void OnTriggerStay(Collider other)
    {
        if (other.name == "Player")
        {
            Speeding();
			StartCoroutine("RevertSpeed");
        }
    }

	IEnumerator RevertSpeed()
	{
		yield return new WaitForSeconds(SpeedingTime);
        WalkSpeed = NormalSpeed;
		
	}

    void setCurrentPlayerSpline()
    {
       
        //AIPlayerSpline
        if (mRoadPos == RoadPosition.Left)
        {
            if (AIPlayerSplineNode.type == MAP_NODE_TYPE.MNT_CHA)
            {
                AIPlayerSpline = AIPlayerSplineNode.splineCha;
            }
        }
        else
        {
            AIPlayerSpline = AIPlayerSplineNode.spline;
        }
		  
    }

    public void changeRole(int id, float maxDistance, int maxScore)
    {
       
        // id is not used; only the score and distance limits are stored.
        mMaxScore = maxScore;
    
        mMaxDistance = maxDistance;
    }

    void OnTriggerEnter(Collider other)
    {
       
    }
}
