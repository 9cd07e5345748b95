/*
 * Fills one row of the invite list with a friend's name, score, online state, level, avatar and
 * VIP badge. It also keeps the friend id that SendInviteRequest reads when inviting. Child widgets
 * are found by name in Awake, so ShowInviteInfo must run after it. The score is shown with comma
 * thousands separators built by AddDouHao.
 */
using UnityEngine;

public class SetInviteInfo : MonoBehaviour
{

    private UILabel m_NameLable;
    private UILabel m_ScoreLable;

    private UISprite m_Online;
    private UISprite m_offline;

    private UIButton m_InviteBtn;

    private int m_iHeadId;

    /// <summary>
    /// Public so SendInviteRequest can read it, and hidden from the inspector because
    /// ShowInviteInfo sets it.
    /// </summary>
    [HideInInspector]
    public int m_iFriendsId;

    public GameObject m_button;

    //等级
    private UILabel m_level;

    //头像
    private UISprite m_touxiang;

    //VIP
    private UISprite m_Vip;

    void Awake()
    {
        m_NameLable = transform.Find("NameLabel").GetComponent<UILabel>();
        m_ScoreLable = transform.Find("ScoreLable").GetComponent<UILabel>();

        m_Online = transform.Find("Online").GetComponent<UISprite>();
        m_offline = transform.Find("offline").GetComponent<UISprite>();

        m_level = transform.Find("xinxin").GetComponent<UILabel>();

        m_touxiang = transform.Find("Head/HeadId").GetComponent<UISprite>();

        m_Vip = transform.Find("VIP").GetComponent<UISprite>();
    }


    public void ShowInviteInfo(int iFriendsId, string Name, int iScore, bool online, int ilevel, int touxiang, int vip)
    {
        m_iFriendsId = iFriendsId;
        m_NameLable.text = Name;
        m_ScoreLable.text = AddDouHao(iScore);//积分

        // Each fill makes the invite button clickable again.
        m_button.GetComponent<UIButton>().enabled = true;

        if (online)
        {
            m_Online.gameObject.SetActive(true);
            m_offline.gameObject.SetActive(false);
        }
        else
        {
            m_Online.gameObject.SetActive(false);
            m_offline.gameObject.SetActive(true);
        }

        //等级
        m_level.text = ilevel.ToString();

        //头像
        m_touxiang.spriteName = "Toux_da_0" + touxiang.ToString();

        //Vip客户端显示
        showVip(vip);
    }
    //积分的逗号添加
    string text = "";
    /// <summary>
    /// Splits the decimal string by its length into groups of three from the right; e.g. 12345
    /// gives s11 "12" and s10 "345", so "12,345". Results of seven digits or more start with a
    /// space. Scores under 1000, negatives included, are printed as is. The last branch covers the
    /// rest of the int range, e.g. 2147483647 becomes " 2,147,483,647". The result is also kept in
    /// the text field.
    /// </summary>
    string AddDouHao(int score)
    {
        if (score < 1000)
        {

            text = "" + score;

        }
        else if (score < 10000)
        {

            string s = score.ToString();
            string s10 = "";
            string s11 = "";
            s10 = s.Substring(1, 3);
            s11 = s.Substring(0, 1);


            text = "" + s11 + "," + s10;
        }
        else if (score < 100000)
        {

            string s = score.ToString();
            string s10 = "";
            string s11 = "";
            s10 = s.Substring(2, 3);
            s11 = s.Substring(0, 2);


            text = "" + s11 + "," + s10;
        }
        else if (score < 1000000)
        {

            string s = score.ToString();
            string s10 = "";
            string s11 = "";
            s10 = s.Substring(3, 3);
            s11 = s.Substring(0, 3);


            text = "" + s11 + "," + s10;
        }
        else if (score < 10000000)
        {

            string s = score.ToString();
            string s10 = "";
            string s11 = "";
            string s12 = "";
            s10 = s.Substring(4, 3);
            s11 = s.Substring(1, 3);
            s12 = s.Substring(0, 1);


            text = " " + s12 + "," + s11 + "," + s10;
        }
        else if (score < 100000000)
        {

            string s = score.ToString();
            string s10 = "";
            string s11 = "";
            string s12 = "";
            s10 = s.Substring(5, 3);
            s11 = s.Substring(2, 3);
            s12 = s.Substring(0, 2);


            text = " " + s12 + "," + s11 + "," + s10;
        }
        else if (score < 1000000000)
        {

            string s = score.ToString();
            string s10 = "";
            string s11 = "";
            string s12 = "";
            s10 = s.Substring(6, 3);
            s11 = s.Substring(3, 3);
            s12 = s.Substring(0, 3);


            text = " " + s12 + "," + s11 + "," + s10;
        }
        else if (score < 9999999999)
        {

            string s = score.ToString();
            string s10 = "";
            string s11 = "";
            string s12 = "";
            string s13 = "";
            s10 = s.Substring(7, 3);
            s11 = s.Substring(4, 3);
            s12 = s.Substring(1, 3);
            s13 = s.Substring(0, 1);

            text = " " + s13 + "," + s12 + "," + s11 + "," + s10;
        }
        return text;
    }

    //Vip客户端显示
    private void showVip(int vip)
    {
        // All badges are hidden first so no earlier badge stays on; vip 0 leaves none, otherwise
        // child vip<n> is shown, e.g. 2 shows vip2.
        ResetVip();
        if (vip == 0)
        {
            return;
        }

        this.m_Vip.transform.FindChild("vip" + vip).gameObject.SetActive(true);
    }
    private void ResetVip()
    {
        m_Vip.transform.FindChild("vip1").gameObject.SetActive(false);
        m_Vip.transform.FindChild("vip2").gameObject.SetActive(false);
        m_Vip.transform.FindChild("vip3").gameObject.SetActive(false);
    }
}
