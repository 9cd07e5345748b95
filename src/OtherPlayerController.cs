/*
 * Moves a rival runner along a chain of spline segments taken from ScenePath. Each frame it adds
 * WalkSpeed times the frame time to the distance along the current node's spline. When that spline
 * runs out, the overflow carries into the next node's spline. SetStill, SetNormalSpeed, Slowing
 * and Speeding change the speed, and touching the "Player" collider gives a timed boost that a
 * coroutine takes back. OtherPlayerReset must run first, because it loads the current node and
 * spline that Update relies on.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using MyNet;

public class OtherPlayerController : MonoBehaviour 
{

	public int mMaxScore;
	public float FastSpeed = 33;		//兔八哥速度
	public float NormalSpeed = 25;		//玩家速度
	public float SpeedingTime = 2f;		//加速时间
	[HideInInspector]
	public float mTotalPlayerRunDistance;	//总跑动的距离
	public float mMaxDistance = 20;	//默认距离
	public float DisInterval = 5f;		//移动的间距
	[HideInInspector]
	public float WalkSpeed;
	/// <summary>
	/// Distance along the current node's spline only, unlike mTotalPlayerRunDistance, which keeps
	/// adding across nodes.
	/// </summary>
	private float mPlayerCurrentNodeDistance = 20;		//当前节点的运行距离

	private path_node_t OtherPlayerSplineNode;
	private Spline OtherPlayerSpline;

	private bool m_bBeyondDis;

	/// <summary>
	/// 重置
	/// </summary>
	public void OtherPlayerReset()
	{
		SetStill ();
		OtherPlayerSplineNode = ScenePath.Instance.GetCurrentNode ();
		setCurrentPlayerSpline ();
		// Both counters start 20 units into the current spline, not at its start.
		mTotalPlayerRunDistance = mPlayerCurrentNodeDistance = 20f;
		transform.position = OtherPlayerSpline.GetPostionByDistance(mPlayerCurrentNodeDistance);
		transform.rotation = OtherPlayerSpline.GetOrientationByDistance (mPlayerCurrentNodeDistance);
		m_bBeyondDis = false;
	}

	public void SetNormalSpeed()
	{
		InStill = false;
		WalkSpeed = NormalSpeed;
	}

	public void Slowing()
	{
		InStill = false;
		// Each call halves whatever speed is current, so repeated calls compound: 25 becomes 12.5,
		// then 6.25.
		WalkSpeed = WalkSpeed / 2f;
	}

	public bool InStill;
	public void SetStill(){
		InStill = true;
		WalkSpeed = 0;
	}

	public void Speeding()
	{
		InStill = false;
		WalkSpeed = FastSpeed;
	}

	public void SetRightPosition()
	{
		GetComponentInChildren<AIAnimatorController> ().SetRight ();
		transform.position = OtherPlayerSpline.GetPostionByDistance(mPlayerCurrentNodeDistance);
		transform.rotation = OtherPlayerSpline.GetOrientationByDistance (mPlayerCurrentNodeDistance);
	}

	void Update()
	{
		if (WalkSpeed == 0) {
			return;
		}
		// RevertSpeed can set WalkSpeed back to NormalSpeed without clearing InStill, so this
		// check forces the runner to stop again.
		if (InStill) {
			WalkSpeed = 0;
			return;
		}
		// Movement pauses while the child animator reports IsinFuhuo.
		if (GetComponentInChildren<OtherPlayerAnimatorController> () != null
			&& GetComponentInChildren<OtherPlayerAnimatorController> ().IsinFuhuo) {
			return;
		}
		var fProess = WalkSpeed * Time.deltaTime;
		mPlayerCurrentNodeDistance += fProess;
		if (OtherPlayerSpline == null || OtherPlayerSplineNode == null) {
			return;
		}

		// Example: a spline of length 30 and a distance of 31.5 move the runner onto the next
		// node's spline at 1.5.
		if (mPlayerCurrentNodeDistance >= OtherPlayerSpline.Length) {
			var leftDistance = mPlayerCurrentNodeDistance - OtherPlayerSpline.Length;
			OtherPlayerSplineNode = OtherPlayerSplineNode.nextObj;
			// At the end of the chain the node becomes null, so on later frames the null check
			// above returns and the runner stays where it is.
			if (OtherPlayerSplineNode != null) {
				mPlayerCurrentNodeDistance = leftDistance;
				setCurrentPlayerSpline ();
				mTotalPlayerRunDistance += fProess;
				// The pose is sampled 2 units ahead of the tracked distance, both here and in the
				// branch below.
				transform.position = OtherPlayerSpline.GetPostionByDistance (mPlayerCurrentNodeDistance + 2);
				transform.rotation = OtherPlayerSpline.GetOrientationByDistance (mPlayerCurrentNodeDistance + 2);
			}
		} else {
			mTotalPlayerRunDistance += fProess;
			transform.position = OtherPlayerSpline.GetPostionByDistance (mPlayerCurrentNodeDistance + 2);
			transform.rotation = OtherPlayerSpline.GetOrientationByDistance (mPlayerCurrentNodeDistance + 2);
		}
        
        
	}

	void OnTriggerStay(Collider other)
	{
		// OnTriggerStay fires on every physics step while the runner overlaps, so RevertSpeed is
		// restarted each step. Speed then drops back SpeedingTime seconds after the last of them.
		if (other.name == "Player") {
			Speeding();
			StopCoroutine("RevertSpeed");
			StartCoroutine("RevertSpeed");
		}
	}

	IEnumerator RevertSpeed()
	{
		yield return new WaitForSeconds (SpeedingTime);
		// This restores NormalSpeed whatever the speed was before the boost, for example a halved
		// speed.
		WalkSpeed = NormalSpeed;
	}

	/// <summary>
	/// 设置当前的样条
	/// </summary>
	private void setCurrentPlayerSpline()
	{
		OtherPlayerSpline = OtherPlayerSplineNode.spline;
	}


}
