/*
 * A pet skill button that slides into place, uses the pet skill on click, and then shows a
 * shrinking cooldown overlay while its collider is disabled. Init must run before Show or any
 * click. It caches components once, resets the cooldown state, takes the icon from the current pet
 * index and hides the object. Death, revive, enable and quit messages pause or resume the slide
 * and stop or restart the cooldown coroutine. Elapsed time is kept in mCoolDownElapTime, so a
 * restarted cooldown continues where it stopped.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UIButton))]
public class PetSkillUIItem : MonoBehaviour
{

    private UIButton mButton;
    private PetSkillManager mPetSkillMgr;
    private Collider mCollider;
    private UISprite mCoolTimeSprite;
    private MoveToAction mMoveTo;

    /// <summary>
    /// The button's resting local position. Show moves it here from an offset start point.
    /// </summary>
    private Vector3 mPos = new Vector3(-260f, -100f, 0f);
    /// <summary>
    /// Indexed by pet index minus one, so pet index 1 uses the first name. Index 0 or any index
    /// above 8 falls outside the array.
    /// </summary>
    private string[] mIconNames = new string[] { "Chongw_icon_05", "Chongw_icon_02","Chongw_icon_03","Chongw_icon_07",
                                    "Chongw_icon_08","Chongw_icon_01","Chongw_icon_06","Chongw_icon_09"};

    public static int petskillName;
    private float mCoolDownElapTime;
    private bool mIsCollDown;

    private bool mIsInit;

    public void Init()
    {
        if (!mIsInit)
        {
            mIsInit = true;
            mPetSkillMgr = new PetSkillManager();
            mButton = GetComponent<UIButton>();
            mCollider = GetComponent<Collider>();
            mCoolTimeSprite = transform.Find("CoolTime").GetComponent<UISprite>();
            mCoolTimeSprite.gameObject.SetActive(false);
            mMoveTo = gameObject.AddComponent<MoveToAction>();
        }

        // Cooldown state is reset on every Init, but components are fetched only on the first
        // call.
        mIsCollDown = false;
        mCollider.enabled = true;
        mCoolTimeSprite.fillAmount = 1f;

        int spriteIndex = Pet.GetCurPetIndex();
        Debug.Log("宠物技能ID - " + spriteIndex);
        mButton.normalSprite = mIconNames[spriteIndex - 1];
        mCoolTimeSprite.spriteName = mIconNames[spriteIndex - 1];

        gameObject.SetActive(false);
    }

    public void Show()
    {
        // Starts at mPos plus the offset, (-520, -200, 0), and moves to mPos over 3 seconds.
        transform.localPosition = mPos + new Vector3(-260f, -100f, 0f);
        gameObject.SetActive(true);
        mMoveTo.MoveToWithTime(mPos, 3f, null);

        // While the PetWickSkill guide step is unfinished, the newcomer effect is shown and the
        // guide step is started. OnClick hides the effect and records the step.
        if (NewComerGuide.Instance != null && !NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.PetWickSkill))
        {
            transform.FindChild("XinShouEffect").gameObject.SetActive(true);
            NewComerGuide.Instance.StartGuide(NewComerGuide.GuideState.PetWickSkill);
        }
    }

    /// <summary>
    /// 启动计时器
    /// </summary>
    /// <returns>The down coroutine.</returns>
    IEnumerator CoolDownCoroutine()
    {
        int _index = Pet.GetCurPetIndex();
        mCoolTimeSprite.spriteName = mIconNames[_index - 1];
        mIsCollDown = true;
        mCollider.enabled = false;
        // 得到当前技能的冷却时间
        float _time = PassiveSkill.Instance.GetPetSkillCDTime();
        // Elapsed time accumulates across restarts, and the fill runs from 1 down to 0. For a CD
        // of 10 s, after 2.5 s the fill is 0.75.
        while (mCoolDownElapTime < _time)
        {
            mCoolDownElapTime += Time.smoothDeltaTime;
            mCoolTimeSprite.gameObject.SetActive(true);
            mCoolTimeSprite.fillAmount = 1f - mCoolDownElapTime / _time;
            yield return null;
        }
		mCoolTimeSprite.fillAmount = 0;
		mCoolTimeSprite.gameObject.SetActive(false);
		mCollider.enabled = true;
		// Resets the button from any highlighted state once it is clickable again.
		mButton.SetState (UIButtonColor.State.Normal, true); //将技能button设为非高亮
		mIsCollDown = false;
    }

    void OnClick()
    {
        if (mPetSkillMgr != null)
        {
            if (NewComerGuide.Instance != null && !NewComerGuide.Instance.WhetherEndGuideState(NewComerGuide.GuideState.PetWickSkill))
            {
                transform.FindChild("XinShouEffect").gameObject.SetActive(false);
                NewComerGuide.Instance.SetNewGuideState(NewComerGuide.GuideState.PetWickSkill);
            }

              // The skill is used before the cooldown starts, and the collider is disabled only
              // inside the coroutine.
              mPetSkillMgr.UseSkill(false);

            // Elapsed time is reset only here, so restarts after death or re-enabling resume the
            // same cooldown.
            mCoolDownElapTime = 0f;
            StartCoroutine("CoolDownCoroutine");
        }
    }

    void OnPlayerDie()
    {
        if (mMoveTo != null)
        {
            mMoveTo.Pause();
        }
        if (mIsCollDown)
        {
            // mIsCollDown stays true, so OnPlayerFuHuo restarts the coroutine with the elapsed
            // time kept.
            StopAllCoroutines();
        }
    }
    void OnPlayerFuHuo()
    {
        if (mMoveTo != null)
        {
            mMoveTo.Resume();
        }
        if (mIsCollDown)
        {
            StartCoroutine("CoolDownCoroutine");
        }
    }

    void OnEnable()
    {
        if (mMoveTo != null && mMoveTo.IsPause)
        {
            mMoveTo.Resume();
        }
        // Unity stops coroutines when a GameObject is deactivated, so an unfinished cooldown is
        // started again here.
        if (mIsCollDown)
        {
            StartCoroutine("CoolDownCoroutine");
        }
    }
    void OnQuitGame()
    {
        StopAllCoroutines();
    }

}
