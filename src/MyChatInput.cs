/*
 * Button handlers that set the send type on BiaoQingManage, which must happen before SendData is
 * called.
 */
using UnityEngine;

/// <summary>
/// 输入组件
/// </summary>
public class MyChatInput : MonoBehaviour {

    /// <summary>
    /// 发送综合
    /// </summary>
    public void SendZongHe()
    {
        BiaoQingManage.Instance.m_type = ChatType.ChatWorld;
        BiaoQingManage.Instance.SendData();
    }

    /// <summary>
    /// 发送私聊
    /// </summary>
    public void SendSiLiao()
    {
        BiaoQingManage.Instance.m_type = ChatType.ChatPrivate;
        BiaoQingManage.Instance.SendData();
        // Private and horn sends also call InPutValueNormal afterwards; world sends leave the
        // input as it is.
        BiaoQingManage.Instance.InPutValueNormal();
    }
    
    /// <summary>
    /// 发送喇叭
    /// </summary>
    public void SendLaBa()
    {
        BiaoQingManage.Instance.m_type = ChatType.ChatLaBa;
        BiaoQingManage.Instance.SendData();
        BiaoQingManage.Instance.InPutValueNormal();
    }


}
