/*
 * Runs the lobby screen. On enable it hides the AdMob banner and, if jiaoSePos has no children
 * yet, creates two empty anchors under it: rolePos at the origin and petPos offset to one side.
 */
using UnityEngine;

public class DaTingUIController : BinderHost {
    public static DaTingUIController Instance;

    
    void Awake()
    {
        Instance = this;
    }

    public override void OnEnable()
    {

        admobdemo.hidebanner();
        base.OnEnable();
        // Unity calls OnEnable before Start, so on first activation the anchors are created here
        // and the identical check in Start finds children and skips. Start only builds them, with
        // petPos at the origin instead of (-10, 0, 190), if jiaoSePos is empty again by then.
        if (jiaoSePos.childCount == 0)
        {
            rolePos = new GameObject(); rolePos.name = "rolePos";
            rolePos.transform.parent = jiaoSePos;
            rolePos.transform.localPosition = Vector3.zero;
            rolePos.transform.localRotation = Quaternion.Euler(0, 0, 0);
            rolePos.transform.localScale = Vector3.one;

            petPos = new GameObject(); petPos.name = "petPos";
            petPos.transform.parent = jiaoSePos;
            petPos.transform.localPosition = new Vector3(-10f, 0f, 190f);
            petPos.transform.localRotation = Quaternion.identity;
            petPos.transform.localScale = Vector3.one;
        }
    }

    public Transform jiaoSePos;
    /// <summary>
    /// Assigned only when the anchors are created; on later enables, with children present, these
    /// fields keep the earlier objects.
    /// </summary>
    GameObject rolePos;
    GameObject petPos;
    GameObject m_JiaoBiao;
    UILabel m_TotalJiaoBiaoLabel;
    void Start()
    {
        if (jiaoSePos.childCount == 0)
        {
            rolePos = new GameObject(); rolePos.name = "rolePos";
            rolePos.transform.parent = jiaoSePos;
            rolePos.transform.localPosition = Vector3.zero;
            rolePos.transform.localRotation = Quaternion.Euler(0, 0, 0);
            rolePos.transform.localScale = Vector3.one;

            petPos = new GameObject(); petPos.name = "petPos";
            petPos.transform.parent = jiaoSePos;
            petPos.transform.localPosition = Vector3.zero;
            petPos.transform.localRotation = Quaternion.identity;
            petPos.transform.localScale = Vector3.one;
        }
    }

    #region XinXi
    public void FreshXinXiNum()
    {
        if (m_JiaoBiao)
        {
            MessageNet net = MessageNet.m_Instance;
            int num = net.m_EmailNum + net.m_TiaoZhanNum + net.m_MeiLiNum + net.m_XiaoZhiTiaoNum;
            m_TotalJiaoBiaoLabel.text = "" + num;
            m_JiaoBiao.SetActive(num > 0);
        }
    }
    #endregion
    #region 绑定
    public override void EnableBind()
    {
        base.EnableBind();
        m_JiaoBiao = transform.Find("XinXi/JiaoBiao").gameObject;
        m_TotalJiaoBiaoLabel = m_JiaoBiao.transform.Find("Label").GetComponent<UILabel>();
        FreshXinXiNum();
    }
    public override void DisableBind()
    {
        base.DisableBind();
    }

    public void SetPet()
    {
    }
    #endregion
}
