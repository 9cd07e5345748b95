/*
 * Handles one sign-in day button. Earlier days ask for a paid confirmation before the sign request
 * goes out, other days send it at once, and a separate handler returns to the lobby screen.
 */
using UnityEngine;

public class ButtonEvent : MonoBehaviour 
{
    public UISignButtonNet.ButtonState buttonState;
    public int buttonIndex;

    public void NetEvent()//补签
    {
        // With GetDay() at 5, indices 0 to 3 take the confirmation path. SendMsg is handed to the
        // notice as its callback instead of being called here.
        if (buttonIndex < GameClock.Instance.GetDay()-1) 
        {
            string tip = "是否要花费10钻石补签（是/否）";
            NoticeWindowsController.Instance.ShowNotice(tip,SendMsg, WindowsType.two_button);
        }
        else 
        {
            SendMsg();
        }
    }
    public void SendMsg()
    {
        UISignButtonNet.Instance.SendMsg(buttonState, buttonIndex);
    }

    public void GoBackDating()//返回到大厅
    {
        UIMgr.Instance.ChangeUI(UIMgr.UIType.DaTing);
    }

}
