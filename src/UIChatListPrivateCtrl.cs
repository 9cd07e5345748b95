/*
 * 私聊聊天列表: the private lines, shown in the chat screen on its private page (UIChatListPanelCtrl).
 */
public class UIChatListPrivateCtrl : UIChatListPanelCtrl
{
    public static UIChatListPrivateCtrl m_sInstance;

    protected override void Awake()
    {
        m_sInstance = this;
        base.Awake();
    }
}
