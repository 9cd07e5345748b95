/*
 * Dispatches a click on a profile-panel button to one action, chosen by the buttonType set on that
 * button. The actions open or close the signature editor, submit a new signature, close the panel,
 * add or remove the shown player as a friend (removal goes through a confirmation step), or open
 * the chat, share, VIP, gift, like and note pages. Friend actions read the player ID back from the
 * panel's ID label, so RoleMsgRootNode.IniMsgPage must have filled the panel first.
 */
using UnityEngine;

//按钮控制脚本

public class RoleMsgButton : MonoBehaviour {

    public enum ButtonType
    {
        showChangeSign, closeChangeSign, submit, pagebutton, addFriend, removeFriend, SureToremoveFriend, CancelRemovefriend, sendMail, showSelf , vip, zengsong, dianzan, xiaozhitiao
    }
    public ButtonType buttonType;
    
    void OnClick()
    {
        if (buttonType == ButtonType.showChangeSign)
        {
            RoleMsgRootNode.Instance.ShowSignPage();
        }
        else if (buttonType == ButtonType.closeChangeSign)
        {
            RoleMsgRootNode.Instance.HideSignPage();
        }
        else if (buttonType == ButtonType.submit)
        {
            // The input is the first UIInput found under this button's parent, so the submit
            // button must sit beside the signature field. The editor only closes when the server
            // reply carries result 0.
            RoleMsgNet.Instance.ChangeSign(transform.parent.GetComponentInChildren<UIInput>().value);
        }
        else if (buttonType == ButtonType.pagebutton)
        {
            UIMgr.Instance.HideUI(UIMgr.UIType.RoleMsg, UIMgr.ActionType.ScaleOutBack);
            Helper.HideDaTingXinShouEffect(false);
        }
        else if (buttonType == ButtonType.addFriend)
        {

            // int.Parse throws if the label does not hold a plain integer, for example before the
            // panel has been filled.
            int id = int.Parse( RoleMsgRootNode.Instance.mIDLabel.GetComponent<UILabel>().text);
            AdminTools.Instance.AddFriendId(id);
            UIMgr.Instance.HideUI(UIMgr.UIType.RoleMsg);
            Helper.HideDaTingXinShouEffect(false);

        }
        else if (buttonType == ButtonType.removeFriend)
        {
            RoleMsgRootNode.Instance.ShowSureToRemoveFriend();
        }
        else if (buttonType == ButtonType.SureToremoveFriend)
        {
            int id = int.Parse( RoleMsgRootNode.Instance.mIDLabel.GetComponent<UILabel>().text);
            AdminTools.Instance.RemoveFriendId(id);
            RoleMsgRootNode.Instance.HideSureToRemoveFriend();
            UIMgr.Instance.HideUI(UIMgr.UIType.RoleMsg);
            Helper.HideDaTingXinShouEffect(false);

            //删除后刷新一次容器
            FriendsController.Instance.m_LoopScrollView[0].RefreshData();
            FriendsController.Instance.m_LoopScrollView[0].UpdateListItem(AdminTools.Instance.m_ListFriends.Count);
        }
        else if (buttonType == ButtonType.CancelRemovefriend)
        {
            RoleMsgRootNode.Instance.HideSureToRemoveFriend();
        }
        else if (buttonType == ButtonType.sendMail)
        {
            // Both values come from the latest request and reply handled by RoleMsgNet: the ID is
            // set in GetInfoList and the name in GetInfoCB.
            int id = RoleMsgNet.Instance.mSendID;
            string palyerName = RoleMsgNet.Instance.mName;

               ChatManage.Instance.SetChatPage(id, palyerName);
        }
        else if (buttonType == ButtonType.showSelf)
        {
            UIMgr.Instance.ShowUI(UIMgr.UIType.Share);
            ShareRootNode.Instance.transform.localPosition = new Vector3(0, 0, -300f);
        }
        else if (buttonType == ButtonType.vip)
        {
            UIMgr.Instance.ChangeUI(UIMgr.UIType.Vip, UIMgr.ActionType.ScaleInBack);
        }
        else if (buttonType == ButtonType.zengsong)
        {
            RoleMsgRootNode.Instance.CarryZengSong();
        }
        else if (buttonType == ButtonType.dianzan)
        {
            RoleMsgRootNode.Instance.CarryDianZanButton();
        }
        else if (buttonType == ButtonType.xiaozhitiao)
        {
            RoleMsgRootNode.Instance.CarryXiaoZhiTiao();
        }
    }
}
