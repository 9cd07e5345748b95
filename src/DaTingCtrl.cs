/*
 * Lazily created single instance that fetches the world, private and DaTing chat list objects from
 * UIMgr once and activates them in Init.
 */
using UnityEngine;

public class DaTingCtrl
{
    private static DaTingCtrl _instance = null;
    public static DaTingCtrl m_sInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DaTingCtrl();
            }
            return _instance;
        }
    }
    private GameObject m_pChatPanelWorld;
    private GameObject m_pChatPanelPrivate;
    private GameObject m_pChatPanelDaTing;

    /// <summary>
    /// The lookups happen only here, so those UIMgr objects need to exist before m_sInstance is
    /// first read; later replacements are not picked up.
    /// </summary>
    private DaTingCtrl()
    {
        m_pChatPanelWorld = UIMgr.Instance.GetObject(UIMgr.UIType.ChatListWorld);
        m_pChatPanelPrivate = UIMgr.Instance.GetObject(UIMgr.UIType.ChatListPrivate);
        m_pChatPanelDaTing = UIMgr.Instance.GetObject(UIMgr.UIType.ChatListDaTing);
    }


    public void Init()
    {
        // Each panel is checked before use, so a lookup that found nothing is skipped.
        if (m_pChatPanelWorld)
        {
            m_pChatPanelWorld.SetActive(true);
        }
        if (m_pChatPanelPrivate)
        {
            m_pChatPanelPrivate.SetActive(true);
        }
        if (m_pChatPanelDaTing)
        {
            m_pChatPanelDaTing.SetActive(true);

            // The DaTing panel stays active but is moved to a far-off local position, out of view.
            m_pChatPanelDaTing.transform.localPosition = new Vector3(-100000, -1000, -1000);
        }
    }
}
