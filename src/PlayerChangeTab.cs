/*
 * One tab of the wardrobe screen, chosen by m_type as cloth, fly or pet. Start picks the tab's
 * sprites, index and child objects, with the cloth tab chosen from the outset. OnClick marks the
 * tab chosen, shows its background and Exi, sets the pressed sprite and asks QRoleUICtrl to switch
 * to its index; RevertScale hides both objects and restores the up sprite.
 */
using UnityEngine;

public class PlayerChangeTab : MonoBehaviour {
    public enum PlayerTabType
    {
        PTT_ClothTab,
        PTT_FlyTab,
        PTT_PetTab
    }
    public PlayerTabType m_type;
    bool m_bChosen = false;
    int iIndex;

    string PressSpriteName;
    string UpSpriteName;

    GameObject TabBK;
    GameObject Exi;

    private GameObject YinDaoEffect;

	// Use this for initialization
	void Start () {
	    switch (m_type)
	    {
	        case PlayerTabType.PTT_ClothTab:
	            PressSpriteName = "Zhuangb_text_07";
	            UpSpriteName = "Zhuangb_text_10";
	            iIndex = 0;
                TabBK = transform.FindChild("ClothTabBK").gameObject;
                // For the cloth tab Exi and TabBK are the same ClothTabBK child.
                Exi = transform.FindChild("ClothTabBK").gameObject;
	            m_bChosen = true;
	            break;
	        case PlayerTabType.PTT_FlyTab:
                PressSpriteName = "Zhuangb_text_05";
                UpSpriteName = "Zhuangb_text_08";
                iIndex = 1;
                TabBK = transform.FindChild("FlyTabBK").gameObject;
                Exi = transform.FindChild("Fly").gameObject;
                m_bChosen = false;
	            break;
	        case PlayerTabType.PTT_PetTab:
                PressSpriteName = "Zhuangb_text_06";
                UpSpriteName = "Zhuangb_text_09";
                TabBK = transform.FindChild("PetTabBK").gameObject;
                Exi = transform.FindChild("Pet").gameObject;
	            iIndex = 2;
                m_bChosen = false;
	            break;
	        default:
	            break;
	    }
        // the lobby's ride and pet buttons open the wardrobe on their tab (once this frame's Update has shown the outfit grids' pieces)
        if ((iIndex == 1 && JiaoSeAllUI.Instance.tabType == JiaoSeAllUI.TabType.Ride) || (iIndex == 2 && JiaoSeAllUI.Instance.tabType == JiaoSeAllUI.TabType.Pet))
        {
            Invoke("OnClick", 0f);
        }
	}

    void OnClick()
    {
        // Clicking a tab that is already chosen does nothing, so the cloth tab ignores clicks
        // until RevertScale clears it.
        if (m_bChosen)
        {
            return;
        }
        m_bChosen = true;
        TabBK.SetActive(true);
        Exi.SetActive(true);
        GetComponent<UIButton>().normalSprite = PressSpriteName;
        QRoleUICtrl.Instance.ChangeTab(iIndex, YinDaoEffect); 
    }

    public void RevertScale()
    {
        // Only a chosen tab reverts, so calling this on an unchosen tab does nothing.
        if (!m_bChosen)
        {
            return;
        }
        TabBK.SetActive(false);
        Exi.SetActive(false);
        GetComponent<UIButton>().normalSprite = UpSpriteName;
        m_bChosen = false;
    }
}
