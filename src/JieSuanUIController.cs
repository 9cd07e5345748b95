/*
 * Runs the end-of-run result screen. OnEnable copies the run totals from JieSuanNet and picks the
 * pve or pvp panel from cur_model. It places the character and pet models, fills the bonus and
 * reward labels, and calls CountLevel to set the target slider fill and the pending level count in
 * mLevel. Update then calls PlayScoreAction every frame once mIsStartResult is set, in three
 * phases: a 61-frame count-up of distance and experience, a slider phase that steps the experience
 * bar 0.01 per frame toward its target and rolls it over for a level-up, and a finish phase that
 * scales in the win or complete sprite. The help/flaunt button opens the share UI with the text
 * that PveInit, ShowFlaunt or ShowHelp last put in mShowStr.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class JieSuanUIController : MonoBehaviour {


	/// <summary>
	/// Index 0 holds the level rollovers still to play on the slider; CountLevel raises it and
	/// PlayScoreAction lowers it. Index 1 holds the final fill fraction, which is current exp
	/// divided by the exp needed at the current level.
	/// </summary>
	private float[] mLevel = new float[2];
	private static Dictionary<string, int> si;
	 
	public static JieSuanUIController Instance;


	public GameObject btnHelpOrFlaunt;
	public GameObject spriteHelpOrFlaunt;
	public GameObject labelHelpOrFlaunt;
	public GameObject uttontext;
	public int numnum;

	public GameObject xinjilu;
	public GameObject ShengjiSprite;
	public GameObject ShengjiLabel;
	public GameObject JiangyanTiaoTeXiao;
	public GameObject shengjiTexiao2;
	
	public GameObject obj_ResultPage;
	public GameObject obj_Caidan;
	public GameObject obj_TopScore;
	
	public GameObject Rusult;
	public UILabel labelExp;
	public UILabel labelScore;
	public UILabel labelCoin;
	public UILabel labelDistance;
	public GameObject ResultAdd;
	public GameObject mExp;
	public GameObject mLabelLv;
	public int numlevel;
	public GameObject btnHelpAndFlaunt;
	public UISprite spriteHelpAndFlaunt;
	public UILabel labelHelpAndFlaunt;
	
	public UISprite bassplate;//上左角底盘
	public UISprite Targetplate;//目标
	public UISprite Fromthebottom;//自底向上
	public string mShowStr;
	/// <summary>
	/// Starts at 2 and ShowShare decrements it on every call, so the 5-diamond reward fires only on
	/// the call that takes it from 2 to 1.
	/// </summary>
	public int showshareTag = 2;
	public GameObject mModel;
	public GameObject mypet;
	public GameObject myflyshow;

	
	public GameObject Pve;
	public UILabel labelTarget;//目标分数
	public GameObject spriteIsComplete;
	public UILabel spriteIsGet;
	public UISprite spriteJiangLi;
	private GameObject mIsGet;
	
	public GameObject Pvp;
	private GameObject mPvpNormal;
	private GameObject mPvpHelp;
	private GameObject mSpriteIsWin;
	private GameObject mSpriteGetrewards;
	private GameObject mSpriteNotGetRewards;
	private GameObject mSpriteOverCount;
	private GameObject mObjRewards;
	private GameObject mObjReward;
	private GameObject mPvpHelpSelfMsg;
	private GameObject mPvpHelpEnemyMsg;
	private GameObject mHalo;
	
	public GAMEMODEL type;
	private bool mIsStartResult;
	/// <summary>
	/// Frame counter for the count-up phase of PlayScoreAction; it runs from 0 to 60, so that phase
	/// lasts 61 Update frames.
	/// </summary>
	private int mResultCount;
	/// <summary>
	/// Set by PveInit or PvpInit; when true, the finish phase scales in the complete or win sprite
	/// through DoCompleteAction.
	/// </summary>
	private bool mIsPlayCompleteActon;

	/// <summary>
	/// Step counter for the slider phase; the phase ends once it reaches 100, and PlayScoreAction
	/// can rewrite or reset it to lengthen the phase.
	/// </summary>
	private int mLevelCount;
	private int mLevelState;
	
	private int mCoinCount;
	private int mDistanceCount;
	private int mScoreCount;
	private int mExpCount;
	
	public bool mIsPvpWin;
	public bool mIsPveWin;
	

	public int mHelpID;

	public bool mIshelpComplete;

	public Cur_Model cur_model;
	
	private UISprite jianglispriteProp;
	private GameObject ExpSprite;
	
	private UILabel daojuNUm;
	
	public UILabel levelAdd;
	public UILabel petAdd;
	public UILabel carAdd;
	public UILabel activityAdd;
	
	public UILabel yaoshuinum;
	public UILabel zuanshinum;
	public UILabel jinbinum;
	public UILabel labanum;
	public UILabel choujiangquannum;
	
	public GameObject yaoshuiBackSprite;
	public GameObject zuanshiBackSprite;
	public GameObject jinbiBackSprite;
	public GameObject labaBackSprite;
	public GameObject choujiangquanBackSprite;
	
	public GameObject PurchaseVIP;
	
	/// <summary>
	/// Starts at 0; FixedUpdate adds time until the value passes 2 seconds, then sets it to -1 as a
	/// done marker.
	/// </summary>
	private float _delaytime;
	
	/// <summary>
	/// Makes PlayScoreAction snap the exp container to its start position only on the first
	/// count-up frame it sees.
	/// </summary>
	private bool _showMoveToAction;
	public GameObject ChongWuAward;
	
	public int YaoshuiNum;
	public int ZuanShiNum;
	public int JinBiNum;
	public int LaBaNum;
	public int ChouJiangQuanNum ;
	
	
	/// <summary>
	/// Caches the panel children by fixed hierarchy names and paths; a missing child makes the
	/// .gameObject access throw, so renaming any of these objects in the scene breaks the page.
	/// </summary>
	void Awake()
	{
		
		
		mSpriteIsWin = Pvp.transform.FindChild("IsWin").gameObject;
		mPvpNormal = Pvp.transform.FindChild("pvpnormal").gameObject;
		mSpriteGetrewards = mPvpNormal.transform.FindChild("getRewards").gameObject;
		mSpriteNotGetRewards = mPvpNormal.transform.FindChild("notGetRewards").gameObject;
		mSpriteOverCount = mPvpNormal.transform.FindChild("OverCount").gameObject;
		mObjRewards = mPvpNormal.transform.FindChild("Rewards").gameObject;
		mPvpHelp = Pvp.transform.FindChild("pvphelp").gameObject;
		mHalo = Pvp.transform.FindChild("halo").gameObject;
		mPvpHelpEnemyMsg = mPvpHelp.transform.FindChild("enemy").gameObject;
		mPvpHelpSelfMsg = mPvpHelp.transform.FindChild("self").gameObject;
		
		mIsGet = Pve.transform.FindChild("IsGet").gameObject;
				
		UIEventListener.Get(btnHelpAndFlaunt).onClick = HelpButton;
		
		Instance = this;
		
		ExpSprite = transform.Find("GameObject/ResultPage/Background/Result/labelexpContainer").gameObject;
		jianglispriteProp = transform.Find("GameObject/ResultPage/Background/Pve/IsGet/spriteJiangLi").gameObject.GetComponent<UISprite>();
		
		daojuNUm = transform.Find("GameObject/ResultPage/Background/Pve/IsGet/itemLabel").gameObject.GetComponent<UILabel>();
		
		mypet = transform.FindChild("GameObject/ResultPage/PetModel").gameObject;
		
		myflyshow = transform.FindChild("GameObject/ResultPage/flyModel").gameObject;
		
		// In forced-guide mode the help/flaunt button loses its collider, so it gets no clicks.
		if(CheckEnv.Instance.IsForceGuide){
			
			
			btnHelpAndFlaunt.GetComponent<BoxCollider>().enabled = false;
		}
		
		Instance = this;
	}
	/// <summary>
	/// In FixedUpdate, Time.deltaTime returns the fixed step, so the exp container's TweenAlpha is
	/// enabled once about 2 seconds of fixed steps have passed.
	/// </summary>
	void FixedUpdate()
		{
			if(_delaytime != -1){
				if(_delaytime <= 2){
					_delaytime +=Time.deltaTime;
				}
				else
				{
					ExpSprite.gameObject.GetComponent<TweenAlpha>().enabled = true;
					_delaytime = -1;	
				}
			}
		}
	
	// Use this for initialization
	void Start () 
	{
		// Decides which reward item the pve panel shows, from the id and count stored on
		// NormalMainSet.
		type = GAMEMODEL.None;
		
		int _id = NormalMainSet.m_sInstance.jianglispritePropCunchuItemId;
		
		
				// Forced-guide mode overrides the id and count but sets no labels in this branch.
				if (CheckEnv.Instance.IsForceGuide) {
					
				_id = 3000101;
				NormalMainSet.m_sInstance.jianglispritedaojuNUm = 1;
				
			}
			else
			{
				
				// The else has no braces, so only the icon lookup depends on the id: the 3000101
				// id turns on ChongWuAward instead of looking up an icon, and the count label is
				// set in both cases.
				if (_id==3000101) {
                    ChongWuAward.SetActive(true);
                }
                else

				jianglispriteProp.spriteName = JsonReadClass.Instance.mSpecialItemMap[_id].Icon;
				
				daojuNUm.text = "X" + NormalMainSet.m_sInstance.jianglispritedaojuNUm.ToString();
				
			}
	
	}
	
	/// <summary>
	/// Rebuilds the whole page each time it is shown. The reset and the value copies come first
	/// because PlayScoreAction, which starts from Update, reads those fields.
	/// </summary>
	void OnEnable()
	{
		// the page is kept between results (UIMgr's scene cache): each result counts afresh and shows only its own level-up and record
		mResultCount = mLevelCount = 0; mLevel[0] = 0;
		foreach (GameObject mark in new[] { xinjilu, ShengjiSprite, ShengjiLabel, JiangyanTiaoTeXiao, shengjiTexiao2 }) mark.SetActive(false);
		// Bonuses are stored as fractions and shown as percentages: 0.25 becomes "(25%)", and only
		// the coin label adds a plus sign.
		float tempExpAdd = JieSuanNet.Instance.ExpAdd;
		float tempCoinAdd = JieSuanNet.Instance.resultcoinAddPrecentage;
		float tempScoreAdd =JieSuanNet.Instance.ScoreAdd;
		int testResultScore = (int)ScoreMgr.Instance.ResultScore();
		
		ResultAdd.transform.GetChild(0).GetComponent<UILabel>().text = "(" + tempExpAdd * 100f + "%)";
		ResultAdd.transform.GetChild(1).GetComponent<UILabel>().text = "(+" + tempCoinAdd * 100f + "%)";
		ResultAdd.transform.GetChild(2).GetComponent<UILabel>().text = "(" + tempScoreAdd * 100f + "%)";
		
		mCoinCount = JieSuanNet.Instance.mCoinCount;
		mDistanceCount = JieSuanNet.Instance.mDistanceCount;
		mScoreCount = JieSuanNet.Instance.mScoreCount;
		mExpCount = JieSuanNet.Instance.mExpCount;
		
		if(cur_model == Cur_Model.pve){
			Pve.gameObject.SetActive(true);
			Pvp.gameObject.SetActive(false);
			
			// Started by name; Do shows any task or top-score page and then calls DoResultPage,
			// which starts the count-up.
			StartCoroutine("Do");
			
			PveInit();
		
			// Removes the model left by an earlier showing so models do not stack under child 0.
			if (mModel.transform.GetChild(0).childCount > 0)
			{
				Destroy(mModel.transform.GetChild(0).GetChild(0).gameObject);
			}
			
			// The forced-guide result places neither the character nor the pet.
			if (!CheckEnv.Instance.IsForceGuideJiesuan) {
				
							ModelData _curmodel = Role.curModel;
			
			GameObject model = null;
			if (_curmodel != null) {
				
				
				// A rotation of (0,1,0,0) is 180 degrees about Y, and a scale of 200 sizes the 3D
				// model for the UI camera.
				model = GameObject.Instantiate (Role.curModel.chooseModel) as GameObject;

				model.transform.parent = mModel.transform.GetChild (0);
				model.transform.localRotation = new Quaternion (0, 1, 0, 0);
				model.transform.localScale = new Vector3 (200, 200, 200);
				model.transform.localPosition = new Vector3 (0, 0, -150);
				
				
			}
			
			// The current pet index is one-based with 0 meaning no pet, so GetPet gets the index
			// minus one; the returned pet object is reparented under mypet rather than
			// instantiated here.
			if(Pet.GetCurPetIndex() >= 1){
				GameObject pet = Pet.GetPet(Pet.GetCurPetIndex() - 1);
				pet.transform.parent = mypet.transform;
				pet.transform.localPosition = Vector3.zero;
				pet.transform.localRotation = Quaternion.EulerAngles(0,0,0);
				pet.transform.localScale = new Vector3(200, 200, 200);
			}	
			}

			float tempLevelAdd = JieSuanNet.Instance.resultlevelAdd;
			float tempPetAdd = JieSuanNet.Instance.resultpetAdd;
			float tempCarAdd = JieSuanNet.Instance.resultcarAdd;
			float tempActivityAdd = JieSuanNet.Instance.resultActivityAdd;
			
			ShowGetReward();
			
			levelAdd.text = "+" + tempLevelAdd * 100f + "%";
			petAdd.text = "+" + tempPetAdd * 100f + "%";
			carAdd.text ="+" + tempCarAdd * 100f + "%";
			activityAdd.text = "+" + tempActivityAdd * 100f + "%";

		}else if(cur_model == Cur_Model.pvp){
			Pve.gameObject.SetActive(false);
			Pvp.gameObject.SetActive(true);

            // ChallengeControllers must run before PvpInit, because it sets the mIsPvpWin that
            // PvpInit reads; pvp starts the count-up at once through DoResultPage instead of
            // through Do.
            ChallengeControllers();
            DoResultPage();
			
			PvpInit();
			RoleMsg _myrolemsg = new RoleMsg();

			// Loads a second model from a freshly constructed RoleMsg and places it beside the
			// model under child 0.
			GameObject model = ModelData.LoadModelByID(_myrolemsg);

			if (mModel.transform.GetChild(1).childCount == 1)
			{
				Destroy(mModel.transform.GetChild(1).GetChild(0).gameObject);
			}

		    ExClass.AddChild(mModel.transform.GetChild(1).gameObject, model);
		    model.transform.localScale = new Vector3(200,200,200);
			
		    model.transform.localRotation = new Quaternion(0,1,0,0);
				// Puts the child 0 model at x -200 and the new one at x +200, side by side; this
				// expects child 0 to hold a model already.
				mModel.transform.GetChild(0).GetChild(0).localPosition = new Vector3(-200, 0, -200);
				model.transform.localPosition = new Vector3(200, 0, -200);


		   
		}
		
	    // The VIP purchase prompt turns on only when GetVip returns 0 and the game is not in
	    // forced-guide mode.
	    int _isVip = ScoreMgr.Instance.GetVip();
		
		if(_isVip == 0){
			if(CheckEnv.Instance.IsForceGuide){
				PurchaseVIP.SetActive(false);
			}
			else{
				
				
				PurchaseVIP.SetActive(true);
			
			}
			
		}
		
		
		// The level label and the slider start from the old level, and the slider fill is NewExp
		// over the requirement stored at that level's index.
		mLabelLv.GetComponent<UILabel>().text = JieSuanNet.Instance.resultoldLevel.ToString();
		mExp.GetComponent<UISlider>().value = JieSuanNet.Instance.NewExp / 
			JsonReadClass.Instance.mEXPList[JieSuanNet.Instance.resultoldLevel].Exp;
		
		// Must come after the slider is set, since it fills mLevel, which the slider phase of
		// PlayScoreAction reads.
		CountLevel();
	}


	//Pve模式的问题结算~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
	public void PveInit()
	{
		// Hides all three pages; the Do coroutine shows the right ones a frame later.
		obj_ResultPage.SetActive(false);
		obj_Caidan.SetActive(false);
		obj_TopScore.SetActive(false);
		
		// The target label is filled only while a task exists, and forced-guide mode fixes the
		// target at 280.
		if(CreateTask.Instance.mCurrentStateTask != null){
			if(CheckEnv.Instance.IsForceGuide){
				NormalMainSet.m_sInstance.taskscore = 280;
			}
			labelTarget.text = NormalMainSet.m_sInstance.taskscore.ToString();
		}
	
		if(CreateTask.Instance.mCurrentStateTask != null){
			// The check is strict, so a score equal to the target is a loss. On a win the complete
			// sprite stays hidden until the finish phase scales it in; on a loss it shows at once
			// with no animation.
			if(JieSuanNet.Instance.resultscore > NormalMainSet.m_sInstance.taskscore){
				spriteIsComplete.GetComponent<UISprite>().spriteName = "Wujjs_img_03";
				spriteIsComplete.SetActive(false);
				mIsPlayCompleteActon = true;
				
				mShowStr = "又创记录了\r\n诶，一不小心\r\n望着我留下的背影\r\n膜拜吧，小伙伴们 ！";
				
				spriteIsGet.text = "获得奖励";
				mIsPveWin = true;
			}
			else{
				spriteIsComplete.GetComponent<UISprite>().spriteName = "Wujjs_img_04";
				spriteIsComplete.SetActive(true);
				mIsPlayCompleteActon = false;
				
				mShowStr = "我竟然输了！朋友们快来帮我啊";
				
				mIsPveWin = false;
			}
		}
		
		
		if(cur_model == Cur_Model.pvehelp){
			mIsGet.SetActive(false);
		}else {
			mIsGet.SetActive(true);
		}
		
	}
	
//Pvp挑战机制~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
	private void  ChallengeControllers()
	{
		// Acts only in the AI challenge game type; otherwise mIsPvpWin keeps its earlier value. A
		// win needs a score strictly above the opponent's and is sent with flag 1 and the positive
		// margin, such as 1200 against 1000 giving 200. A tie or a loss is sent with flag 0.
		if (MainPlayerController.Instance!=null&&MainPlayerController.Instance.m_GameType== GAMETYPE.AICHALLENGE) { //判断是否为AI挑战模式
            int testResultScore = (int)ScoreMgr.Instance.ResultScore();
            if (testResultScore > ChallengeController.Instance.score)
            {
                int slef_score = testResultScore;
                int adddifen = testResultScore - ChallengeController.Instance.score;
                ChallengeController.Instance.RequireChallenge(slef_score, adddifen, ChallengeController.Instance.user_id, 1);
                ChallengeController.Instance.m_win_count++;
                mIsPvpWin = true;
            }
            else
            {
                int slef_score = testResultScore;
                int jianfen = ChallengeController.Instance.score- testResultScore ;
                ChallengeController.Instance.RequireChallenge(slef_score, jianfen, ChallengeController.Instance.user_id, 0);
                
                mIsPvpWin = false;
            }
        }

    }


//Pvp模式问题结算_________________________________________________________________
	private void PvpInit()
	{
		// A help result shows only the help panel; a normal result picks the reward sprites from
		// the win flag and the win count.
		if(cur_model == Cur_Model.pvphelp){
			mPvpNormal.SetActive(false);
			mPvpHelp.SetActive(true);
		}
		else
		{
			mPvpNormal.SetActive(true);
			mPvpHelp.SetActive(false);
			
			
			if(mIsPvpWin)
			{
				mHalo.SetActive(true);
				mSpriteIsWin.GetComponent<UISprite>().spriteName = "img_shengli_01";
				
				// m_win_count has already been raised for this win, so a count of 4 before the run
				// becomes 5 and shows the over-count sprite with the rewards hidden.
				if(ChallengeController.Instance.m_win_count < 5)
				{
					mSpriteGetrewards.SetActive(true);
					mSpriteNotGetRewards.SetActive(false);
					mSpriteOverCount.SetActive(false);
					mObjRewards.SetActive(true);
				}
				else
				{
					mSpriteGetrewards.SetActive(false);
					mSpriteNotGetRewards.SetActive(false);
					mSpriteOverCount.SetActive(true);
					mObjRewards.SetActive(false);
				}
				
				ShowFlaunt();
				
				// Hidden on a win so that DoCompleteAction can scale it in at the finish; on a
				// loss it is shown now and is scaled again later, since both branches set
				// mIsPlayCompleteActon.
				mSpriteIsWin.SetActive(false);
				
				mIsPlayCompleteActon = true;
			}
			else{
				
				mHalo.SetActive(false);
				
				mSpriteIsWin.GetComponent<UISprite>().spriteName = "img_shibai_01";
				if(ChallengeController.Instance.m_win_count < 5)
				{
					mSpriteGetrewards.SetActive(false);
					mSpriteNotGetRewards.SetActive(true);
					mSpriteOverCount.SetActive(false);
					mObjRewards.SetActive(true);
				}
				else
				{
					mSpriteGetrewards.SetActive(false);
					mSpriteNotGetRewards.SetActive(false);
					mSpriteOverCount.SetActive(true);
					mObjRewards.SetActive(false);
				}
				
				ShowHelp();
				
				mSpriteIsWin.SetActive(true);
				
				mIsPlayCompleteActon = true;
			}
			
			mIsGet.SetActive(true);
		}
	}
	//Pvp胜利~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
	void ShowFlaunt()
	{
		// Every UIButton state sprite is replaced, so hover or press does not bring back the
		// earlier sprite; mShowStr becomes the share text.
		btnHelpAndFlaunt.GetComponent<UISprite>().spriteName = "butt_xuanyao_01";
		btnHelpAndFlaunt.GetComponent<UIButton>().normalSprite = "butt_xuanyao_01";
		btnHelpAndFlaunt.GetComponent<UIButton>().hoverSprite = "butt_xuanyao_01";
		btnHelpAndFlaunt.GetComponent<UIButton>().pressedSprite = "butt_xuanyao_01";
		btnHelpAndFlaunt.GetComponent<UIButton>().disabledSprite = "butt_xuanyao_01";
		spriteHelpAndFlaunt.spriteName = "img_wenzi_04";
		
		mShowStr = "哈哈，我又赢啦！这游戏超逗哦，朋友们快快和我一起玩吧！";
	}
	//Pvp失败~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
	void ShowHelp()
	{
		// Switches the same button to the help look and sets the help share text.
		btnHelpAndFlaunt.GetComponent<UISprite>().spriteName = "butt_qiuzhu_01";
		btnHelpAndFlaunt.GetComponent<UIButton>().normalSprite = "butt_qiuzhu_01";
		btnHelpAndFlaunt.GetComponent<UIButton>().hoverSprite = "butt_qiuzhu_01";
		btnHelpAndFlaunt.GetComponent<UIButton>().pressedSprite = "butt_qiuzhu_01";
		btnHelpAndFlaunt.GetComponent<UIButton>().disabledSprite = "butt_xuanyao_01";
		spriteHelpAndFlaunt.spriteName = "img_wenzi_03";
		
		mShowStr = "我竟然输了！朋友们快来帮我啊";
	}
	
	
	//分开显示相应分页呼叫的~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
	
	/// <summary>
	/// Dos the result page.
	/// </summary>
	public void DoResultPage()
	{
		// Setting mIsStartResult is what lets Update's PlayScoreAction begin the count-up.
		obj_ResultPage.SetActive(true);
		obj_Caidan.SetActive(false);
		obj_TopScore.SetActive(false);
		
		
		mIsStartResult = true;
		GameMessageMgr.Instance.DestoryCustomPassMsg();
		ScoreMgr.Instance.ResetCustomMsg();
		
	}
	
	/// <summary>
	/// Dos the caidan action.
	/// </summary>
	public void DoCaidanAction()
	{
		// Hides the result page and has ScoreMgr play the record effect.
		obj_ResultPage.SetActive(false);
		
		ScoreMgr.Instance.PlayXinjilu();
		obj_TopScore.SetActive(false);
	}
	
	/// <summary>
	/// Dos the top score action.
	/// </summary>
	public void DoTopScoreAction()
	{
		obj_ResultPage.SetActive(false);
		obj_Caidan.SetActive(false);
		obj_TopScore.SetActive(true);
	}
	
	/// <summary>
	/// Queues at most one of the task or top-score pages, then the result page, and runs them in
	/// that order. Every delay is 0, so the steps run on consecutive frames.
	/// </summary>
	IEnumerator Do()
	{
		int time = 0;
		
		Dictionary<string, int> playDic = new Dictionary<string, int>();
		
		if(GameMessageMgr.Instance.isCompelteTask){
			
			time = 0;
			playDic.Add("taskAction", time);
		}else if(GameMessageMgr.Instance.isTopScore)
		{
			time = 0;
			playDic.Add("topScoreAction",time);
		}
		
		playDic.Add("resultPage",0);
		
		yield return new WaitForSeconds(0);
		
		foreach (string key in playDic.Keys) {
			
			int _time = 0;
			
			switch (key) {
				
			case "taskAction":
				_time = playDic[key];
				DoCaidanAction();
				break;
			case "topScoreAction":
				_time = playDic[key];
				DoTopScoreAction();
				break;
			case "resultPage":
				_time = playDic[key];
				DoResultPage();
				break;
			}
			
			yield return new WaitForSeconds(_time);
		}
	}
	
	void PlayScoreAction()
	{
		if(mIsStartResult)
		{
			// Count-up phase, using integer math: with 300 distance at frame 30, 300 - 300*30/60
			// gives 150, and frame 60 shows the full 300. Coin and score show their final values
			// at once.
			if(mResultCount <= 60)
			{
				labelCoin.text =JieSuanNet.Instance.resultCoinAdd.ToString();
				
				labelDistance.text = (mDistanceCount - mDistanceCount * (60 - mResultCount) /60 ).ToString();
				
				
				labelExp.text = "经验+" + (mExpCount - mExpCount * (60 - mResultCount) / 60).ToString();
				
				labelScore.text = JieSuanNet.Instance.resultscore.ToString();
				
				GameDataStatistics.Intance.GetScoreData();
				
				mResultCount++;
				
				ExpSprite.SetActive(true);
				
				ExpSprite.gameObject.GetComponent<UIWidget>().alpha = 1;
				
				// Eases the exp container toward (-238,226) at 2×deltaTime per frame; on the first
				// frame it is snapped to x -480 after this step, so the glide starts from there.
				ExpSprite.transform.localPosition = Vector3.Lerp(ExpSprite.transform.localPosition,new Vector3(-238,226,0),2.0f * Time.deltaTime);
				
				if(!_showMoveToAction){
					
					_showMoveToAction = true;
					
					ExpSprite.transform.localPosition = new Vector3(-480,226,0);
					
				} 
				
			
			}
			
			
			else if(mLevelCount < 100)
			{
				// Slider phase: the target is mLevel[1] when no levels are pending, or 1 for a
				// full bar while rollovers remain.
				mLevelCount++;
				
				float tt = mExp.GetComponent<UISlider>().value;
				
				float tt1 = 0f;
				
				if(mLevel[0] == 0f){
					tt1 = mLevel[1];
					// Rewrites the counter from the fill still needed, so the phase ends when the
					// slider reaches its target: with target 0.8 and value 0.5 the counter becomes
					// 70, leaving about 30 more steps.
					mLevelCount = 100 - (int)((mLevel[1] - tt) / 0.01);
				}else if(mLevel[0]> 0f){
					tt1 = 1f ;
					
				}
				
				if(tt < tt1)
				{
					float aaa = mExp.GetComponent<UISlider>().value;
					// The last step is clamped to the exact target. When a level is pending, the
					// full bar drops to 0, the old level rises by one, and one rollover is used
					// up.
					if(aaa + 0.01 > tt1)
					{
						mExp.GetComponent<UISlider>().value += tt1 - aaa;
						if(mLevel[0] > 0f){
							
							mExp.GetComponent<UISlider>().value = 0;
							//经验滑动条处理
							JieSuanNet.Instance.resultoldLevel +=1;
							Debug.Log("qwggggggggHHHHHH "+JieSuanNet.Instance.resultoldLevel);
							mLevel[0] -= 1;
							mLabelLv.GetComponent<UILabel>().text = JieSuanNet.Instance.resultlevel.ToString();
						}
					}
					else
						mExp.GetComponent<UISlider>().value+=0.01f;
				}
				else if(mLevel[0] > 0f)
				{
					// The bar has reached its target while levels are still pending, so the
					// counter resets to keep the phase going.
					mLevelCount = 0;
					mLevelState++;
				}
				
				// This runs on every slider frame in which the old level is still below the new
				// one, turning on the bar effect and starting RoleShengji.
				if(JieSuanNet.Instance.resultoldLevel < JieSuanNet.Instance.resultlevel){
					
					JiangyanTiaoTeXiao.SetActive(true);
					JiangyanTiaoTeXiao.GetComponent<SkeletonAnimation>().AnimationName = "animation";
					StartCoroutine(RoleShengji());
				}
			}
			
			
			
			else
			{
				// Finish phase: clears the counters and mLevel, shows the bonus labels, and scales
				// in the pve complete sprite or the pvp win sprite.
				mIsStartResult = false;
				mResultCount = 0;
				
				mLevel[0] = 0f;
				mLevel[1] = 0f;
				
				ResultAdd.gameObject.SetActive(true);
				if(mIsPlayCompleteActon)
				{
					if(cur_model == Cur_Model.pve){
						DoCompleteAction(spriteIsComplete);
					}else if(cur_model == Cur_Model.pvp)
					{
						DoCompleteAction(mSpriteIsWin);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Runs 0.5 s after RoleShengji shows its sprite, so the looping second effect starts 1.5 s
	/// after the level-up.
	/// </summary>
	IEnumerator Playshengji()
	{
		yield return new WaitForSeconds(0.5f);
		
		shengjiTexiao2.SetActive(true);
		
		shengjiTexiao2.GetComponent<SkeletonAnimation>().AnimationName = "baoDan2";
		shengjiTexiao2.GetComponent<SkeletonAnimation>().loop = true;
	}
	
	/// <summary>
	/// Waits 1 s, plays the level-up sprite animation, then chains Playshengji.
	/// </summary>
	IEnumerator RoleShengji()
	{
		yield return new WaitForSeconds(1);
		
		ShengjiSprite.SetActive(true);
		
		
		
		SkeletonAnimation sk = ShengjiSprite.GetComponent<SkeletonAnimation>();
		
		
		ShengjiSprite.GetComponent<SkeletonAnimation>().AnimationName = "baoDan";
		
		
		
		StartCoroutine(Playshengji());
	}
	
	/// <summary>
	/// Starts the object at ten times its size and shrinks it to normal scale over 0.5 s with an
	/// ease-in-quart curve.
	/// </summary>
	void DoCompleteAction(GameObject o)
	{
		o.SetActive(true);
		
		o.transform.localScale = new Vector3(10, 10, 10);
		Hashtable ht = new Hashtable();
		ht.Add("time", 0.5f);
		ht.Add("looptype", iTween.LoopType.none);
		ht.Add("easetype", iTween.EaseType.easeInQuart);
		ht.Add("oncompletetarget", gameObject);
		ht.Add("scale", new Vector3(1,1,1));
		iTween.ScaleTo(o, ht);
	}
	
	/// <summary>
	/// Shakes this object's local rotation by up to 5 units on X and Y for 0.3 s.
	/// </summary>
	public void Shake()
	{
		Hashtable ht = new Hashtable();
		ht.Add("time", 0.3f);
		ht.Add("looptype", iTween.LoopType.none);
		ht.Add("isLocal", true);
		ht.Add("amount", new Vector3(5f, 5f, 0f));
		iTween.ShakeRotation(gameObject, ht);
	}
	
	
	/// <summary>
	/// Helps the button.
	/// </summary> 
	void HelpButton(GameObject o)
	{
		// A loss opens the share UI with the network flag set and a win without it; cur_model
		// values other than pve and pvp do nothing.
		if(cur_model == Cur_Model.pve)
		{
			if(!mIsPveWin)
				ShowShare(mShowStr,true);
			else			
				ShowShare(mShowStr,false);
		}else if(cur_model == Cur_Model.pvp){
			
			if(!mIsPvpWin)
				ShowShare(mShowStr,true);
			else			
				ShowShare(mShowStr,false);
			
			
		}
	}
	
	public void SetSelfHelpMsg(string name, string score, string head)
	{
		SetPvpHelpMsg(name,score, head, mPvpHelpSelfMsg);
	}
	
	public void SetEnemyHelpMsg(string name, string score, string head)
	{
		SetPvpHelpMsg(name,score, head, mPvpHelpEnemyMsg);
	}
	
	
	
	/// <summary>
	/// Expects children named head, name and score under the given panel, and writes the head
	/// sprite name and the two texts.
	/// </summary>
	void SetPvpHelpMsg(string name, string score, string head, GameObject o)
	{
		GameObject _head = o.transform.FindChild("head").gameObject;
		GameObject _name = o.transform.FindChild("name").gameObject;
		GameObject _score = o.transform.FindChild("score").gameObject;
		
		_head.GetComponent<UISprite>().spriteName = head;
		_name.GetComponent<UILabel>().text = name;
		_score.GetComponent<UILabel>().text = score;
	}
	
//计算相对应的Exp经验和等级数据来计算玩家是否有升级~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
	
	void CountLevel()
	{
		
		
		// The loop body runs once, since both branches clear flag, so mLevel[0] goes up by at most
		// one per call however many levels were gained.
		int a = JieSuanNet.Instance.resultoldLevel;//得到旧的等级
		int b = JieSuanNet.Instance.resultlevel;//得到新的等级
		int c = JieSuanNet.Instance.resultexp;//获得现在的经验值
		int d = JieSuanNet.Instance.mExpCount; //这次获得的经验
		int e = c + d;
		
		bool flag = true;
		
		//算滑条经验的问题
		while(flag)
		{
			int _exp = JsonReadClass.Instance.mEXPList[PlayerMessage.Instance.mCur_lv].Exp;
			
			if(a < b)
			{
				a++;
				mLevel[0]++;
				flag = false;
				
				StartCoroutine(PlayshengjiLabel());
				
				SoundManager.instance.PlayingSound("LevelUp");
			}
			else
			{
				flag = false;
			}
		}
		
		PlayerMessage.Instance.mCur_exp = c;
		
		// The float cast keeps the fraction, so 120 exp of a 400 requirement gives 0.3; this is
		// the final fill the slider phase aims for.
		mLevel[1] = (float)PlayerMessage.Instance.mCur_exp / JsonReadClass.Instance.mEXPList[PlayerMessage.Instance.mCur_lv].Exp;
	}

//升级的光环显示~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
	IEnumerator PlayshengjiLabel()
	{
		// Flipbook loop: every 0.05 s or more it shows the next frame, named by plain
		// concatenation without zero-padding from 1 upward. The label hides once the frame counter
		// reaches 26, but the loop keeps running until the 3 s are spent.
		float t = 3;
		float spt = t;
		int curr = 1;
		
		ShengjiLabel.SetActive(true);
		
		
		while(t >= 0f)
		{
			t -= Time.deltaTime;
			
			if(spt - t >= 0.05f)
			{
				ShengjiLabel.GetComponent<UISprite>().spriteName = "shengji00" + curr;
				curr++;
				
				if(curr >= 26)
				{
					ShengjiLabel.SetActive(false);
				}
				spt = t;
			}
			
			yield return null;
		}
	}
	
	
	
	/// <summary>
	/// Calls PlayScoreAction once per rendered frame, so every phase's length is counted in frames
	/// rather than seconds.
	/// </summary>
	void Update()
	{
		PlayScoreAction();
	}

//share~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
	public void ShowShare(string str,bool isneednet)
	{
		// Records the share for statistics, opens the share UI, and hands it the text and the
		// network flag. The help/flaunt prompt sprite and label are hidden afterward.
		GameDataStatistics.Intance.PVEShareCountData();
		showshareTag--;

		UIMgr.Instance.ShowUI(UIMgr.UIType.Share, UIMgr.ActionType.ScaleInBack);
		ShareRootNode.Instance.mIsNeedNet = isneednet;
		
		ShareRootNode.Instance.mLabel.GetComponent<UILabel>().text = str;
		
		if(showshareTag == 1)
		{
			NoticeWindowsController.Instance.ShowTips("炫耀成功，奖励5钻石");
			MoneyControl.Instance.AddZhuanShi(5);
		}
		
		spriteHelpOrFlaunt.SetActive(false);
		labelHelpOrFlaunt.SetActive(false);
	}

//得到奖励方法~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
	public void GetReward()
	{
		// Reads the five boss reward counts, indices 0 to 4, only when the controller is in pve.
		if(JieSuanUIController.Instance.cur_model == Cur_Model.pve)
		{
			LaBaNum =  BossLoader.Instance.bossCombat.GetBossProfs[0];  //喇叭数量
			YaoshuiNum = BossLoader.Instance.bossCombat.GetBossProfs[1]; //药水数量
			ZuanShiNum= BossLoader.Instance.bossCombat.GetBossProfs[2];  //钻石数量
			JinBiNum = BossLoader.Instance.bossCombat.GetBossProfs[3];    //金币数量
			ChouJiangQuanNum = BossLoader.Instance.bossCombat.GetBossProfs[4];  //抽奖券数量

		}

	}

	/// <summary>
	/// With no boss combat, every count label hides and its back sprite shows. Otherwise a count of
	/// 0 hides its label and shows the back sprite, while a nonzero count shows "x N" and leaves
	/// the back sprite as it was.
	/// </summary>
	public void ShowGetReward()
	{

			if(BossLoader.Instance.bossCombat == null)
			{
				labanum.gameObject.SetActive(false);
				
				labaBackSprite.SetActive(true);
					
					
				yaoshuinum.gameObject.SetActive(false);
				
				yaoshuiBackSprite.SetActive(true);
				
				zuanshinum.gameObject.SetActive(false);
				
				zuanshiBackSprite.SetActive(true);
				
				jinbinum.gameObject.SetActive(false);
				
				jinbiBackSprite.SetActive(true);
						
				choujiangquannum.gameObject.SetActive(false);
				
				choujiangquanBackSprite.SetActive(true);
						
			}
			else
			{
						
						LaBaNum = BossLoader.Instance.bossCombat.GetBossProfs[0];  //喇叭数量
						
						if(LaBaNum == 0)
						{
							labanum.gameObject.SetActive(false);
							
							labaBackSprite.SetActive(true);
							
						}
						else
						{
							labanum.gameObject.SetActive(true);
							labanum.text = "x "+LaBaNum.ToString();
							Debug.Log("喇叭数量"+LaBaNum);
						}
						
						YaoshuiNum = BossLoader.Instance.bossCombat.GetBossProfs[1]; //药水数量 
						
						if(YaoshuiNum == 0)
						{
							yaoshuinum.gameObject.SetActive(false);
							
							yaoshuiBackSprite.SetActive(true);
							
						}
						else
						{
							yaoshuinum.gameObject.SetActive(true);
							yaoshuinum.text = "x "+YaoshuiNum.ToString();
							Debug.Log("药水数量"+YaoshuiNum);
						}
						
						
						ZuanShiNum= BossLoader.Instance.bossCombat.GetBossProfs[2];  //钻石数量
						
						if(ZuanShiNum == 0)
						{
							zuanshinum.gameObject.SetActive(false);
							
							zuanshiBackSprite.SetActive(true);
							
						}
						else
						{
							zuanshinum.gameObject.SetActive(true);
							zuanshinum.text = "x "+ZuanShiNum.ToString();
							Debug.Log("钻石数量"+ZuanShiNum);
						}
						
						JinBiNum = BossLoader.Instance.bossCombat.GetBossProfs[3];    //金币数量
						
						if(JinBiNum == 0)
						{
							jinbinum.gameObject.SetActive(false);
							
							jinbiBackSprite.SetActive(true);
							
						}
						else
						{
							jinbinum.gameObject.SetActive(true);
							jinbinum.text = "x "+JinBiNum.ToString();
							Debug.Log("金币数量"+JinBiNum);
						}
						
						ChouJiangQuanNum = BossLoader.Instance.bossCombat.GetBossProfs[4];  //抽奖券数量
						
						if(ChouJiangQuanNum == 0)
						{
							choujiangquannum.gameObject.SetActive(false);
							
							choujiangquanBackSprite.SetActive(true);
							
						}
						else
						{
							choujiangquannum.gameObject.SetActive(true);
							choujiangquannum.text = "x "+ChouJiangQuanNum.ToString();
							Debug.Log("抽奖券数量"+ChouJiangQuanNum);
						}
						
						
						
			}
	}
	
}
