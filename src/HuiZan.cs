/*
 * On click, sends a like to the row's user through MessageNet.DianZan, then deletes the row
 * through the DeleteEmail component on this same object.
 */
using UnityEngine;

public class HuiZan : MonoBehaviour {

    public MessageMeiLiItem item;
    void OnClick()
    {
        bool isFriends = this.item.GetComponent<MessageMeiLiItem>().isFriends;
        int user_id = this.item.GetComponent<MessageMeiLiItem>().user_id;
        MessageNet.m_Instance.DianZan(user_id);


        DeleteEmail temp = this.GetComponent<DeleteEmail>();
        temp.Delete();
    }
}
