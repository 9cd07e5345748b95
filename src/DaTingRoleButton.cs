/*
 * Opens the dress-up view from the lobby or from a chat window. A click hides any open player
 * tips, reloads the role XML and then requests role info. From the lobby it always requests the
 * local player's info with flag true. From chat it sets the chat page for the user held by
 * whichever chat manager exists. It requests the local player's info with true when that player is
 * the one being viewed, otherwise that user's info with false.
 */
using UnityEngine;

public class DaTingRoleButton : MonoBehaviour
{
    public enum clickType
    {
        dating,//大厅去装扮
        chatroom,//聊天去装扮

    }
    public clickType click;

    void OnClick()
    {
        HideChaKanTab();

        RoleMsgRootNode.Instance.ReadFromXML();

        if (click == clickType.dating)
        {
            //装扮界面要出现在原画界面
            DaTingRootNode.Instance.IsJieSuanToRoleXinxi = true;

            RoleMsgNet.Instance.GetInfoList(MainPlayerController.Instance.m_iUserId, true);
        }
        else if(click ==clickType.chatroom)
        {
            //聊天装扮界面,聊天信息界面一样
            if (BiaoQingManage.Instance)
            {
                // BiaoQingManage takes priority over RoomChatControl when both exist; with
                // neither, no chat page is set and no request is sent for another player.
                ChatManage.Instance.SetChatPage(BiaoQingManage.Instance.m_User_id, BiaoQingManage.Instance.m_UserName);
            }
            else if (RoomChatControl.Instance)
            {
                ChatManage.Instance.SetChatPage(RoomChatControl.Instance.m_User_id, RoomChatControl.Instance.m_UserName);
            }

            if (RoleMsgRootNode.Instance.m_PlayerId == MainPlayerController.Instance.m_iUserId)
            {//自己的才显示出购物车界面，别人得隐藏，
                RoleMsgNet.Instance.GetInfoList(MainPlayerController.Instance.m_iUserId, true);
            }
            else//不是自己
            {
                if (BiaoQingManage.Instance)//请求查看装扮的界面
                {
                    RoleMsgNet.Instance.GetInfoList(BiaoQingManage.Instance.m_User_id, false);
                }
                else if (RoomChatControl.Instance)//请求查看装扮的界面
                {
                    RoleMsgNet.Instance.GetInfoList(RoomChatControl.Instance.m_User_id, false);
                }
            }
        }
    }

    void HideChaKanTab()
    {
        if (BiaoQingManage.Instance)
        {
            BiaoQingManage.Instance.HidePlayerTips();
            BiaoQingManage.Instance.HideSelfTips();
        }
        if (RoomChatControl.Instance)
        {
            RoomChatControl.Instance.HidePlayerTips();
            RoomChatControl.Instance.HideFriendsTips();
        }
    }
}
