/*
 * Looks up the UIChatView on the same object once in Awake; each Click adds three fixed sample
 * messages, one with a long body and each with a braced token.
 */
using UnityEngine;

public class TestChatView : MonoBehaviour
{
    private UIChatView m_chatView;

	void Awake ()
    {
        m_chatView = GetComponent<UIChatView>();
	}

    public void Click()
    {
        m_chatView.Add(1, "18:21:01", "img_touxiang_01", "124", 0, "1245666{0}12345678901234567890123456789022222222222222222222222222222222222222222222222");
        m_chatView.Add(0, "18:21:01", "img_touxiang_01", "124", 0, "1245666{1}");
        m_chatView.Add(1, "18:21:01", "img_touxiang_01", "124", 0, "1245666{1}");
        
    }
}
