using UnityEngine;

// The private messages list's rows: one reused row per conversation, filled by the controller.
public class UILoopChatScrollView : MonoBehaviour
{
    public ChatController m_Controller;

    void Update()
    {
        int count = ChatData.Instance().allDlgList.Count;
        for (int i = 0; i < transform.childCount && i < ChatController._dialogScrollItemCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i < count);
            m_Controller.SetDialogItemInfo(i);
        }
    }
}
