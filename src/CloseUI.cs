using UnityEngine;
using MyNet;
using SimpleJSON;
/*
 * function：关闭界面
 * */
public class CloseUI : MonoBehaviour {

    //type
    public UIMgr.UIType UIType;
    /*
     * function：关闭界面
     * */
    public void HideUI()
    {
        //关闭UI
        UIMgr.Instance.HideUI(UIType, UIMgr.ActionType.none);
    }
    
}
