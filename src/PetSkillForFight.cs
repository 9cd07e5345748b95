/*
 * Runs the pet skill button: OnEnable resets it to ready with the current pet's icon, and
 * UsePetSkill fires the skill and starts a coroutine that disables the button and drains the
 * CoolTime sprite until the cooldown ends.
 */
using UnityEngine;
using System.Collections;

public class PetSkillForFight : MonoBehaviour
{
    private PetSkillManager mPetSkillMgr;
    private UISprite mCoolTimeSprite;
    private UIButton mButton;
    private float mCoolDownElapTime = 0;
    private bool mIsCollDown = false;

    string[] mIconNames = { "butt_jiasu_01", "butt_xiyin_01", "butt_zhuqingting_01", "butt_fuzhi_01", "butt_jiasu_01", "butt_jiasu_01" };

    void Awake()
    {
        mPetSkillMgr = new PetSkillManager();
        mCoolTimeSprite = transform.Find("CoolTime").GetComponent<UISprite>();
        mButton = GetComponent<UIButton>();
    }

    void OnEnable()
    {
        mCoolTimeSprite.fillAmount = 1;
        mButton.enabled = true;
        // The pet index is 1-based and must be 1 to 6 to fit mIconNames.
        mButton.normalSprite = mIconNames[Pet.GetCurPetIndex() - 1];
        SkillEffectMgr.Instance.UseSkillEffect();
    }

    float fBuffCoolTime;

    IEnumerator CoolDownCoroutine()
    {
        mButton.enabled = false;
        // Cooldown is the pet's CD time minus skill-effect entry 15, e.g. 10 minus 2 gives 8 s as
        // fill falls from 1 to 0; a result of 0 or less skips the loop and re-enables the button
        // at once.
        float time = mPetSkillMgr.GetCurPetSkillCDTime() - SkillEffectMgr.Instance.skillEffectValues[15];
        while (mCoolDownElapTime < time)
        {
            mCoolDownElapTime += Time.smoothDeltaTime;
            mCoolTimeSprite.fillAmount = 1 - mCoolDownElapTime / time;
            yield return null;
        }
        mCoolTimeSprite.fillAmount = 0;
        mButton.enabled = true;
    }

    public void UsePetSkill()
    {
        mPetSkillMgr.UseSkill(true);
        mCoolDownElapTime = 0;
        StartCoroutine("CoolDownCoroutine");
    }

    void OnQuitGame()
    {
        StopAllCoroutines();
    }
}
