/*
 * Fills one challenge message row. setItem stores the values and then calls SetAllItem, which
 * picks the VIP frame sprites from m_vip, the result text from type and the head sprite from
 * avatar_id. It then positions the row by MingCi.
 */
using UnityEngine;

public class MessageChallengeItem : MonoBehaviour
{

    public GameObject m_SpriteDelete;

    public UISprite m_SpriteAcceptTiaozhan;
    //=================================//
    public UILabel m_LabelZhuTi;//title
    public UISprite m_SriteHead;
    public UILabel m_LabelContent;
    public UISprite m_VipHead;
    public UISprite m_VipDiBan;

    public string nick_name;
    public int avatar_id;
    public int score;
    public string send_time;
    public int type;
    public int MingCi;
    public int score_dis;
    public int index_id;
    public int m_vip;
    public int new_flag;

    private void SetAllItem()
    {
        // Only VIP levels 0 to 3 have sprites here. Any other value leaves the sprites the prefab
        // already had.
        if (m_vip == 0)
        {
            m_VipHead.spriteName = "fra_touxiangdiban_01";
            m_VipDiBan.spriteName = "fra_xiaoxinxikuang_01";
        }
        else if (m_vip == 1)
        {
            m_VipHead.spriteName = "vip_head_1";
            m_VipDiBan.spriteName = "vip_diban_1";
        }
        else if (m_vip == 2)
        {
            m_VipHead.spriteName = "vip_head_2";
            m_VipDiBan.spriteName = "vip_diban_2";

        }
        else if (m_vip == 3)
        {
            m_VipHead.spriteName = "vip_head_3";
            m_VipDiBan.spriteName = "vip_diban_3";

        }
        // Type 0 is text for being overtaken and type 1 for a won challenge. Every other value
        // shows as a lost challenge.
        if (type == 0)
        {
            m_LabelZhuTi.text = "被[" + nick_name + "]\n超过了!\n" + send_time;
            m_LabelContent.text = "[" + nick_name + "]挑战了你,并以" + score + "的分数取得了胜利,超出你[" + score_dis + "]分";
        }
        else if (type == 1)
        {
            m_LabelZhuTi.text = "挑战[" + nick_name + "]\n成功!\n" + send_time;
            m_LabelContent.text = "你挑战了[" + nick_name + "],并以[" + score + "]的分数获得了胜利,超出对方[" + score_dis + "]分!";
        }
        else
        {
            m_LabelZhuTi.text = "挑战[" + nick_name + "]\n失败!\n" + send_time;
            m_LabelContent.text = "你挑战了[" + nick_name + "],获得了[" + score + "],还差[" + score_dis + "]分就能胜利了,再接再厉!";
        }

        // Avatar ids count from zero while sprite names count from one after a fixed "0":
        // avatar_id 2 gives img_touxiang_03, and avatar_id 9 gives img_touxiang_010.
        int a = avatar_id + 1;
        m_SriteHead.spriteName = "img_touxiang_0" + a;
        // Rows stack downward 100 units per rank, so MingCi 3 sits at y = -300, whatever any grid
        // layout did.
        transform.localPosition = new Vector3(0, -MingCi * 100, 0);
    }
    public void setItem(int new_flag,int vip, int index_id, string nick_name, int avatar_id, int score, string send_time, int type, int score_dis, int MingCi)
    {
        this.new_flag = new_flag;
        this.m_vip = vip;
        this.index_id = index_id;
        this.nick_name = nick_name;
        this.avatar_id = avatar_id;
        this.score = score;
        this.send_time = send_time;
        this.type = type;
        this.score_dis = score_dis;
        this.MingCi = MingCi;
        // Called last so SetAllItem sees every new value.
        this.SetAllItem();

    }
}
