using UnityEngine;

// one reused row of the chat list (ChatController)
public class DialogItemData : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel msgLabel;
    public UILabel timeLabel;
    public Dialog dialog;

    public void setDialog(Dialog d)
    {
        dialog = d;
        nameLabel.text = d.name;
        msgLabel.text = d.lastMsg;
        timeLabel.text = d.lastTime;
    }

    // opens this conversation
    void OnClick()
    {
        ChatData.Instance().ChangeToDialog(dialog.userID);
    }
}
