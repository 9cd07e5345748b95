/*
 * Handles the player's trigger contacts during a run and the timed power-ups. OnTriggerEnter
 * ignores contacts while the scene is not playing. It then tries Item, BossItem, FightItem and
 * FightItemEnd in that order and handles only the first match. Magnet, SWeetRing and FeiXie each
 * restart a named coroutine that counts the duration down by frame time and then undoes the
 * effect. Jiasutai works out the missing speed up to a cap and starts ChangeSpeed to drive
 * SpeedInc.
 */
using UnityEngine;
using System.Collections;

public class RoleCollision : MonoBehaviour
{
    public float timeMagnet;
    public float timeSprint;
    public float timeSweetRing;
    public float timeFeiXie;
    public float timeJiaSuTai;
    public bool _speedMomentAdd;
    public float _addTime;
    public float _reduceTime;
    public float _needAddSpeed;
    public float speedMax;
    public int countBaoXiang;
    public GameObject magnet;
    public static RoleCollision Instace;
    public PetSkillManager _petSkillManager;
    /// <summary>
    /// Added to every duration passed to Magnet, SWeetRing and FeiXie, e.g. 5 s becomes 6 s with
    /// the default of 1.
    /// </summary>
    public float prolongPropTime = 1f;
    public float _addSprintTime = 5f;

    void Awake()
    {
        Instace = this;
        _petSkillManager = new PetSkillManager();
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (!ScenePath.Instance.IsPlaying)
            return;

        // A collider on a child object is resolved through GetComponentInParent, so an item whose
        // collider sits below its root still counts.
        Item item = other.GetComponent<Item>();
        if (item == null)
            item = other.GetComponentInParent<Item>();
        if (item != null)
        {
            if (item.name.Equals("ItemSprint") || item.name.Equals("ItemSprint(Clone)"))
            {
                Debug.Log("开启SpeedUpCameraEffect");
                CameraPosition.Instance.startSpeedUpCameraEffect();
            }
            // Knock-away applies only when the item allows it and the player is in the hit-away
            // state; both branches push forward with 8000 plus 800 upward and add the same score.
            if (item.isHitAway && MainPlayerController.Instance.IsHitAway)
            {
                Vector3 force;
                if (other.transform.position.x > transform.position.x)
                {
                    force = MainPlayerController.Instance.transform.parent.forward * 8000f + new Vector3(0f, 800f, 0f);
                    ScoreMgr.Instance.PlusScore(PassiveSkill.Instance.GetHitAwayRoadblockScore() + item.scoreAdd);
                }
                else
                {
                    force = MainPlayerController.Instance.transform.parent.forward * 8000f + new Vector3(0f, 800f, 0f);
                    ScoreMgr.Instance.PlusScore(PassiveSkill.Instance.GetHitAwayRoadblockScore() + item.scoreAdd);
                }
                // Without a Rigidbody, the score is still added, but nothing flies or spins.
                Rigidbody body = other.GetComponent<Rigidbody>();
                if (body != null)
                {
                    StartCoroutine(RotationItem(other.gameObject));
                    body.AddForce(force);
                }
                return;
            }
            // An item being pulled in by the magnet has its coroutines stopped before pickup, so
            // the absorb motion ends there.
            if (item.isAbsorbing)
            {
                item.isAbsorbing = false;
                item.StopAllCoroutines();
            }
            item.ItemGet();
            return;
        }

        BossItem bossItem = other.GetComponent<BossItem>();
        if (bossItem == null)
            bossItem = other.GetComponentInParent<BossItem>();
        if (bossItem != null)
        {
            bossItem.ItemGet();
            return;
        }

        FightItem fightItem = other.GetComponent<FightItem>();
        if (fightItem != null)
        {
            fightItem.ItemGet();
            return;
        }

        FightItemEnd fightItemEnd = other.GetComponent<FightItemEnd>();
        if (fightItemEnd != null)
        {
            // The end marker's collider is disabled before it is handled, so the same trigger
            // cannot end the fight twice.
            other.GetComponent<BoxCollider>().enabled = false;
            fightItemEnd.ItemGet();
            MainPlayerController.Instance.StopFightGame();
        }
    }

    /// <summary>
    /// Turns the object 100 degrees about y every 0.1 s for about 2 s (around 20 steps), resetting
    /// x and z to 0 and stopping early if the object is destroyed.
    /// </summary>
    IEnumerator RotationItem(GameObject obj)
    {
        if (obj != null)
        {
            float time = 2f;
            while (time >= 0f)
            {
                if (obj == null)
                    break;
                obj.transform.localRotation = Quaternion.Euler(0f, obj.transform.localRotation.eulerAngles.y + 100f, 0f);
                time -= 0.1f;
                yield return new WaitForSeconds(0.1f);
            }
        }
        yield return null;
    }

    public void Magnet(float time)
    {
        // Stopping by name first makes a second magnet pickup restart the countdown with the new
        // time instead of running two countdowns.
        StopCoroutine("CancleMagnet");
        magnet.SetActive(true);
        timeMagnet = time + prolongPropTime;
        StartCoroutine("CancleMagnet");
    }

    IEnumerator CancleMagnet()
    {
        while (timeMagnet > 0f)
        {
            timeMagnet -= Time.deltaTime;
            yield return 0;
        }
        magnet.SetActive(false);
    }

