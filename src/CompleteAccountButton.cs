using UnityEngine;
using MyNet;

/// <summary>
/// Account button.正常登录界面完善账号按钮
/// </summary>
public class completeaccountbutton : MonoBehaviour {
    public GameObject LogInComplete;                //完善账号界面
    public static completeaccountbutton instance;   //声明一个单例变量

    public UILabel loginaccount;
    string m_strAccountName;
    string m_strPass;
    public int type;
    public string username;
    //对象初始化时
    private void Awake()
    {

        instance = this;
    }
    // Use this for initialization
    void Start()
    {

    }  
    /// <summary>
	/// 打开完善账号界面
	/// </summary>
	public void OnWanshanButtonClick()
	{
        LogInComplete.SetActive(true);
	}



    /// <summary>
    /// 关闭完善账号界面
    /// </summary>
    public void OnGuanbiButtonClick()
    {
        LogInComplete.SetActive(false);
    }
}
