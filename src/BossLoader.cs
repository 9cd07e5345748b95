/*
 * Creates the boss at most once through OnStartGame and exposes its combat component; other
 * scripts reach both through the static Instance set in Awake.
 */
using UnityEngine;

public class BossLoader : MonoBehaviour
{
    private BossCombatBase mBossCombat;
    public BossCombatBase bossCombat { get { return mBossCombat; } }
    public static BossLoader Instance;
    public bool load = true;

    private bool mIsBossCreated;

    public bool IsUIShow()
    {
        return bossCombat != null && bossCombat.IsUIShow;
    }

    void Awake()
    {
        Instance = this;
    }


	// Use this for initialization
	void Start ()
    {
	}

    //Create Boss
    public void CreateBoss()
    {
        // Builds BossRoot under this object and a Boss child carrying BossCombat, both at zero
        // local position and rotation; each direct call adds another such pair.
        GameObject groupGo = new GameObject("BossRoot");
        groupGo.transform.parent = transform;
        groupGo.transform.localPosition = Vector3.zero;
        groupGo.transform.localRotation = Quaternion.identity;

        GameObject go = new GameObject("Boss");
        mBossCombat = go.AddComponent<BossCombat>();
        go.transform.parent = groupGo.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;

        mIsBossCreated = true;
    }

    public void OnStartGame()
    {
        // The flag makes every later game start reuse the first boss.
        if ( !mIsBossCreated )
        {
            CreateBoss();
        }
    }
}
