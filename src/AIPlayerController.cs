/*
 * Builds the AI opponent from a challenger's data. Awake registers a handler for
 * "gamelogic.challenge.enter" that copies the role fields and passes them to
 * Helper.StartAIChallange. Init puts the AI model under a new "AIRoadPos" child and gives this
 * object the AI layer, a trigger box and a gravity-free rigidbody. It then attaches
 * AILogicController2 and AIAvoidCollision and starts them.
 */
using UnityEngine;
using MyNet;
using SimpleJSON;

public class ChallangeUserInfo
{
	public int role_id; // 角色ID
	public int ride_id; // 坐骑ID
	public int pet_id; // 宠物ID
	public int head_id; // 头ID
	public int body_id; // 身体ID
	public int leg_id; // 腿ID
	/// <summary>
	/// Float in the JSON; copied into the challenge score on Init.
	/// </summary>
	public float max_score; // 跑动的距离
}

public class AIPlayerController : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static AIPlayerController Instance;
	
	private float mChallangeScore;
	private ModelData mModelData;
	private GameObject mAiModel;
	
	private AILogicControllerBase mAILogic;
	private AIAvoidCollisionBase mAIAvoidCollision;
	private AIAnimationControllerBase mAIAnimationMgr;
	private MainPlayerController mMainPlayerController;
	
	private ChallangeUserInfo info;

	public bool updateLogic = false;
	
	[HideInInspector] public bool isAiPlayerDie;		
	
	public void Init (ModelData modelData, ChallangeUserInfo info) 
	{
		isAiPlayerDie = false; //判断AIPlayer是否死亡
		mModelData = modelData;
		mChallangeScore = info.max_score;
		
		GameObject roadPos = ExClass.AddChild(gameObject, "AIRoadPos");

        mAiModel = modelData.aiModel;
        mAiModel.SetActive(true);
        mAiModel.name = "AIPlayer"; // 玩家名字始终为AIPlayer
		
		mAIAnimationMgr = mAiModel.GetComponent<AIAnimationController>();
		mMainPlayerController = MainPlayerController.Instance;
		
		mAiModel.transform.parent = roadPos.transform;
		mAiModel.transform.SetToDefault();
		mAiModel.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
		
		transform.localPosition = new Vector3(0f, 0f, 0f);
		gameObject.layer = LayerMask.NameToLayer("AI");

		// Trigger box 0.8 wide, 1.5 tall and 5 deep, raised 0.7; with the rigidbody it receives
		// trigger messages.
		BoxCollider boxCollider = gameObject.AddComponent<BoxCollider>();
		boxCollider.center = new Vector3(0, 0.7f, 0);
		boxCollider.size = new Vector3(0.8f, 1.5f, 5.0f);
		boxCollider.isTrigger = true;
		
		Rigidbody rb = gameObject.GetComponent<Rigidbody>();
		if (rb == null)
		{
			rb = gameObject.AddComponent<Rigidbody>();
		}
		rb.mass = 1f;
		rb.angularDrag = 0.05f;
		rb.useGravity = false;
		
		// Init must come before UpdateLogic, which runs only when updateLogic is set.
		mAILogic = gameObject.AddOrGetComponent<AILogicController2>();
		mAILogic.Init(info, mAiModel);
		
        if(updateLogic)
		    mAILogic.UpdateLogic();
		
		mAIAvoidCollision = gameObject.AddOrGetComponent<AIAvoidCollision>();
		mAIAvoidCollision.UpdateLogic(mAiModel);
	}
	
	void Awake()
	{
        Instance = this;
		MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.challenge.enter", ReceiveChallangeUserInfo);
	}
	
	private void ReceiveChallangeUserInfo(int cmd, JSONNode j)
	{
		Debug.Log("ReceiveChallangeUserInfo:" + j);
		
		ChallangeUserInfo info = new ChallangeUserInfo();
		
		JSONNode roleInfo = j.GetField("role");
		info.role_id = roleInfo.GetField("role_id").n;
		info.ride_id = roleInfo.GetField("ride_id").n;
		info.pet_id = roleInfo.GetField("pet_id").n;
		info.head_id = roleInfo.GetField("head_id").n;
		info.body_id = roleInfo.GetField("body_id").n;
		info.leg_id = roleInfo.GetField("leg_id").n;
		info.max_score = roleInfo.GetField("max_score").n;
		
		Helper.StartAIChallange(info);
	}
	
	void OnQuitGame()
	{
		// Only hides the model; it is not destroyed.
		if (mAiModel != null)
		{
			mAiModel.SetActive(false);
		}
	}
	
}
