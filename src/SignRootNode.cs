/*
 * The 7-day sign-in panel. tempState is today's slot (1..7): the days signed in a row before today
 * (GameMessageMgr.xinSignDay) plus one. XinSign recomputes it and lets SignButton redraw the days.
 * tag is an int that hides Component.tag: UIChangeScene sets 10 when the panel is closed,
 * signxinban 0 after signing, and at 1 the lobby's back button returns to this panel.
 * mContinuousCount and mCumulativeCount are this month's continuous and total sign-in days.
 */
using UnityEngine;

public class SignRootNode : MonoBehaviour
{
    private static SignRootNode sInstance;

    public new int tag;
    public int tempState;
    public int mContinuousCount;//连续签到天数
    public int mCumulativeCount;//累计签到天数

    //每天的已签背景、文字和底框
    public GameObject diyitianBackgroundSprite;
    public GameObject diertianBackgroundSprite;
    public GameObject disantianBackgroundSprite;
    public GameObject disitianBackgroundSprite;
    public GameObject diwutianBackgroundSprite;
    public GameObject diliutianBackgroundSprite;
    public GameObject diqitianBackgroundSprite;

    public UILabel diyitianbianLabel;
    public UILabel diertianbianLabel;
    public UILabel disantianbianLabel;
    public UILabel disitianbianLabel;
    public UILabel diwutianbianLabel;
    public UILabel diliutianbianLabel;
    public UILabel diqitianbianLabel;

    public UISprite diyitianSprite;
    public UISprite diertianSprite;
    public UISprite disantianSprite;
    public UISprite disitianSprite;
    public UISprite diwutianSprite;
    public UISprite diliutianSprite;
    public UISprite diqitianSprite;

    void Awake()
    {
        sInstance = this;
        tempState = Mathf.Min(GameMessageMgr.Instance.xinSignDay + 1, 7);
    }

    /// <summary>
    /// 按签到状态刷新七天格子
    /// </summary>
    public void XinSign()
    {
        tempState = Mathf.Min(GameMessageMgr.Instance.xinSignDay + 1, 7);
        if (SignButton.instance != null)
        {
            SignButton.instance.SetState();
        }
    }

    public static SignRootNode Instance
    {
        get { return sInstance; }
    }
}
