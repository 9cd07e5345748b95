/*
 * Stores one MEILI row and fills its labels. SetItem copies the values and then calls SetAllItem.
 * SetAllItem asks AdminTools whether the sender is a friend and records the answer in isFriends,
 * which HuiZan reads. It then sets the name, content, time and head sprite.
 */
using UnityEngine;

public class MessageMeiLiItem : MonoBehaviour
{

    public GameObject m_SpriteDelete;
    public UISprite m_SpriteAddFriends;
    //=================================//

    public UISprite m_SriteHead;
    public UILabel m_LabelContent;
    public UILabel SendTime;
    public UILabel Name;

    public int user_id;
    public string nick_name;
    public int avatar_id;
    public int score;
    public string send_time;
    public int MingCi;
    public bool isFriends;
    public int index_id; //消息的id
    public int new_flag;

    public void SetItem(int new_flag,int index_id, int user_id, string nick_name, int avatar_id, int score, string send_time, int MingCi)
    {
        this.new_flag = new_flag;
        this.index_id = index_id;
        this.user_id = user_id;
        this.nick_name = nick_name;
        this.avatar_id = avatar_id;
        this.score = score;
        this.send_time = send_time;
        this.MingCi = MingCi;
        this.SetAllItem(user_id);
    }

    private void SetAllItem(int user_id)
    {
        if (AdminTools.Instance.IsInFriendList(user_id))
        {
            isFriends = true;
        }
        else
        {
            isFriends = false;
        }

        // Both branches show the same name. The non-friend text only adds a leading line break and
        // uses a full-width comma.
        if (isFriends)
        {
            Name.text = "" + nick_name;
            m_LabelContent.text = "为你点了个赞,你的魅力值提高1点";


        }
        else
        {
            Name.text = "" + nick_name;
            m_LabelContent.text = "\n为你点了个赞，你的魅力值提高1点";

        }
        SendTime.text = "" + send_time;
        // Unlike the challenge row, the avatar id is used as it is: avatar_id 4 gives Toux_da_04.
        int a = avatar_id;
        m_SriteHead.spriteName = "Toux_da_0" + a;




    }

 
}
