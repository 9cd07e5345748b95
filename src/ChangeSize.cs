/*
 * Expands or collapses one row of a message list when it is clicked, for four message kinds chosen
 * by type. Start looks up the grid singleton for that kind and copies the row's id and new flag
 * from the matching item component. Resize uses those values on the first click only: it reports
 * the message as read, or for XiaoZhiTiao rows it takes the row's papers off the shared count and
 * queues their ids for deletion. Every click toggles the sprite height between 114 and 246, shows
 * or hides Objs, and asks the grid to move the other rows.
 */
using UnityEngine;

//消息邮件得点击放大缩小

public class ChangeSize : MonoBehaviour
{
    public GameObject Objs;
    public UIButton m_Btn;
    public MESSAGE_TYPE type;
    /// <summary>
    /// Start fills this from the row's item component, and Resize passes it to SendReadMail.
    /// </summary>
    private int emailID=0;
    /// <summary>
    /// Only the EMAIL, CHALLENGE and MEILI branches of Start set this, so XiaoZhiTiao rows keep 0.
    /// A value of 1 makes the first Resize send a read request.
    /// </summary>
    private int new_flag = 0;
    /// <summary>
    /// Set on the first Resize, so the read or paper bookkeeping runs once per row however many
    /// times the row is toggled.
    /// </summary>
    private bool m_Click = false;
    public bool isOpen = false;
    public GameObject grid;
    /// <summary>
    /// Height when collapsed. The expanded height is 246, so each toggle adds or removes 246 - 114
    /// = 132.
    /// </summary>
    private int DefaultHeight = 114;
    /// <summary>
    /// Must run before Resize, because Resize uses grid and emailID. A type that matches none of
    /// these four values leaves grid unset.
    /// </summary>
    void Start()
    {
        if (this.type == MESSAGE_TYPE.EMAIL)
        {
            grid = EmailGrid.m_Instance.gameObject;
            emailID = this.transform.GetComponent<EmailItem>().index_id;
            new_flag = this.transform.GetComponent<EmailItem>().new_flag;

        }
        else if (this.type == MESSAGE_TYPE.CHALLENGE)
        {
            grid = MessageChallengeGrid.m_Instance.gameObject;
            emailID = this.transform.GetComponent<MessageChallengeItem>().index_id;
            new_flag = this.transform.GetComponent<MessageChallengeItem>().new_flag;
        }
        else if (this.type == MESSAGE_TYPE.MEILI)
        {
            grid = MessageMeiLiGrid.m_Instance.gameObject;
            emailID = this.transform.GetComponent<MessageMeiLiItem>().index_id;
            new_flag = this.transform.GetComponent<MessageMeiLiItem>().new_flag;
        }
        else if (this.type == MESSAGE_TYPE.XiaoZhiTiao)
        {
            grid = PaperGrid.m_Instance.gameObject;
            emailID = this.transform.GetComponent<PaperItem>().index_id;
        }
    }
    public void Resize()
    {
        if (!m_Click)
        {
            m_Click = true;
            switch (this.type)
            {
                case MESSAGE_TYPE.EMAIL:
                case MESSAGE_TYPE.CHALLENGE:
                case MESSAGE_TYPE.MEILI:
                    if (new_flag == 1)
                    {
                        MessageNet.m_Instance.SendReadMail(emailID, this.type);
                    }
                    break;
                case MESSAGE_TYPE.XiaoZhiTiao:
                    PaperItem tmpNode = this.transform.GetComponent<PaperItem>();
                    if (tmpNode)
                    {
                        // The user's paper count is subtracted from the shared XiaoZhiTiao count,
                        // and the new total is then pushed to MsgMana.
                        int mSmallPaperNumber = SmallPaperFileCtrl.Instance.GetSmallPaperMailNum(tmpNode.user_id);
                        MessageNet.m_Instance.m_XiaoZhiTiaoNum -= mSmallPaperNumber;
                        MsgMana.Instance.setXiaoZhiTiaoNum(MessageNet.m_Instance.m_XiaoZhiTiaoNum);

                        SmallPaperFileCtrl.Instance.ClearSmallPaperBag(tmpNode.user_id);

                        //保存到删除的序列里面
                        System.Collections.Generic.List<int> emailnum = new System.Collections.Generic.List<int>();
                        // Each id in the user's list is appended to MessageNet's deletion list. A
                        // null or empty list adds nothing.
                        emailnum = SmallPaperFileCtrl.Instance.GetSmallPaperMailIDs(tmpNode.user_id);
                        if (emailnum != null && emailnum.Count > 0)
                        {
                            for (int i = 0; i < emailnum.Count; ++i)
                            {
                                MessageNet.m_Instance.DeletePaperEmailIDs.Add(emailnum[i]);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }


        // Only an exact height of 114 counts as collapsed, and any other height takes the collapse
        // path. For example, 114 becomes 114 + 132 = 246 when expanded, and 246 goes back to 114.
        int currH = this.GetComponent<UISprite>().height;
        if (currH == this.DefaultHeight)
        {
            this.GetComponent<UISprite>().height += 246 - this.DefaultHeight;
            Objs.SetActive(true);
            // The grid receives this row's world y and 0.23f. The collapse path calls HigherOthers
            // with the same arguments.
            grid.GetComponent<UIGrid>().LowerOthers(this.transform.position.y, 0.23f);
            m_Btn.normalSprite = "butt_shangti_01";
            isOpen = true;
            // Runs on expand only, and returns at once for any type other than MEILI.
            this.MeiLiShowInfo();
        }
        else
        {
            this.GetComponent<UISprite>().height -= 246 - this.DefaultHeight;
            Objs.SetActive(false);
            grid.GetComponent<UIGrid>().HigherOthers(this.transform.position.y, 0.23f);
            m_Btn.normalSprite = "butt_xiala_01";
            isOpen = false;
        }
    }



    /// <summary>
    /// For MEILI rows, shows the add-friends sprite and sets its button sprite according to
    /// isFriends. Any missing item, sprite or button is skipped.
    /// </summary>
    private void MeiLiShowInfo()
    {
        if (this.type == MESSAGE_TYPE.MEILI)
        {
            MessageMeiLiItem tmpNode = this.transform.GetComponent<MessageMeiLiItem>();
            if (tmpNode)
            {
                if (tmpNode.isFriends)
                {

                    if (tmpNode.m_SpriteAddFriends)
                    {
                        tmpNode.m_SpriteAddFriends.transform.gameObject.SetActive(true);
                        UIButton tmp_btn = tmpNode.m_SpriteAddFriends.GetComponent<UIButton>();

                        if (tmp_btn)
                        {
                            tmp_btn.normalSprite = "butt_huizanyixia_01";
                        }

                    }
                }
                else
                {
                    if (tmpNode.m_SpriteAddFriends)
                    {
                        tmpNode.m_SpriteAddFriends.transform.gameObject.SetActive(true);
                        UIButton tmp_btn1 = tmpNode.m_SpriteAddFriends.GetComponent<UIButton>();

                        if (tmp_btn1)
                        {
                            tmp_btn1.normalSprite = "butt_jiaweihaoyou_01";
                        }

                    }

                }

            }
        }

    }


}
