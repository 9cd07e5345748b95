/*
 * Backs the outfit purchase popup: ClickBuy has ClothNet send the buy message, Enter shows the
 * gold and diamond totals, Close hides the buy panel, and CloseHuanZhuang hands off to
 * ChangeToCloth.
 */
using UnityEngine;

public class BuyZhuangBan : MonoBehaviour
{
    public static BuyZhuangBan _instance;
    /// <summary>
    /// Awake sets the instance; if read before that, the getter builds one with new.
    /// </summary>
    public static BuyZhuangBan m_Instance{
        get{
            if (_instance == null)
            {
                _instance = new BuyZhuangBan();
            }
            return _instance;
        }
    }
    private MyNet.SocketClient _socketClient = MyNet.SocketClient.Instance;
	public GameObject m_ShowBuySuccessTips;//购买完装扮,进账弹出框
	public UILabel m_TextTips;              //弹出框的提示文本提示

	public GameObject label1,label2,label3; //对应三个label
	public UILabel totalDia,totalMon;       //总的钻石和金币
	public GameObject buy;
    public GameObject[] label;
    private bool L1, L2, L3;
    void Awake(){
        _instance = this;
        // Resets label to three empty slots.
        label = new GameObject[3];
    }
    public void ClickBuy(){
        ClothNet.Instance.SendMsg(ClothNet.ZhuangBeiMSG.Buy_Zhuangbei);
    }
	public void Enter(){
		totalMon.text = "" + PlayerTotalBuy.TotalMoney_JingBi;
		totalDia.text = "" + PlayerTotalBuy.TotalMoney_ZhuanShi;
    }
    /// <summary>
    /// 关闭弹出框
    /// </summary>
    public void CloseHuanZhuang(){
        ChangeToCloth.Instance.ChangeToJueSeAll();
    }

    public void Close(){
        if (buy)
        {
            buy.SetActive(false);
        }
    }

}