    public void SWeetRing(float speed, float time)
    {
        StopCoroutine("CancelSweetRing");
        MainPlayerController.Instance.SpeedInc = speed;
        MainPlayerController.Instance.WudiSweetRing = true;
        timeSprint = time + prolongPropTime;
        StartCoroutine("CancelSweetRing");
    }

    IEnumerator CancelSweetRing()
    {
        // The speed boost ends when one second is left, while the invincible flag lasts through
        // that final second; time 3 gives 4 s in total, 3 of them boosted.
        while (timeSprint > 1f)
        {
            timeSprint -= Time.deltaTime;
            yield return 0;
        }
        MainPlayerController.Instance.SpeedInc = 0f;
        while (timeSprint > 0f)
        {
            timeSprint -= Time.deltaTime;
            yield return 0;
        }
        MainPlayerController.Instance.WudiSweetRing = false;
    }

    public void FeiXie(float time)
    {
        StopCoroutine("CancelFeiXie");
        MainPlayerController.Instance.Speeding();
        timeFeiXie = time + prolongPropTime;
        StartCoroutine("CancelFeiXie");
    }

    /// <summary>
    /// The countdown end only clears State_FeiXie and does not touch speed.
    /// </summary>
    IEnumerator CancelFeiXie()
    {
        while (timeFeiXie > 0f)
        {
            timeFeiXie -= Time.deltaTime;
            yield return 0;
        }
        MainPlayerController.Instance.State_FeiXie = false;
    }

    public void Jiasutai(float speed_max, float time, float addTime, float reduceTime)
    {
        // Only the gap up to the cap is added, e.g. cap 30 at speed 22 gives 8; at or above the
        // cap it gives 0.
        _needAddSpeed = speed_max - MainPlayerController.Instance.Speed;
        if (_needAddSpeed <= 0f)
            _needAddSpeed = 0f;
        _addTime = addTime;
        _reduceTime = reduceTime;
        StopCoroutine("ChangeSpeed");
        // SpeedInc is zeroed before the restart, so an earlier pad's boost does not stack with the
        // new one.
        MainPlayerController.Instance.SpeedInc = 0f;
        timeJiaSuTai = time;  // set before ChangeSpeed runs to its first wait, which reads it
        speedMax = speed_max;
        StartCoroutine("ChangeSpeed");
    }

    IEnumerator ChangeSpeed()
    {
        float elapsed = 0f;
        if (_addTime == 0f && _reduceTime == 0f)
        {
            MainPlayerController.Instance.SpeedInc = _needAddSpeed;
            yield return new WaitForSeconds(timeJiaSuTai);
            StopCoroutine("ChangeSpeed");
        }

        // A zero add time applies the full increase at once and holds it for the duration minus
        // the reduce time, e.g. 5 s with 1 s reduce holds for 4 s.
        if (_addTime == 0f)
        {
            MainPlayerController.Instance.SpeedInc = _needAddSpeed;
            yield return new WaitForSeconds(timeJiaSuTai - _reduceTime);
        }
        else
        {
            while (elapsed < _addTime)
            {
                elapsed += Time.deltaTime;
                MainPlayerController.Instance.SpeedInc = elapsed / _addTime * _needAddSpeed;
                yield return null;
            }
        }

        elapsed = 0f;
        // A zero reduce time waits out the rest of the duration, then drops the added speed
        // straight to 0.
        if (_reduceTime == 0f)
        {
            yield return new WaitForSeconds(timeJiaSuTai - _addTime);
            MainPlayerController.Instance.SpeedInc = 0f;
        }
        else
        {
            while (elapsed < _reduceTime)
            {
                elapsed += Time.deltaTime;
                MainPlayerController.Instance.SpeedInc = (1f - elapsed / _reduceTime) * _needAddSpeed;
                yield return null;
            }
        }

        // Every path ends with no added speed and WudiJiaSuTai cleared; this class never sets that
        // flag.
        MainPlayerController.Instance.SpeedInc = 0f;
        MainPlayerController.Instance.WudiJiaSuTai = false;
        yield return 0;
    }

    IEnumerator CancelJiasutai()
    {
        float firstTime = timeJiaSuTai;
        float firstSpeed = 0f;
        while (timeJiaSuTai > firstTime / 2f)
        {
            if (MainPlayerController.Instance.SpeedInc - firstSpeed < speedMax)
                MainPlayerController.Instance.SpeedInc += 70f * Time.deltaTime;
            timeJiaSuTai -= Time.deltaTime;
            yield return 0;
        }
        while (timeJiaSuTai > 0f)
        {
            if (MainPlayerController.Instance.SpeedInc - firstSpeed > 0f)
                MainPlayerController.Instance.SpeedInc -= 70f * Time.deltaTime;
            timeJiaSuTai -= Time.deltaTime;
            yield return 0;
        }
        MainPlayerController.Instance.SpeedInc = 0f;
        MainPlayerController.Instance.WudiJiaSuTai = false;
        yield return 0;
    }

    /// <summary>
    /// Only incremented here; nothing in this class resets it.
    /// </summary>
    public void MysteriousTreasure()
    {
        countBaoXiang++;
    }
}
