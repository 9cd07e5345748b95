using UnityEngine;

/// <summary>
/// 小纸条邮件项: one sender's notes in the mailbox (PaperGrid), showing the latest; ChangeSize,
/// DeleteEmail and SmallPaperDetail on the same row read its ids.
/// </summary>
public class PaperItem : MonoBehaviour
{
    public UISprite m_SriteHead;
    public UILabel m_LabelName;
    public UILabel m_LabelContent;
    public UILabel SendTime;

    public int index_id; //最新一条小纸条的id
    public int user_id;
    public string nick_name;
    public int avatar_id;
    public string content;
    public string send_time;

    public void SetItem(int index_id, int user_id, string nick_name, int avatar_id, string content, string send_time)
    {
        this.index_id = index_id;
        this.user_id = user_id;
        this.nick_name = nick_name;
        this.avatar_id = avatar_id;
        this.content = content;
        this.send_time = send_time;

        m_LabelName.text = "" + nick_name;
        m_LabelContent.text = "" + content;
        SendTime.text = "" + send_time;
        m_SriteHead.spriteName = "Toux_da_0" + avatar_id;
    }
}
