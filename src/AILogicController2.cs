/*
 * Places the AI runner along the scene path at a gap mRelativePos from the main player's path
 * distance, and runs a small state machine on that gap. UpdateLogic loads the expression UI and
 * the role relation table. It picks expression sprites from the relation between the player's role
 * and the challenger's role, subscribes to the speed-up event and starts a per-frame coroutine.
 * Each frame the coroutine changes the gap according to mAiPlayerStatus and positions the AI with
 * SetCurrentTransform. It then chooses fight, separate or catch-up behaviour. A main player
 * speed-up shrinks the gap for the buff's duration.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyNet;


public class AILogicController2 : AILogicControllerBase {
	
	/// <summary>
	/// Path distance of the AI relative to the main player; positive is further along the path. It
	/// starts at 0, so the first frames are in fight range.
	/// </summary>
	private float mRelativePos = 0f; // ai和mainplayer之间的相对距离
	/// <summary>
	/// Redrawn between 10 and 100 after every fight; past it the AI stops moving relative to the
	/// player.
	/// </summary>
	private float mAheadDist = 0f; // 切换到ahead模式时的距离
	private float mBehindTime = 0f; // 切换成behind时的等待时间
	private float mFightTime = 0f; // 切换成fight时的等待时间
	private float mElapBehindTime = 0f;
	private float mElapFightTime = 0f;
	private float mPlayerSpeedUpTime = 0f;
	private float mElapPlayerSpeedUpTime = 0f;
	private MainPlayerController mMPC;
	private LayerMask mMask;

	private float mBehindTime1 = 5f; // 切换成behind时的等待时间的最小值
	private float mBehindTime2 = 10f; // 切换成behind时的等待时间的最大值
	private float mFightTime1 = 5f; // 切换成fight时的等待时间的最小值
	private float mFightTime2 = 10f; // 切换成fight时的等待时间的最大值

	private float mAheadDist1 = 10f; // 切换成ahead时，aiplayer与mainplayer之前的相对距离的最小值
	private float mAheadDist2 = 100f; // 切换成ahead时，aiplayer与mainplayer之前的相对距离的最大值

	/// <summary>
	/// Overwritten by each speed-up's deltaSpeed, and later Plus_RelativePos growth also uses that
	/// value.
	/// </summary>
	private float mRelativeSpeed = 10f; // 相对距离的速度

	private Dictionary<int, RoleRelation> mRoleRelationMap; // 角色之前的关系表
	private int mRelation; // 当前角色与aiplayer跑酷的角色的关系

	private ScenePath mScenePath;
	private GameObject mAiUI;
	private UISprite mLeftSprite;
	private UISprite mRightSprite;
	private UIAnimationSprite mLeftAnimationSprite;
	private UIAnimationSprite mRightAnimationSprite;

	public override void UpdateLogic()
	{
        if (mAiUI == null)
        {
            Debug.Log("Load AI UI");
            mAiUI = UIMgr.Instance.GetPanel(UIMgr.UIType.AI_UI);
			mLeftAnimationSprite = ExClass.FindDescendant(mAiUI.transform, "LeftAnimationSprite").GetComponent<UIAnimationSprite>();
			mRightAnimationSprite = ExClass.FindDescendant(mAiUI.transform, "RightAnimationSprite").GetComponent<UIAnimationSprite>();
        }

        // The mask is assigned here but not read in this class.
        mMask = (1 << LayerMask.NameToLayer("Item_Obstacle"));

    	mFightStatus = FightStatus.None; // 设置为None状态
		mAiPlayerStatus = AIPlayerStatus.Static; // 设置成静止状态
		mMPC = MainPlayerController.Instance; // 得到mainplayer角色信息

		mMPC.wudi = true; // 设置为无敌

		// Loaded once; a duplicate ID in the JSON makes Add throw.
		if (mRoleRelationMap == null)
		{
			mRoleRelationMap = new Dictionary<int, RoleRelation>();
			List<RoleRelation> list = JSonTable.ReadFromJSonFile<RoleRelation>("Json/RoleRelation");
			for (int i = 0; i < list.Count; i++)
			{
				mRoleRelationMap.Add(list[i].ID, list[i]);  //key-id,valuelist
			}
		}

			// Role.curRoleID must be a key in the table and role_id must be 1-based. Example:
			// role_id 3 reads Relation[2].
			mRelation = mRoleRelationMap[Role.curRoleID].Relation[mChallangeUserInfo.role_id - 1]; // 得到当前角色与aiplayer跑酷的角色的关系

			Debug.Log ("Relation:" + mRelation);

			if (mRelation > 0)
			{
				// Example: current role 2 with relation 1 gives the sprite name "2_Love"; 0 or
				// unlisted values change no sprite.
				switch(mRelation)
				{
				case 1:
					mLeftAnimationSprite.mSpriteName = Role.curRoleID + "_Love";
					mRightAnimationSprite.mSpriteName = mChallangeUserInfo.role_id + "_Love";
					break;
				case 2:
					mLeftAnimationSprite.mSpriteName = Role.curRoleID + "_Happy";
					mRightAnimationSprite.mSpriteName = mChallangeUserInfo.role_id + "_Happy";
					break;
				case 3:
					mLeftAnimationSprite.mSpriteName = Role.curRoleID + "_Angry";
					mRightAnimationSprite.mSpriteName = mChallangeUserInfo.role_id + "_Angry";
					break;
				}
			}

		BuffProcessor.Instance.speedUpAction += MainPlayerSpeedUp; // 监听mainplayer加速

		MainPlayerController.Instance.dieAction += MainPlayerDie; // 监听mainplayer死亡

		MainPlayerController.Instance.fuhuoAction += MainPlayerFuHuo; // 监听mainplayer复活

		StartCoroutine(UpdateCoroutine()); // 循环效果
	}

	private void SetRandomBehindTime() // 设置随机切换成behind效果的时间
	{
		mElapBehindTime = 0f;
		mBehindTime = Random.Range(mBehindTime1, mBehindTime2);
	}

	private void SetRandomFightTime() // 设置随机切换成fight效果的时间
	{
		mElapFightTime = 0f;
		mFightTime = Random.Range(mFightTime1, mFightTime2);
	}

	private void SetRandomAheadDist() // 设置随机切换成ahead效果相对mainplayer自身位置的具体
	{
		mAheadDist = Random.Range(mAheadDist1, mAheadDist2);
	}

	private void Fighting()
	{
		// Stops gap changes so the two runners stay side by side during the fight.
		mAiPlayerStatus = AIPlayerStatus.Static; // ai停止减速
		mFightStatus = FightStatus.ING; // 状态设置为fight，aiplayer与mainplyaer在同一水平位置
		// With relation 0 the fight runs without the effect or expression UI.
		if (mRelation > 0)
		{
			mFightEffect.SetActive(true);
			SetExpressionVisiblility(true);
		}
	}

	private void SetExpressionVisiblility(bool visibility)
	{
		Debug.Log ("Set ExpressionVisiblity:" + visibility);
		mAiUI.SetActive(visibility);
	}

	IEnumerator UpdateCoroutine()
	{
		SetRandomBehindTime(); // 随机切换成behind时的等待时间
		SetRandomFightTime();  // 随机切换成fight时的等待时间
		SetRandomAheadDist();  // 随机切换成ahead时的的相对距离

		while (true)
		{
			yield return null;

			// The gap is updated and applied before the death wait, so positioning still happens
			// on the frame the player dies.
			ChangeRelativePos(); // 根据状态来改变相对距离
			SetCurrentTransform(mRelativePos); // 设置位置和方向

			while ((MainPlayerController.Instance.PlayerStatus == MainPlayerStatus.DEAD))
			{
				yield return null; // 如果mainplayer死亡则框则，不执行下面的功能
			}

			// More than 1 behind: counts behind time until the gap starts growing again.
			if (mRelativePos < -1f)
			{
				BehindToAhead();
			}
			else if (mRelativePos > mAheadDist)
			{
				// Past the random ahead distance: movement stops and a new fight becomes possible.
				if (mFightStatus == FightStatus.Separate)
					mFightStatus = FightStatus.None;
				mAiPlayerStatus = AIPlayerStatus.Static;
			}
			else if (Mathf.Abs(mRelativePos) < 1f) // 如果aiplayer和mainplayer的距离小于1m
			{
				Vector3 curDist = mAIPlayer.transform.position - mMPC.transform.position;
				if(curDist.magnitude < 1)
				{
					switch (mFightStatus)
					{
					case FightStatus.None: // 如果aiplayer的状态是None
						Fighting();
						break;
					case FightStatus.ING: // 如果aiplayer的状态是fight
						mElapFightTime += Time.deltaTime;
						if (mElapFightTime > mFightTime) // 如果已经过了等待时间
						{
							EndFightingAndSpeedUp(); // 切换aiplayer的状态
						}
						break;
					}
				}
				else
				{
					// In z range but over 1 world unit apart: a fight ends, or Separate is cleared
					// so the next close frame can fight.
					switch (mFightStatus)
					{
					case FightStatus.ING:
						EndFightingAndSpeedUp();
						break;
					case FightStatus.Separate:
						mFightStatus = FightStatus.None;
						break;
					}
				}
			}
			else
			{
				if (mFightStatus == FightStatus.ING)
					EndFightingAndSpeedUp();
			}
		}
	}

	private void EndFightingAndSpeedUp()
	{
		Debug.Log ("EndFightingAndSpeedUp");
		SetRandomFightTime(); // 然后随机更改fight时的等待时间
		SetRandomAheadDist(); // 然后随机更改ahead时的相对距离
		
		mFightStatus = FightStatus.Separate; // ai和mainplayer之间分开，即打斗中的距离斥开

		// The gap then grows at mRelativeSpeed each frame until it passes mAheadDist.
		mAiPlayerStatus = AIPlayerStatus.Plus_RelativePos; // ai在越快接近mainplayer
		if (mRelation > 0)
		{
			mFightEffect.SetActive(false);
			SetExpressionVisiblility(false);
		}
	}

	private void BehindToAhead()
	{
		mElapBehindTime += Time.deltaTime;
		if (mElapBehindTime > mBehindTime) // 如果已经过了等待时间
		{
			Debug.Log ("BehindToAhead");
			mAiPlayerStatus = AIPlayerStatus.Plus_RelativePos; // 让ai在mainplayer后面变得更远，直接持续减速
			SetRandomBehindTime();
		}
	}

	private void ChangeRelativePos()
	{
		float deltaTime = Time.deltaTime;

		switch (mAiPlayerStatus)
		{
		case AIPlayerStatus.Static: // 如果ai的状态是静止状态
			break;
		case AIPlayerStatus.Plus_RelativePos: // 如果ai的状态是要加快靠近mainplayer
			// Example: speed 10 over a 0.02 s frame adds 0.2.
			mRelativePos += deltaTime * mRelativeSpeed;
			break;
		case AIPlayerStatus.Minus_RelativePos: // 如果ai的状态是要减速靠近mainplayer
			// Shrinks the gap until the speed-up's duration has elapsed, then stops. Example:
			// deltaSpeed 8 for 2 s removes 16.
			mElapPlayerSpeedUpTime += deltaTime;
			mRelativePos -= deltaTime * mRelativeSpeed;
			if (mElapPlayerSpeedUpTime > mPlayerSpeedUpTime)
			{
				mAiPlayerStatus = AIPlayerStatus.Static;
			}
			break;
		}
	}

	void MainPlayerSpeedUp(float deltaSpeed, float time)
	{
		Debug.Log ("MainPlayerSpeedUp");
		mPlayerSpeedUpTime = time;
		mElapPlayerSpeedUpTime = 0f;
		mRelativeSpeed = deltaSpeed;
		mAiPlayerStatus = AIPlayerStatus.Minus_RelativePos;
	}

	void MainPlayerDie()
	{
	}

	void MainPlayerFuHuo()
	{
	}

	void Start()
	{
	}

	void Update()
	{
		// Releasing Space queues a SpeedUp buff, which ends up in MainPlayerSpeedUp.
		if (Input.GetKeyUp(KeyCode.Space))
		{
			Debug.Log("Add SpeedUp Buff");
			BuffProcessor.Instance.Enqueue(new Buff(BuffType.SpeedUp, 8, 2, 0, 0));
		}
	}
	/// <summary>
	/// Flips our AI to the right place.<summary>
	public void SetCurrentTransform(float relativeDis) {
		path_node_t node = mScenePath.GetCurrentNode();
		// Converts the gap to a distance on the player's current path node.
		float dis = relativeDis + mScenePath.GetCurrentDis();

		// Only one node back is searched: the previous node is used if the distance fits in it,
		// otherwise there is no node. Example: current 3, gap -5 gives -2, which on a 20-long old
		// node becomes 18.
		if(dis < 0) {
			path_node_t oldNode = mScenePath.GetOldNode();

			if(Mathf.Abs(dis) > mScenePath.GetOldNode().spline.Length) {
				node = null;
			}
			else {
				node = oldNode;
				dis = oldNode.spline.Length + dis;
			}
		}
		else {
			// Walks forward, subtracting node lengths. Example: node length 10, next 15, distance
			// 22 gives 12 on the next node.
			if(dis > node.spline.Length) {
				dis -= node.spline.Length;
				node = node.nextObj;

				while(node != null) {
					if(dis > node.spline.Length) {
						dis -= node.spline.Length;
						node = node.nextObj;
					}
					else {
						break;
					}
				}
			}
		}

		if(node == null) {
			Debug.Log ("cur node is null");
			// With no node a fixed fallback position is used and the rotation is left as it was.
			transform.position = new Vector3(0, 8922222, 0);
		}
		else {
			transform.position = node.spline.GetPostionByDistance(dis);
			transform.rotation = node.spline.GetOrientationByDistance(dis);
		}
	}

	void Awake()
	{
		// Cached in Awake so the coroutine can call SetCurrentTransform from its first frame.
		mScenePath = ScenePath.Instance;
	}

	void OnQuitGame()
	{
		// Stopping coroutines ends the gap updates before the effect and UI are hidden.
		StopAllCoroutines();
		mFightEffect.SetActive(false);
		SetExpressionVisiblility(false);
		UIMgr.Instance.HideUI(UIMgr.UIType.AI_UI);
	}
}
