/*
 * Button handler that hides the CDkey child panel through ActivityRootNode's child UI controller.
 */
using UnityEngine;

public class ActivityChangeUIButton : MonoBehaviour {

    public void GotoCenter()
    {
		ActivityRootNode.Instance.RootNodeUI.HideUI((int)ActivityRootNode.ChildUIType.CDkey);
    }

}
