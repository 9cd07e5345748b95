/*
 * Drives the in-match HUD. A coroutine started on enable runs a tick every 0.2 seconds to refresh
 * the score, and every fifth tick it advances the elapsed-time label and decays the combo. The
 * same coroutine drains the boost cooldown. Each AddCoin call adds combo-weighted energy, and
 * every full m_fNumBase of energy becomes a stored boost charge, up to two, which MinusJiasuBtn
 * spends. The object also shows or hides the rank rows and passes per-player rank data to them.
 */
using UnityEngine;
using System.Collections;

public class FightMainSet : MonoBehaviour {
	public GameObject[] m_SetRank;
	public GameObject TimeTip;
	public UILabel m_NumLable;
    public GameObject m_SpeedingBtn;
    public UISprite m_SpeedingCD;
    public UISprite m_SpeedingColor;
    /// <summary>
    /// Energy needed for one boost charge; at the default 5000 and 100 energy per coin, fifty coins
    /// fill one charge.
    /// </summary>
    public float m_fNumBase = 5000.0f;
    /// <summary>
    /// Length of one boost in seconds and also the cooldown span: the cooldown fill drains from 1
    /// to 0 over this many seconds.
    /// </summary>
    float m_SpeedingTime = 5.0f;
    private int m_iTime;
    private float m_fNowEnergy = 0;
    /// <summary>
    /// Stored boost charges, kept between 0 and 2 because AddCoin stops adding energy once two are
    /// held.
    /// </summary>
    private int m_iUseful = 0;
    /// <summary>
    /// Energy as it was at the previous one-second tick; if it still equals m_fNowEnergy, no coin
    /// was collected in that second.
    /// </summary>
    private float m_fPreEnergy = 0;
    public GameObject m_GetObj;
    public UILabel m_UsefulLable;
    public GameObject m_Combo;
    public UILabel m_ComboNum;
    private int m_iCombo = 0;
    public UILabel m_ScoreLable;
    public UILabel m_CoinLable;
    private GameObject m_EffectXuli1;
    private GameObject m_EffectXuli2;
    GameObject mPetSkillUIItem = null;

    /// <summary>
    /// Finds the child named PetSkillButton once, so OnEnable only has to toggle it for the current
    /// pet.
    /// </summary>
    void Awake() {
        mPetSkillUIItem = transform.Find("PetSkillButton").gameObject;
    }
	void OnEnable()
	{
		// Started by name so that the name-based StopCoroutine calls in OnDisable and StopAll can
		// stop it.
		StartCoroutine("TimeCount");
		TimeTip.SetActive(true);
        m_iTime = 0;
        m_iCombo = 0;
        m_fNowEnergy = 0;
        m_fPreEnergy = 0;
        m_Combo.SetActive(false);
        m_UsefulLable.text = "0";
        m_iUseful = 0;
        // The button stays disabled until AddJiasuBtn grants the first charge.
        m_SpeedingBtn.GetComponent<UIButton>().enabled = false;
        m_SpeedingBtn.GetComponent<UISlider>().value = 0;
        //没有宠物（宠物ID为0）和BabyE宠物（宠物ID为3）没有气门
        if (Pet.curPetID >= 1 && Pet.GetCurPetIndex() != 3)
        {
            mPetSkillUIItem.SetActive(true);
        }
        else
        {
            mPetSkillUIItem.SetActive(false);
        }
	}
	void OnDisable()
	{
		StopCoroutine("TimeCount");
        
        if (m_EffectXuli1 != null)
        {
            // Destroyed and nulled so that the null checks in AddJiasuBtn create fresh effects
            // after the next enable.
            Destroy(m_EffectXuli1);
            m_EffectXuli1 = null;
		}
        if (m_EffectXuli2 != null)
        {
            Destroy(m_EffectXuli2);
            m_EffectXuli2 = null;
        }
	}
	
