/*
 * Drives the in-run HUD: each frame it copies score, distance and coin totals from ScoreMgr into
 * labels, and it runs a combo system fed by AddCombo. AddCombo counts pickups, climbs tiers from
 * the JSON "Combo" table and fills an energy slider. Once the slider is full and no boss fight or
 * special road is active, the combo countdown coroutine calls ScenePath.EnterCloudScene. The
 * coroutines started in OnEnable poll shared flags (ComboTrue, startdaojishi, IsFullengry) to pop
 * the counter and reset the combo when pickups stop. Other members handle the fly-road power
 * widget, revive tips and the gap to the best score, reached through the static m_sInstance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NormalMainSet : MonoBehaviour {


	public int taskscore = 280;


	public UnityEngine.UI.Text m_CoinLable;
	public UnityEngine.UI.Text m_ScoreLable;
	public UnityEngine.UI.Text mLabel_distance;
	public GameObject vipTips;
	/// <summary>
	/// Set by the first instance to wake; later instances leave it pointing at the first.
	/// </summary>
	public static NormalMainSet m_sInstance = null;
	public GameObject m_chongzhifuhuo;
	public GameObject m_YaoshuiFuHuo;
	public GameObject m_ZuanshiFuHuo;
	public GameObject m_gFuHuoBG;
	public UISprite m_Score;
	private bool IsComOver = true;
	/// <summary>
	/// Display state for NumberShow, passed by ref: L is the digit count last laid out, S the combo
	/// count at which the next sprite set is chosen, J the sprite-set suffix. ResetCombo restores
	/// 2, 500 and empty.
	/// </summary>
	private int L = 2;
	private int S = 500;
	private string J = string.Empty;
   
	private GameObject m_Combotimes;
	private GameObject m_Combo;
	/// <summary>
	/// Current tier key into mComboMap, starting at 1; ComboNumberManage raises it up to 16 and
	/// ResetCombo puts it back to 1.
	/// </summary>
	private int ComboId = 1;
	public UISlider m_EnergyCombo;
	/// <summary>
	/// ComboEnergy that fills the slider; each AddCombo moves the slider by its energy divided by
	/// this, e.g. 150 / 40000 = 0.00375.
	/// </summary>
	public int FullEnergySize = 40000;
	public float smallcoinEnergy = 100f;
	public float bigcoinEnergy = 500f;
	/// <summary>
	/// Combo count from which AddCombo sets ComboTrue, so the counter is never shown below it.
	/// </summary>
	public int showNumber_small = 20;
	private int m_ComboNumber = 0;
	private UILabel m_CoidAddCombo;
	 public UILabel m_cloudadd;
    public GameObject JiaSuQianJinTips;
	/// <summary>
	/// Seconds since the last combo pickup, advanced in 0.1 s steps by DaojishiCombo while
	/// startdaojishi is true.
	/// </summary>
	private float ComboDaojishitime = 0;
	public int ComboEnergy = 0;
	private UILabel mLabel_remianScore;

	private UILabel chongzhihaichaLabel;
	private UILabel HaichaLabel;

	private UILabel haiCHiLabel;

	/// <summary>
	/// Tier table keyed by ComboInfo.ID; ComboNumberManage reads keys 2 and ComboId + 1 up to 16,
	/// so the JSON needs those IDs, and a repeated ID makes Dictionary.Add in Awake throw.
	/// </summary>
	public Dictionary<int, ComboInfo> mComboMap;
	private GameObject _awardProp;
	private UISprite _spriteProp;
	private UILabel _labelPropCount;
	private float _delaytime = 0;
	private bool _showMoveToAction = false;
	[HideInInspector]
	public bool IsTriggeCloud = false;
	[HideInInspector]
	public bool ComboTrue = false;
	private bool clouddown = false;
	private bool startdaojishi= false;
	/// <summary>
	/// Set when the slider reaches 1; DaojishiCombo consumes it to enter the cloud scene.
	/// </summary>
	public bool IsFullengry = false;

	private UILabel fuhuoshu;
	private UILabel FuHuocishu;
	public int remainFuHuocishu = 0;
	public UILabel zuanshixiaofei;
	public GameObject yaoshuifuhuocishubackground;
	public GameObject yaoshuifuhuocishu;
	public GameObject zuanshifuhuocishubackground;
	public GameObject zuanshifuhuocishu;
	public GameObject chongzhifuhuobackground;
	public GameObject chongzhifuhuocishu;
	public int friutcoinEnergy;
	public GameObject ZuanzhiCount;
	public GameObject YaoShuiLabel;
	public GameObject YaoShuiNum;
	public GameObject YaoshuiFuhuoTip;
	public GameObject YaoShuiPurchase;
	public GameObject ZuanShuiLabel;
	public GameObject ZuanShiNum;
	public GameObject ZuanShiFuhuoTip;
	public GameObject ZuanShiPurchase;
	public GameObject ZuanShiXNum;
	public GameObject  yongwancishu;
	public GameObject zuanshiyongwan;
	public GameObject zuanshilabel;
	public GameObject yaoshuityongwancishu;
	public GameObject yaoshuiyongwan;
	public GameObject yaoshuilabel;
	private UISprite FuhuospriteProp;
    private UILabel FuhuolabelPropCount;
    private UISprite yaoshuispriteProp;
    private UILabel yaoshuilabelPropCount;
    private UISprite chongzhispriteProp;
    private UILabel chongzhilabelPropCount;
	/// <summary>
	/// When true and energy is already at the cap, AddCombo returns before the full-energy flag and
	/// the counter pop are set.
	/// </summary>
	public bool CloseCloud;

	public GameObject _labelComplete;
	public GameObject _widgetRemainScore;

	public UISprite haichasprite;
	public UISprite fenhsusprite;
	public GameObject Yicomplete;
	//续航执法任务
	public UISprite chongzhihaichasprite;
	public UISprite chongzhifenhsusprite;
	public GameObject chongzhiYicomplete;
	//一共执法任务
	public UISprite HaiChasprite;
	public UISprite Fenshusprite;

	public GameObject yiComplete;

	public int tag1;
	public int tag2;

	public int fuhuocishu=0;

	public int cishutag=0;


	// 充值大礼包
	public GameObject ChongZhiAward;

	// 钻石大礼包
	public GameObject YaoshuiChongWuAward;

	// 钥匙大礼包
	public GameObject ZuanshiChongWuAward;

	public GameObject _flyRoadPower;

	public GameObject _flyRoadFlyUpButton;

	public GameObject _comboEffect;

	public GameObject _spriteAddScore;

	public UILabel _labelAdd;

	public int jianglispritePropCunchuItemId = 0;

	public int jianglispritedaojuNUm = 0;

	private bool _targetScoreOut;

	/// <summary>
	/// Refreshes the coin and score labels at once; the pickup sound plays only when the coin label
	/// is assigned.
	/// </summary>
	public void AddCoin()
	{
		if (m_CoinLable != null) 
		{
			m_CoinLable.text = ScoreMgr.Instance.GetSingleCoin ().ToString ();
			SoundManager.instance.PlayingSound("GetCoin");
		}

		if (m_ScoreLable != null) {
			m_ScoreLable.text = ScoreMgr.Instance.GetSingleScore().ToString ();
		}



	}



	/// <summary>
	/// Spawns a copy of vipTips under this HUD at (0, 25, 0) with fixed text: type 1 always reads
	/// +10 coins; for any other type, num 5 gives +5 coins and every other num gives +400 score.
	/// </summary>
	public void ShowScoreOrCoinGetTips(int num,int type)
	{
		
        GameObject tips = (GameObject)Instantiate (vipTips);
        tips.transform.parent = this.gameObject.transform;
        tips.SetActive(true);
        tips.transform.localPosition = new Vector3(0.0f, 25.0f,0.0f);

		if (type == 1) {
			tips.GetComponent<UnityEngine.UI.Text> ().text = "Coin  +10";
		} else {
			if (num == 5) {
				tips.GetComponent<UnityEngine.UI.Text> ().text = "Coin  +5";
			} else {
				tips.GetComponent<UnityEngine.UI.Text> ().text = "Score  +400";
			}
		}

	}
	void Update()
	{
		// 每帧都要将玩家的分数自动更新
		if (m_ScoreLable != null) {
			m_ScoreLable.text = ScoreMgr.Instance.GetSingleScore().ToString ();
		}
		if(mLabel_distance != null){
			// Distance is cast to int, dropping the fraction, e.g. 123.9 shows as 123.
			mLabel_distance.text = ((int)ScoreMgr.Instance.GetDistance()).ToString ();
		}
		if (m_CoinLable != null) {
			m_CoinLable.text = ScoreMgr.Instance.GetSingleCoin ().ToString ();
		}

	}

	void Awake()
	{
		if(m_sInstance == null)
		{
			m_sInstance = this;
		}
		// the combo table and the combo HUD (ComboSys), counted from here (awake: the speed race counts coins on it unseen)
		mComboMap = new Dictionary<int, ComboInfo>();
		foreach (ComboInfo c in JSonTable.ReadFromJSonFile<ComboInfo>("Combo"))
			mComboMap.Add(c.ID, c);
		// These lookups throw if ComboSys/Combo, its times child or ComboSys/CoinAdd is missing
		// under this object.
		m_Combo = transform.FindChild("ComboSys/Combo").gameObject;
		m_Combotimes = transform.FindChild("ComboSys/Combo/times").gameObject;
		m_CoidAddCombo = transform.FindChild("ComboSys/CoinAdd").GetComponent<UILabel>();
	}

	void FixedUpdate()
	{

	}

	public void HidePauseButtonForBossGuide()
	{
		this.transform.FindChild ("Pause").gameObject.SetActive (false);
	}
	public void ShowPauseButtonForBossGuide()
	{
		if (!this.transform.FindChild ("Pause").gameObject.activeSelf) {
			this.transform.FindChild ("Pause").gameObject.SetActive (true);

		}
	}
    /// <summary>
    /// After a 4 s delay, eases _awardProp toward (-580, 226) by 2 × deltaTime of the remaining gap
    /// each frame; the loop has no exit, so it runs until stopped or this GameObject is
    /// deactivated.
    /// </summary>
    IEnumerator TargetScoreOut()
    {
        yield return new WaitForSeconds(4f);
        while (true)
        {
            _awardProp.transform.localPosition = Vector3.Lerp(_awardProp.transform.localPosition
                   , new Vector3(-580f, 226f, 0f), 2f * Time.deltaTime);
            yield return null;
        }
      

    }

    public void ShowFlyRoadPower()
	{
        if (_flyRoadPower)
		{
            _flyRoadPower.SetActive(true);
		    _flyRoadFlyUpButton.SetActive(true);
            // The fly-up button's first child is shown only while the FlyScene guide step isn't
            // finished; ButtonFlyUpCallBack hides it again.
            if (!NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.FlyScene)
                && _flyRoadFlyUpButton.transform.GetChild(0).gameObject != null)
            {
                _flyRoadFlyUpButton.transform.GetChild(0).gameObject.SetActive(true);
            }
		}
	}

	public void HideFlyRoadPower()
	{
        if (_flyRoadPower)
        {
            _flyRoadPower.SetActive(false);
            _flyRoadFlyUpButton.SetActive(false);
        }
	}


    /// <summary>
    /// Does nothing outside the fly road. Otherwise it shows the widget and pulls it toward a point
    /// 0.5 left and 2.1 up in the player's local space, projected through the main camera to screen
    /// and back through the UI camera with z set to 0; lerping by 10 × deltaTime smooths the
    /// follow.
    /// </summary>
    private void SetFlyRoadPowerUIPosition()
	{
        if (_flyRoadPower && ScenePath.Instance.mIsInFlyRoad)
		{
            ShowFlyRoadPower();
			Transform trans = MainPlayerController.Instance.PlayerObject.transform;
			Vector3 _uiPosition = trans.TransformPoint(new Vector3(-0.5f, 2.1f, 0f));

			_uiPosition = Camera.main.WorldToScreenPoint(_uiPosition);
			_uiPosition = UICamera.currentCamera.ScreenToWorldPoint(_uiPosition);
			_uiPosition = new Vector3(_uiPosition.x, _uiPosition.y, 0f);
            _flyRoadPower.transform.position = Vector3.Lerp(_flyRoadPower.transform.position, _uiPosition, Time.deltaTime * 10f);
		}
	}

	void OnEnable () { // each time the HUD shows: hiding it stops these
		// Both loop for as long as they run, polling ComboTrue and startdaojishi instead of being
		// started per combo.
		StartCoroutine("showNum");
		StartCoroutine("DaojishiCombo");
	}
	public void suspendCombo()
	{
		// Stops the countdown and hides ComboSys without clearing the combo count or energy;
		// ReStarCombo shows it again on the next pickup in normal mode.
		startdaojishi = false;
		ComboDaojishitime = 0;
		this.transform.FindChild ("ComboSys").gameObject.SetActive (false);	
	}
	public void ReStarCombo()
	{
		// Only normal mode re-shows ComboSys; other modes leave it as it is.
		if (MainPlayerController.Instance.m_GameType != GAMETYPE.NORMAL_MODE)
		{
			return;
		}
		if (this.transform.FindChild ("ComboSys") != null && ! this.transform.FindChild ("ComboSys").gameObject.activeSelf) {
						this.transform.FindChild ("ComboSys").gameObject.SetActive (true);	
				}
		}
    /// <summary>
    /// 判定Combo衰退
    /// </summary>
    void ResetCombo()
    {
        // Returns the combo fields, digit layout and ScoreMgr.ParaCombo to their starting values
        // and hides the counter; clearing IsTriggeCloud lets AddCombo count again, and m_Combo is
        // shrunk to 0.01 scale.
        L = 2;
        S = 500;
        J = string.Empty;
        m_Combo.GetComponent<UISprite>().spriteName = "img_combo_01";
        m_Combotimes.transform.localPosition = new Vector3(155, 0f, 0f);
        m_Combotimes.transform.FindChild("3").gameObject.SetActive(false);
		m_Combotimes.transform.FindChild("4").gameObject.SetActive(false);
        m_CoidAddCombo.text = "金币分数加成 0% ";
        ComboId = 1;
     
        m_ComboNumber = 0;
        startdaojishi = false;
        ComboTrue = false;
        ComboDaojishitime = 0;
        IsFullengry = false;
        IsTriggeCloud = false;
        m_Combo.SetActive(false);
        m_CoidAddCombo.gameObject.SetActive(false);
        ScoreMgr.Instance.ParaCombo = 0;
		m_Combo.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
      
    }

    IEnumerator showNum()
    {
        m_Combo.SetActive(false);
        while (true)
        {
            float weiyi = 1.1f;
            if (ComboTrue)
            {
                ComboTrue = false;
                NumberShow(ref L, ref S, ref J);
                m_Combo.SetActive(true);
                float time = 0.12f;
				// Each pop starts the digits at 0.45 scale and multiplies by 1.1 twice per 24 ms
				// pass, i.e. ×1.21 per pass, while time counts down from 0.12 s.
				m_Combotimes.transform.localScale = new Vector3(0.45f,0.45f, 0.45f);
                while (time >= 0)
                {
                    yield return new WaitForSeconds(0.012f);
                    m_Combotimes.transform.localScale = m_Combotimes.transform.localScale * weiyi;
                    yield return new WaitForSeconds(0.012f);
                    m_Combotimes.transform.localScale = m_Combotimes.transform.localScale * weiyi;
                    time -= 0.012f * 2;
                }
            }
            yield return null;
        }
        
    }

    void NumberShow(ref int l, ref int s, ref string j)
    {
        // Caps the count at four digits, the most this method writes (children "1" to "4").
        if (m_ComboNumber >= 9999)
        {
            m_ComboNumber = 9999;
        }
        string i = m_ComboNumber.ToString();
        // On a change of digit count, walks l down from its old value, activating children l+1
        // down to 3; e.g. going from 3 to 4 digits turns on "4" then "3". Hiding children is left
        // to ResetCombo.
        if (i.Length != l)
        {
            while (l > 1)
            {
                m_Combotimes.transform.FindChild((l + 1).ToString()).gameObject.SetActive(true);
                l = l - 1;
            }
            l = i.Length;
        }
        // Sprite set switches at fixed counts: 500–999 uses suffix 2 and waits for 1000; 1000 and
        // above uses suffix 3, with the next threshold 10000 beyond the 9999 cap.
        if (m_ComboNumber >= s)
        {
            if (m_ComboNumber >= 500 && m_ComboNumber < 1000)
            {
                j = "2";
                s = 1000;
            }
            if (m_ComboNumber >= 1000)
            {
                j = "3";
                s = 10000;
            }
            m_Combo.GetComponent<UISprite>().spriteName = "img_combo_0" + j;
        }
        // Each digit picks its sprite by set and digit, e.g. count 512 in set 2 gives
        // img_shuzi2_05, img_shuzi2_01 and img_shuzi2_02 on children 1 to 3.
        for (int x = 0; x < i.Length; x++)
        {
            m_Combotimes.transform.FindChild((x+1).ToString()).gameObject.GetComponent<UISprite>().spriteName =
                      "img_shuzi" + j + "_0" + i.Substring(x, 1);
        }
       
    }
	public void SetComboEnergy()
	{
		// Scales the coin energies by the passive-skill bonus; each call multiplies the current
		// values again, so 100 with a 0.2 bonus becomes 120 after one call and 144 after two.
		smallcoinEnergy = smallcoinEnergy * (1f + PassiveSkill.Instance.ComboSpeedAdd ());
		bigcoinEnergy = bigcoinEnergy * (1f + PassiveSkill.Instance.ComboSpeedAdd ());
        friutcoinEnergy = PassiveSkill.Instance.PVEAllfruitItemAddEnergy();

		Debug.Log (" friutcoinEnergy" + friutcoinEnergy);

	}

    public void AddCombo(int energy)
    {
		// Pickups add nothing in item mode, during the cloud scene or in single mode.
		if (MainPlayerController.Instance.m_GameType == GAMETYPE.ITEM_MODE)
		{
			return;
		}
		if (IsTriggeCloud)
		{
			return;
		}
		if (GameMessageMgr.Instance.mIsSingleModel)
		{
			return;
		}
        ReStarCombo();
        // The countdown restarts and the tier is checked before the energy is added, so the bonus
        // below uses the tier this pickup reached.
        m_ComboNumber++;
      
        ResetCountDown();
        ComboNumberManage();
        // Energy gets the current tier's bonus, truncated: 100 at a 0.5 bonus adds 150.
        int temp = (int)(energy * (1.0f +this.mComboMap[ComboId].COMBO_EnergyBonus));
        ComboEnergy += temp;

        // The slider grows unless the energy is over the cap or the player is both in the cloud
        // and on the sink road; otherwise the slider is pinned at 1 and ComboEnergy clamped to
        // FullEnergySize.
        if (ComboEnergy <= FullEnergySize && (!ScenePath.Instance.mIsInCloud||!ScenePath.Instance.mIsInSinkRoad))
        {
			m_EnergyCombo.value = m_EnergyCombo.value + (temp*1.0f / FullEnergySize); 
			m_cloudadd.text = ((int)(m_EnergyCombo.value*100)).ToString()+"%";

		}
		else 
		{
			m_EnergyCombo.value = 1f; 

			ComboEnergy = FullEnergySize;
			if( CloseCloud == true )
				return;
		}	
        // Energy counts as full only when the slider reads exactly 1, which the pinning branch
        // guarantees.
        if (m_EnergyCombo.value == 1)
        {
            IsFullengry = true;
        }
   
        if (m_ComboNumber >= showNumber_small)
        {
            ComboTrue = true;
        }
    }

    void ComboNumberManage()
    {
        // Below tier 2's COMBO count the bonus label is hidden and the score bonus is zero.
        if (m_ComboNumber < mComboMap[2].COMBO && m_CoidAddCombo)
        {
            m_CoidAddCombo.gameObject.SetActive(false);
            ScoreMgr.Instance.ParaCombo = 0;
            return;
        }
        if (ComboId >= 16)
        {
            return;
        }
        // The tier rises by at most one per call once the count reaches the next tier's COMBO. The
        // label shows only for a non-zero gold-score bonus, as bonus × 100, e.g. 0.25 shows 25%.
        if (m_ComboNumber >= mComboMap[ComboId + 1].COMBO)
        {
            ComboId++;
            if (this.mComboMap[ComboId].COMBO_GoldScoreBonus != 0)
            {
                m_CoidAddCombo.text = "金币分数加成" + (this.mComboMap[ComboId].COMBO_GoldScoreBonus * 100).ToString()+"%";
                m_CoidAddCombo.gameObject.SetActive(true);
            }
            ScoreMgr.Instance.ParaCombo = this.mComboMap[ComboId].COMBO_GoldScoreBonus;
        }
    }

	void ResetCountDownByNor()
	{
		ResetCombo();
		m_Combo.SetActive(false);
	    
	}

	void ResetCountDown()
	{

		// Restarts the decay clock from zero for DaojishiCombo to watch.
		startdaojishi = true;
		ComboDaojishitime = 0;
	

	}



    IEnumerator DaojishiCombo()
    {
        while (true)
        {
			if (startdaojishi == true)
			{
				yield return new WaitForSeconds(0.1f);
				ComboDaojishitime += 0.1f;
				// Tier countdown is stored in milliseconds; e.g. 3000 with a 0.5 s passive bonus
				// resets the combo after 3.5 s without a pickup, about 35 ticks.
				if(ComboDaojishitime >= this.mComboMap[ComboId].COMBO_CountdownTime/1000f + PassiveSkill.Instance.ComboTimeAdd())
				{
					ResetCountDownByNor();
				}
			 
			}
			if (BossLoader.Instance != null && BossLoader.Instance.bossCombat != null // no loader yet as the scene wakes the HUD; the boss comes with the first normal run (BossLoader.OnStartGame), not the guided one
				&& !BossLoader.Instance.bossCombat.IsOnBossCombating
				&& ScenePath.Instance.mSpecialRoad == false
				&& IsFullengry == true)
			{
				// Entering the cloud scene stops the countdown, pins the slider at 100% and sets
				// IsTriggeCloud, so AddCombo ignores pickups until ResetCombo.
				ComboTrue = false;
				startdaojishi = false;
				ComboDaojishitime = 0;
				m_EnergyCombo.value = 1;
				m_cloudadd.text="100%";
				IsFullengry = false;
				ScenePath.Instance.EnterCloudScene();
				IsTriggeCloud = true;
				

			}
           
			yield return null;
        }
    }

	public void HideComboUI()
	{
		m_Combo.SetActive(false);
    }

	public void ShowCombo()
	{
		m_Combo.SetActive(true);
	}

	IEnumerator CloudDownCombo()
	{	
		while (true)
		{
			if(clouddown == true)
			{
				// While clouddown is true, drains the slider by 0.03 every 0.05 s, about 1.7 s
				// from full, and clears clouddown once the slider reads 0.
				m_EnergyCombo.value -= 0.03f;
				m_cloudadd.text = ((int)(m_EnergyCombo.value*100)).ToString()+"%";
				yield return new WaitForSeconds(0.05f);
				if(m_EnergyCombo.value ==0)
				{
					m_cloudadd.text="0%";
					clouddown=false;
				}
			}
			yield return null;
		}
	}
	public void ShowFuHuoTips()
	{
		// Stopping first by name keeps one pending tip sequence, so calling again restarts the
		// delay.
		StopCoroutine ("ShowFuHuoTipsCoroutine");
		StartCoroutine ("ShowFuHuoTipsCoroutine");
	}
	IEnumerator ShowFuHuoTipsCoroutine ()
	{
		yield return new WaitForSeconds (1.0f);
		this.transform.parent.Find ("FuHuoDaoJiShi").gameObject.SetActive (true);
		// A tag of 1 cuts the second wait to one frame and is cleared, so the shortcut applies to
		// one call only.
		if (tag == 1) {
			yield return null;
			tag = 0;
		} else {
			yield return new WaitForSeconds (3.0f);
		}
		// mShowType picks which revive countdown panel fills in its info; other values show none.
		if (FuHuoNet.mShowType == 1) {
			FuHUOShanXingDAOJiShi.instance.ShowInfo ();	 
		} else if (FuHuoNet.mShowType == 2) {
			FuHuoZuanshiDaojishi.instance.ShowInfo ();	
		} else if (FuHuoNet.mShowType == 3) 
		{
			fuhuochongzhidaojishi.instance.ShowInfo ();		
		}
	}
	public void HideFuHuoTips()
	{
		// Hides the revive panel for the current mShowType and the shared background; types 2 and
		// 3 need their panels assigned, while type 1 checks for null.
		if(FuHuoNet.mShowType == 1 &&m_YaoshuiFuHuo != null){
			m_YaoshuiFuHuo.SetActive(false);
		}
		if (FuHuoNet.mShowType == 2) 
		{
			m_ZuanshiFuHuo.SetActive(false);	
		}
		if (FuHuoNet.mShowType == 3) 
		{
			m_chongzhifuhuo.SetActive(false);		
		}
		if (m_gFuHuoBG) 
		{
			m_gFuHuoBG.SetActive(false);
		}
	}

    public void HurtInFlyRoad(bool needShowBlink)
    {
    }


	public void AddEnergy()
	{
       
	}

	public void EnterFlyRoad()
	{
		// Started by name so ExitFlyRoad can stop it by the same name.
		StartCoroutine("ReduceEngryEveryTenSecends");
	}
	
	public void ExitFlyRoad()
	{
		//防止第二次调试时候 产生两个协程
		MainPlayerController.Instance.CloseFlyDown();
		StopCoroutine ("ReduceEngryEveryTenSecends");
	}

	IEnumerator ReduceEngryEveryTenSecends()
	{
		while (true)
		{
			// Calls HurtInFlyRoad every 10 s until stopped.
			yield return new WaitForSeconds (10f);
			HurtInFlyRoad(false);
		}
	}

	IEnumerator InviniabelInFlyRoad(bool needBlink)
	{
		// Holds the flag true while blinking the renderers on the player's direct children 30
		// times at 0.1 s, 3 s in all, then turns each back on. Without blinking the flag is set
		// and cleared in the same frame; deeper descendants are untouched.
		_isInvincibleInFlyRoad = true;
		bool show = false;
		if (needBlink)
		{
			for (int i = 0; i < 30; ++i)
			{
				yield return new WaitForSeconds(0.1f);
				show = !show;
				for (int j = 0; j < MainPlayerController.Instance.PlayerObject.transform.childCount; ++j)
				{
					if (MainPlayerController.Instance.PlayerObject.transform.GetChild(j).GetComponent<Renderer>())
					{
						MainPlayerController.Instance.PlayerObject.transform.GetChild(j).GetComponent<Renderer>().enabled = show;
					}
				}
			}
		}

		for (int j = 0; j < MainPlayerController.Instance.PlayerObject.transform.childCount; ++j)
		{
			if (MainPlayerController.Instance.PlayerObject.transform.GetChild(j).GetComponent<Renderer>())
			{
				MainPlayerController.Instance.PlayerObject.transform.GetChild(j).GetComponent<Renderer>().enabled = true;
			}
		}
		_isInvincibleInFlyRoad = false;
	}
        
	public void InitFlyRoadDate()
	{
	}
    /// <summary>
    /// 按下飞行按钮，下落速度减小，加速度设为0
    /// </summary>
    public void ButtonFlyUpCallBack(GameObject button)
    {
        MainPlayerController.Instance.FlyUp();
        // With the guide running, hides the button's first child, which ShowFlyRoadPower turns on
        // during the guide.
        if (NewComerGuide.Instance != null && NewComerGuideRootNode.Instance != null)
        {
            button.transform.GetChild(0).gameObject.SetActive(false);
        }
       
    }


    public void ShowComboEffect()
    {
        // CancelInvoke with no argument cancels every Invoke on this component, so a new call
        // restarts the drain instead of running two.
        CancelInvoke();
        _tempTime = Time.time;
        _hasReduceTime = 0f;
        InvokeRepeating("StartReduceComboEnery", 0.00f, 0.1f);
        // A new effect instance is made on every call and parented under ComboSys/ComboEnergy at
        // 90× scale.
        GameObject comboEffect = Instantiate(Resources.Load("skeletonAnimation/comob/comobEffect")) as GameObject;
        _comboSlider = transform.FindChild("ComboSys/ComboEnergy").GetComponent<UISlider>();
        GameObject energyObj = transform.FindChild("ComboSys/ComboEnergy").gameObject;
        if (energyObj)
        {
            comboEffect.transform.parent = energyObj.transform;
            comboEffect.transform.localPosition = new Vector3(21f, 248f, 0f);
            comboEffect.transform.localScale = new Vector3(90f, 90f, 90f);
        }

    }

    void StartReduceComboEnery()
    {
        // The slider shows time left out of _reduceTime: 6 s after the start it reads (15 − 6) /
        // 15 = 0.6, i.e. 60%. Once elapsed passes 15 s it stops updating, the value is at or below
        // 0 and the drain ends.
        if (_hasReduceTime <= _reduceTime)
        {
            _hasReduceTime = Time.time - _tempTime;
        }
        _comboSlider.value = (_reduceTime - _hasReduceTime) / _reduceTime;
		
		m_cloudadd.text = ((int)(_comboSlider.value*100)).ToString()+"%";
        if (_comboSlider.value <= 0f)
        {
            StopReduceComboEnery();

        }
    }

    public void StopReduceComboEnery()
    {
        // Ends the repeating drain and leaves the cloud scene.
        CancelInvoke();
        ScenePath.Instance.ExitCloudScene();
    }


	/// <summary>
	/// Best score read in showhi, and the gap to it shown by Iss.
	/// </summary>
	int hiscore;
	int nowshowscore;

	/// <summary>
	/// Keeps Iss running; once false, Iss ends as soon as the gap is positive.
	/// </summary>
	public bool IsCountdownhs = true;
	public void showhi ()
	{
		// With no stored best score (0 or less) nothing is shown; otherwise the hss panel shows it
		// and Iss restarts.
		hiscore = MM_DATA.GetScoreData (); 
		if (hiscore > 0) 
		{
			this.transform.parent.Find ("Panel/hss").gameObject.SetActive (true);
			this.transform.parent.Find ("Panel/hss/hs").GetComponent<UnityEngine.UI.Text>().text = hiscore.ToString ();
			StopCoroutine ("Iss");
			StartCoroutine ("Iss");		
		}
	}

	IEnumerator Iss()
	{
		while (IsCountdownhs ||nowshowscore<=0) 
		{

			// Shows best score minus current score every two frames, e.g. 5000 − 3200 = 1800; at 0
			// or below it shows 0 and hides the panel.
			nowshowscore = (hiscore - ScoreMgr.Instance.GetSingleScore());
			if (nowshowscore <= 0) {
				nowshowscore = 0;
				this.transform.parent.Find ("Panel/hss").gameObject.SetActive (false);
			}
			this.transform.parent.Find ("Panel/hss/hs").GetComponent<UnityEngine.UI.Text>().text = nowshowscore.ToString ();
			yield return null; 
			yield return null; 
		}
		yield return null; 
	}

	/// <summary>
	/// True only while InviniabelInFlyRoad runs.
	/// </summary>
	public bool _isInvincibleInFlyRoad;

	private UISlider _comboSlider;
	private float _hasReduceTime = 0f;
	/// <summary>
	/// Length in seconds of the drain started by ShowComboEffect.
	/// </summary>
	private float _reduceTime = 15.0f;
	private float _tempTime;

	/// <summary>
	/// Set to 1 to make ShowFuHuoTipsCoroutine skip its 3 s wait once; the coroutine clears it.
	/// </summary>
	public int tag;
	public int _powerCountInFlyRoad = 4;

	/// <summary>
	/// One row of the Combo JSON table: COMBO is the count that reaches the tier; the energy bonus
	/// is applied as 1 + bonus and the gold-score bonus shown × 100 as a percent;
	/// COMBO_CountdownTime is in milliseconds; ID is the map key.
	/// </summary>
	public class ComboInfo
	{
		public int COMBO;
		public float COMBO_EnergyBonus;
		public float COMBO_GoldScoreBonus;
		public float COMBO_CountdownTime;
		public int ID = 1;
	}
}
