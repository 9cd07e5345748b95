/*
 * Moves a boss along the player's spline with a per-frame state machine. Appear slides it ahead of
 * the player over one second. Attack then keeps it mDistance ahead and, every mAttackGap seconds,
 * spawns a parent object holding one or two random weapon prefabs in separate lanes. DisAppear
 * lifts the model by physics, destroys every spawned parent and ends in None by way of Disappear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;

public class Boss : MonoBehaviour
{
    /// <summary>
    /// None is the default value, so Update moves nothing until Appear sets a state.
    /// </summary>
    private enum BossState
    {
        None,
        Appear,
        Attack,
        Die,
        Disappear
    }

    /// <summary>
    /// Shared timer: it counts from 0 to 1 during Appear, then counts up to mAttackGap between
    /// attacks.
    /// </summary>
    private float mTime;
    /// <summary>
    /// Parents created by Attack; BossDisappear destroys and removes all of them.
    /// </summary>
    private List<GameObject> mCreatedObjs = new List<GameObject>();
    private float mAttackGap = 2;
    private BossState mBossState;
    private int mBlood = 6;
    public GameObject boss;
    public GameObject bossModel;
    public static Boss Instance;

    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
    }
    /// <summary>
    /// Units ahead of the player's node distance. During Appear it is scaled by mTime, so at mTime
    /// 0.5 the boss sits 10 units ahead.
    /// </summary>
    private float mDistance = 20;

    // Update is called once per frame
    void Update()
    {
        var spline = ScenePath.Instance.currentPlayerSpline;
        if (!Application.isPlaying)
        {
            return;
        }
        switch (mBossState)
        {
            case BossState.Appear:
                mTime += Time.deltaTime;
                // Reset before switching so the first attack waits a full mAttackGap.
                if (mTime > 1)
                {
                    mTime = 0;
                    mBossState = BossState.Attack;
                }
                else
                {
                    boss.transform.position = spline.GetPostionByDistance(ScenePath.Instance.PlayerCurrentNodeDistance + mDistance * mTime);
                    boss.transform.rotation = spline.GetOrientationByDistance(ScenePath.Instance.PlayerCurrentNodeDistance + mDistance * mTime);
                }
                break;
            case BossState.Attack:
                mTime += Time.deltaTime;
                boss.transform.position = spline.GetPostionByDistance(ScenePath.Instance.PlayerCurrentNodeDistance + mDistance);
                boss.transform.rotation = spline.GetOrientationByDistance(ScenePath.Instance.PlayerCurrentNodeDistance + mDistance);
                if (mTime > mAttackGap)
                {
                    mTime = 0;
                    Attack();
                }
                break;
            case BossState.Die:
                break;
            // Disappear lasts one frame and then settles into None.
            case BossState.Disappear:
                mBossState = BossState.None;
                break;
        }
    }

    IEnumerator BossDisappear()
    {
        // Lifts the model at 10 units per second until its local height passes 30, checking once
        // per frame.
        bossModel.GetComponent<Rigidbody>().velocity = new Vector3(0, 10, 0);
        while (true)
        {
            if (bossModel.transform.localPosition.y > 30)
            {
                break;
            }
            yield return null;
        }
        bossModel.GetComponent<Rigidbody>().velocity = Vector3.zero;
        while (mCreatedObjs.Count > 0)
        {
            var go = mCreatedObjs[0];
            mCreatedObjs.RemoveAt(0);
            Destroy(go);
        }
        mBossState = BossState.Disappear;
    }

    public void Appear()
    {
        // Leftover parents only produce a log; Appear still proceeds.
        if (mCreatedObjs.Count > 0)
        {
            Debug.Log("Error");
        }
        mBossState = BossState.Appear;
        mTime = 0;
        bossModel.transform.localPosition = Vector3.zero;
    }
    public void DisAppear()
    {
        StartCoroutine(BossDisappear());
    }

    public GameObject[] Weapons;
    public void Attack()
    {
        float[] channels = new float[] { -1.5f, 0, 1.5f };
        // Integer Random.Range excludes the max, so rand is 1 or 2 and a second weapon appears
        // half the time; channel is 0 to 2.
        int rand = Random.Range(1, 3);
        // This local shadows the boss field, hence this.boss below.
        GameObject boss = new GameObject();
        boss.name = "boss";
        int channel = Random.Range(0, 3);
        GameObject weapon = Object.Instantiate(Weapons[Random.Range(0, Weapons.Length)]) as GameObject;
        weapon.transform.parent = boss.transform;
        weapon.transform.localPosition = new Vector3(channels[channel], 0.5f, 0);
        weapon.transform.localRotation = Quaternion.identity;
        if (rand == 2)
        {
            int des = Random.Range(1, 3);
            GameObject weapon1 = Object.Instantiate(Weapons[Random.Range(0, Weapons.Length)]) as GameObject;
            weapon1.transform.parent = boss.transform;
            // des is 1 or 2, so the second lane always differs from the first: channel 2 with des
            // 2 gives (2+2)%3 = 1.
            weapon1.transform.localPosition = new Vector3(channels[(channel + des) % 3], 0.5f, 0);
            weapon1.transform.localRotation = Quaternion.identity;
        }

        boss.transform.position = this.boss.transform.position;
        boss.transform.rotation = this.boss.transform.rotation;
        mCreatedObjs.Add(boss);
    }
}