	IEnumerator TimeCount()
	{
		// iTemp counts 0.2 s ticks and wraps back once it passes 5 (2, 3, 4, 5, 6 becomes 1), so
		// the inner block runs once every five ticks, which is once a second.
		int iTemp = 1;
		float fTimeAll = 0;
		float fTempInternal = 0;
		while(true){
            fTempInternal = Time.deltaTime;
            fTimeAll += fTempInternal;
            if (fTimeAll > 0.2f)
            {
                iTemp++;
                if (iTemp>5)
                {
                    iTemp -= 5;
                    m_NumLable.text = m_iTime.ToString();
                    m_iTime++;
                    if (m_fPreEnergy == m_fNowEnergy)
                    {
                        m_Combo.SetActive(false);
                        // No energy was gained this second, so the combo decays to 90% and is
                        // truncated: 15 becomes 13.
                        m_iCombo = (int)(0.9f * m_iCombo);
                    }
                    m_fPreEnergy = m_fNowEnergy;
                } 
                m_ScoreLable.text = ScoreMgr.Instance.GetSingleScore().ToString();
                // Only the spent 0.2 s is removed, so leftover time carries over; at most one tick
                // is handled per frame.
                fTimeAll -= 0.2f;
            }
            
            if (m_SpeedingCD.fillAmount > 0)
            {
                // A fill of 1 drains to 0 over m_SpeedingTime seconds of frame time; when it runs
                // out, the button is re-enabled only if a charge remains.
                m_SpeedingCD.fillAmount -= fTempInternal / m_SpeedingTime;
                if (m_SpeedingCD.fillAmount <= 0)
                {
                    m_SpeedingCD.fillAmount = 0;
                    if(m_iUseful > 0)
                    {
                        m_SpeedingBtn.GetComponent<UIButton>().enabled = true;
                    }
                }
            }
		    yield return null;
		}
	}
    /// <summary>
    /// Stops the timer and hides its tip without disabling the HUD; the next OnEnable restarts
    /// both.
    /// </summary>
    public void StopAll()
    {
        TimeTip.SetActive(false);
        StopCoroutine("TimeCount");
    }
    /// <summary>
    /// Spends one charge: it starts the boost, restarts the cooldown and disables the button. When
    /// no charges remain it hides the first effect, which AddJiasuBtn created when the count
    /// reached 1.
    /// </summary>
    public void MinusJiasuBtn()
    {
        MainPlayerController.Instance.FightSpeeding(m_SpeedingTime, 1.5f);
        m_iUseful--;
        m_UsefulLable.text = m_iUseful.ToString();
        m_SpeedingCD.fillAmount = 1;
        m_SpeedingBtn.GetComponent<UIButton>().enabled = false;
        if (m_iUseful < 1)
        {
            m_GetObj.SetActive(false);
            m_SpeedingColor.spriteName = "img_juqi_01";
            m_EffectXuli1.SetActive(false);
        }
        else
        {
            // Going from two charges to one restarts energy collection from empty, because AddCoin
            // gains no energy while two are held.
            if (m_iUseful == 1)
            {
                m_fNowEnergy = 0;
                m_iCombo = 0;
                m_SpeedingBtn.GetComponent<UISlider>().value = 0;
                m_EffectXuli2.SetActive(false);
            }
        }
    }
    /// <summary>
    /// The first charge creates or reactivates the first effect and enables the button, and the
    /// second charge does the same for the second effect; each effect is parented to the button at
    /// its local origin.
    /// </summary>
    private void AddJiasuBtn()
    {
        m_iUseful++;
        m_UsefulLable.text = m_iUseful.ToString();
        if (m_iUseful == 1)
        {
            if(m_EffectXuli1 == null)
            {
                m_EffectXuli1 = Instantiate(Resources.Load("Prefabs/Effect/pvp/Effect_Xuli1")) as GameObject;
                m_EffectXuli1.transform.parent = m_SpeedingBtn.transform;
                m_EffectXuli1.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                m_EffectXuli1.transform.localRotation = Quaternion.identity;
                m_EffectXuli1.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
            else
            {
                m_EffectXuli1.SetActive(true);
            }
            m_SpeedingBtn.GetComponent<UIButton>().enabled = true;
            m_GetObj.SetActive(true);
            m_SpeedingColor.spriteName = "img_juqi_02";
        }
        else
        {
            if (m_iUseful == 2)
            {
                if(m_EffectXuli2 == null)
                {
                    m_EffectXuli2 = Instantiate(Resources.Load("Prefabs/Effect/pvp/Effect_Xuli2")) as GameObject;
                    m_EffectXuli2.transform.parent = m_SpeedingBtn.transform;
                    m_EffectXuli2.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                    m_EffectXuli2.transform.localRotation = Quaternion.identity;
                    m_EffectXuli2.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                }
                else
                {
                    m_EffectXuli2.SetActive(true);
                }
            }
        }
    }
    public void AddCoin()
    {
        m_CoinLable.text = ScoreMgr.Instance.GetSingleCoin().ToString();    // the race's coins, as FightItemSet shows them
        // With two charges stored no energy is gained, and only the coin label above is updated.
        if(m_iUseful == 2)
        {
            return;
        }
        m_Combo.GetComponent<TweenScale>().ResetToBeginning();

        m_fNowEnergy += ReturnPara();
        // Overflow carries over: 4950 + 100 = 5050 against a base of 5000 leaves 50 and grants one
        // charge.
        if (m_fNowEnergy >= m_fNumBase)
        {
            m_fNowEnergy = m_fNowEnergy - m_fNumBase;
            AddJiasuBtn();
        }
        // Reaching two charges empties energy and combo and shows a full slider.
        if (m_iUseful == 2)
        {
            m_fNowEnergy = 0;
            m_iCombo = 0;
            m_SpeedingBtn.GetComponent<UISlider>().value = 1;
        }
        else
        {
            m_SpeedingBtn.GetComponent<UISlider>().value = m_fNowEnergy / m_fNumBase;
        }
    }
    public void ClearCombo()
    {

    }
    //根据Combo倍数返回一个增加量（*/100）
    float ReturnPara()
    {
        // Energy per coin by combo tier: 0–10 gives 100, 11–20 gives 110, and so on up to 150 for
        // 51 and above; a negative combo falls in the first tier.
        float iReturn = 100;
        
        if (m_iCombo < 11)
        {
            iReturn = 100;
        }
        else if (m_iCombo < 21)
        {
            iReturn = 110;
        }
        else if (m_iCombo < 31)
        {
            iReturn = 120;
        }
        else if (m_iCombo < 41)
        {
            iReturn = 130;
        }
        else if (m_iCombo < 51)
        {
            iReturn = 140;
        }
        else if (m_iCombo > 50)
        {
            iReturn = 150;
        }
        return iReturn;
    }
	public void SetMine(int iSerial, string name)
    {
        // iSerial indexes m_SetRank directly, so an index outside the array throws.
        m_SetRank[iSerial].GetComponent<SetRankState>().SetMine(name);
    }
    public void SetOtherInfo(int iSerial, string name, bool eliminated, int DeltaMeter)
    {
        m_SetRank[iSerial].GetComponent<SetRankState>().SetState(name, eliminated,DeltaMeter);
    }
    public void SetRankNum(int iNum)
    {
        // Shows the first iNum rank rows and hides the rest; an iNum of zero or less hides all of
        // them, and one at or above the array length shows all.
        for (int i = 0, iTemp = m_SetRank.Length; i < iTemp; i++)
        {
            if (i < iNum)
            {
                m_SetRank[i].SetActive(true);
            } else {
                m_SetRank[i].SetActive(false);
            }
        }
    }
}
