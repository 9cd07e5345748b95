/*
 * Handles clicks on activity list buttons, where mButtonType, set by ActivityListWidget, chooses
 * the action. Only getPrize, which claims the enclosing widget's activity, and CDkey, which opens
 * the CD-key child UI, do anything.
 */
using UnityEngine;

public class ActivityWidgetButton : MonoBehaviour
{
    public enum ButtonType
    {
        getPrize,
        weibo,
        CDkey,
        start_game,
        chongzhi
    }

    public ButtonType mButtonType;

    void OnClick()
    {
			switch(mButtonType)
			{
				case ButtonType.getPrize:

						ActivitySendMsg.Instance.GetPrize(GetComponentInParent<ActivityListWidget> ().mActivityID);
					break;

				case ButtonType.weibo:
					break;

				case ButtonType.CDkey:
						ActivityRootNode.Instance.RootNodeUI.ShowUI ((int)ActivityRootNode.ChildUIType.CDkey);
					break;
				
				case ButtonType.start_game:
					break;

				case ButtonType.chongzhi:
					break;

			default:
				break;
			}
    }


}
