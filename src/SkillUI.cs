/*
 * Controls the skill button panel, which survives scene loads. Init resets the timer and sets up
 * the skill item with item 300's shop count, and prepares the pet skill item when a pet is chosen.
 * It then starts a hide timer and a delay that keeps the skill item hidden for 4 seconds. After 10
 * seconds of accumulated time, the skill item slides 200 units left over 3 seconds, and the pet
 * skill item is shown afterwards if there is a pet.
 */
using UnityEngine;
using System.Collections;

public class SkillUI : MonoBehaviour 
{
    public static SkillUI Instance;

    private SkillUIItem mSkillUIItem;
    private PetSkillUIItem mPetSkillUIItem;
    private MoveToAction mMoveTo;

    private float mElapTime;
    private System.Action mAfterSkillItemHideAction;
    private UILabel mLabelSkill_price;
    private Vector3 mPos = new Vector3(-260, 100, 0);

    void Awake()
    {
        Instance = this;
        // Keeping the object across scene loads keeps Instance and its cached children valid.
        DontDestroyOnLoad(gameObject);

        mSkillUIItem = gameObject.GetComponentInChildren<SkillUIItem>();
        mPetSkillUIItem = gameObject.GetComponentInChildren<PetSkillUIItem>();
        // MoveToAction is placed on the skill item's own object, so the slide moves that button.
        mMoveTo = ExClass.AddOrGetComponent<MoveToAction>(mSkillUIItem.gameObject);
        mLabelSkill_price = transform.Find("SkillButton/Container/labelSkill_price").GetComponent<UILabel>();
    }

    public void Init()
    {
        mElapTime = 0;
        mAfterSkillItemHideAction = null;
        mPetSkillUIItem.gameObject.SetActive(false);

        if (Pet.hasPet)
        {
            mPetSkillUIItem.Init();
            mAfterSkillItemHideAction = ShowPetSkillUIItem;
        }
        int SkillId = 300;
        int Count = ALLGameTables.ReadAllTables.Instance.GetNumByShopID(SkillId);
        mSkillUIItem.Init(300, "butt_daoju_03", Count);
        gameObject.SetActive(true);

        // SetActive above fires OnEnable, which starts a HideCoroutine. Stopping all coroutines
        // first keeps two timers from both adding to mElapTime.
        StopAllCoroutines();
        StartCoroutine(HideCoroutine());
        StartCoroutine("DelayBampCopterShow");
    }

    IEnumerator HideCoroutine()
    {
        // mElapTime is kept across disable, so OnEnable resumes the remaining time. Example:
        // disabled at 6 seconds, it runs 4 more seconds after re-enabling. Once past 10, the check
        // skips and the slide does not repeat.
        if (mElapTime < 10)
        {
            while (true)
            {
                mElapTime += Time.deltaTime;
                if (mElapTime > 10)
                {
                    break;
                }
                yield return null;
            }
            if (mMoveTo.gameObject.activeInHierarchy)
            {
                mMoveTo.MoveToWithTime(mPos + new Vector3(-200, 0, 0), 3f, mAfterSkillItemHideAction);
            }
            else if (mAfterSkillItemHideAction != null)
            {
                mAfterSkillItemHideAction();
            }
        }

    }

    IEnumerator DelayBampCopterShow()
    {
        mSkillUIItem.gameObject.SetActive(false);
        yield return new WaitForSeconds(4);
        mSkillUIItem.gameObject.SetActive(true);
    }

    void OnEnable()
    {
        StartCoroutine(HideCoroutine());
        mMoveTo.Resume();
    }

    void ShowPetSkillUIItem()
    {
        mPetSkillUIItem.Show();
    }

    public void SetPetSkillUIItemVisibility(bool visibility)
    {
        mPetSkillUIItem.gameObject.SetActive(visibility);
    }
}
