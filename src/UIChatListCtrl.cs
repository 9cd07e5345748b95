/*
 * 世界频道聊天列表: the chat screen's main list of world and private lines (UIChatListPanelCtrl).
 */
public class UIChatListCtrl : UIChatListPanelCtrl
{
    public static UIChatListCtrl m_sInstance;

    protected override void Awake()
    {
        m_sInstance = this;
        base.Awake();
    }
}
