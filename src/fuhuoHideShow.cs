/*
 * Show deactivates HideObj and activates Showobj, skipping whichever is unassigned. OnClick stops
 * the FuHUOShanXingDAOJiShi countdown for Queding or sets NormalMainSet.tag to 1 for Quxiao. For
 * every type it then hides the tips.
 */
using UnityEngine;

public class fuhuoHideShow : MonoBehaviour {

    public enum ItemType
    {
        Queding,
        Quxiao,
    }
    public ItemType type;

    public GameObject HideObj;
    public GameObject Showobj;

    public void Show()
    {
        if (HideObj != null )
        {
            HideObj.SetActive(false);
        }

        if (Showobj != null)
        {
            Showobj.SetActive(true);
        }
    }

    public void OnClick()
    {
        if (type == ItemType.Queding)
        {
            if(FuHUOShanXingDAOJiShi.instance != null)
            {
                FuHUOShanXingDAOJiShi.instance.DissInvoke();
            }
          
        }
        else if (type == ItemType.Quxiao)
        {
            NormalMainSet.m_sInstance.tag = 1;
        }
        NormalMainSet.m_sInstance.HideFuHuoTips();
    }
}
