/*
 * Dispatches a click by the button type set in the inspector: close hides TiChuRoom, and
 * pagebutton removes the role model, hides RoleMsg and calls the lobby effect helper.
 * showChangeSign only logs, and submit has no branch.
 */
using UnityEngine;

public class RoleChangeSineButton : MonoBehaviour
{

    public enum ButtonType
    {
        showChangeSign,
        close,
        submit,
        pagebutton
    }
    public ButtonType buttonType = ButtonType.showChangeSign;


    void OnClick()
    {
        if (buttonType == ButtonType.showChangeSign)
        {
            Debug.Log("功能隐藏");
        }
        else if (buttonType == ButtonType.close)
        {
            UIMgr.Instance.HideUI(UIMgr.UIType.TiChuRoom);
        }
        else if (buttonType == ButtonType.pagebutton)
        {
            // GetChild(0) throws when the role holder has no child, so a model must be present
            // under it before this branch runs.
            GameObject.Destroy(RoleMsgRootNode.Instance.mRole.transform.GetChild(0).gameObject);

            UIMgr.Instance.HideUI(UIMgr.UIType.RoleMsg);

            Helper.HideDaTingXinShouEffect(false);
        }



    }

}
