/*
 * Handles the confirm (QueDing) and cancel (QuXiao) buttons of a prompt and fills static counters
 * shared with other scripts. Start reads remainFuHuocishu, cishutag and tag2 from NormalMainSet to
 * set yaocishu, yaojiushu, zuanshihuafei and zuancishu. When tag2 is 1, it instead switches which
 * of three NormalMainSet objects are active. On confirm, OnClick shows a reward video when there
 * is a network and a video is loaded, and otherwise activates ButtonM's fuhuo object. On cancel,
 * it turns off PvE, runs Helper.OnJieSuan and destroys the scene.
 */
using UnityEngine;

public class FuHuoUIItem : MonoBehaviour {
    public ItemType type;


    public enum ItemType
    {
        QueDing,
        QuXiao,
    }
    /// <summary>
    /// These statics are shared by every instance rather than stored per button; JieSuanUIItem
    /// resets zuanshinum to 6 and tagtag to 3 when a new game starts.
    /// </summary>
    public static int tagtag = 1;
    public static int zuanshinum = 6;
    public static int zuanshitag ;
    public static int yaoshuicishu ;
    public static int cishu ;

    public static int yaocishu ;
    public static int zuancishu ;
    public static int yaojiushu ;
    public static int zuanshihuafei ;
    void Start()
    {
        
        yaocishu = NormalMainSet.m_sInstance.remainFuHuocishu;
        yaojiushu = yaocishu;
        // Reset to 20 on every Start, whatever it held before.
        zuanshihuafei = 20;
        // The branch depends on how far cishutag sits below remainFuHuocishu (gaps of 1 to 4).
        // Example: remaining 5 and cishutag 3 give a gap of 2, so this branch runs; tag2 2 sets
        // zuancishu to 5 - 3 = 2, and tag2 3 sets it to 5 - 3 - 1 = 1.
        if (NormalMainSet.m_sInstance.cishutag == (NormalMainSet.m_sInstance.remainFuHuocishu - 2))
        {
          
            if (NormalMainSet.m_sInstance.tag2 == 1)
            {
                // When tag2 is 1, zuancishu is not assigned, so it keeps whatever earlier value
                // the static held.
                NormalMainSet.m_sInstance.yongwancishu.SetActive(true);
                NormalMainSet.m_sInstance.zuanshiyongwan.SetActive(false);
                NormalMainSet.m_sInstance.zuanshilabel.SetActive(false);
            }
            else if (NormalMainSet.m_sInstance.tag2 == 2)
            {
                zuancishu = NormalMainSet.m_sInstance.remainFuHuocishu - NormalMainSet.m_sInstance.cishutag;

            }
            else if (NormalMainSet.m_sInstance.tag2 == 3)
            {
                zuancishu = NormalMainSet.m_sInstance.remainFuHuocishu - NormalMainSet.m_sInstance.cishutag-1 ;
            }
            else
            {
                zuancishu = NormalMainSet.m_sInstance.remainFuHuocishu;
            }
        }
           
        else if (NormalMainSet.m_sInstance.cishutag == (NormalMainSet.m_sInstance.remainFuHuocishu - 1))
        {
           
            if (NormalMainSet.m_sInstance.tag2 == 1)
            {
                NormalMainSet.m_sInstance.yongwancishu.SetActive(true);
                NormalMainSet.m_sInstance.zuanshiyongwan.SetActive(false);
                NormalMainSet.m_sInstance.zuanshilabel.SetActive(false);
            }
            else if (NormalMainSet.m_sInstance.tag2 == 2)
            {
                zuancishu = NormalMainSet.m_sInstance.remainFuHuocishu - NormalMainSet.m_sInstance.cishutag;

            }
            else if (NormalMainSet.m_sInstance.tag2 == 3)
            {
                zuancishu = NormalMainSet.m_sInstance.remainFuHuocishu -1;
            }
            else
            {
                zuancishu = NormalMainSet.m_sInstance.remainFuHuocishu;
            }

        }
           
        else if (NormalMainSet.m_sInstance.cishutag == (NormalMainSet.m_sInstance.remainFuHuocishu - 3))
        {
           
            if (NormalMainSet.m_sInstance.tag2 == 1)
            {
                NormalMainSet.m_sInstance.yongwancishu.SetActive(true);
                NormalMainSet.m_sInstance.zuanshiyongwan.SetActive(false);
                NormalMainSet.m_sInstance.zuanshilabel.SetActive(false);
            }
            else if (NormalMainSet.m_sInstance.tag2 == 2)
            {
                zuancishu = NormalMainSet.m_sInstance.remainFuHuocishu - NormalMainSet.m_sInstance.cishutag;

            }
            else if (NormalMainSet.m_sInstance.tag2 == 3)
            {
                zuancishu = NormalMainSet.m_sInstance.remainFuHuocishu -3;
            }
            else
            {
                zuancishu = NormalMainSet.m_sInstance.remainFuHuocishu;
            }

        }

        else if (NormalMainSet.m_sInstance.cishutag == (NormalMainSet.m_sInstance.remainFuHuocishu - 4))
        {
         
            if (NormalMainSet.m_sInstance.tag2 == 1)
            {
                NormalMainSet.m_sInstance.yongwancishu.SetActive(true);
                NormalMainSet.m_sInstance.zuanshiyongwan.SetActive(false);
                NormalMainSet.m_sInstance.zuanshilabel.SetActive(false);
            }
            else if (NormalMainSet.m_sInstance.tag2 == 2)
            {
                zuancishu = NormalMainSet.m_sInstance.remainFuHuocishu - NormalMainSet.m_sInstance.cishutag;

            }
            else if (NormalMainSet.m_sInstance.tag2 == 3)
            {
                zuancishu = NormalMainSet.m_sInstance.remainFuHuocishu - 3;
            }
            else
            {
                zuancishu = NormalMainSet.m_sInstance.remainFuHuocishu;
            }

        }
        else
        {
           
            // Any other gap, including cishutag equal to the remaining count, ignores tag2 and
            // uses the full remaining count.
            zuancishu = NormalMainSet.m_sInstance.remainFuHuocishu;
        }
        
       

    }

    void Update()
    {
        
    }

    void OnClick()
    {
        if (type == ItemType.QueDing)
        {
            // Any running FuHUOShanXingDAOJiShi countdown is dismissed before either button acts.
            if(FuHUOShanXingDAOJiShi.instance!=null)
            {
                FuHUOShanXingDAOJiShi.instance.DissInvoke();
            }
            // The reward video is used only when the network is up and a video has loaded;
            // otherwise the fuhuo object is shown instead.
            if (!admobdemo.IsNoNet && admobdemo.SureLoadADvid == true)
            {
              
                admobdemo.showRewardVideo();
            }
            else
            {
                ButtonM.Instance.fuhuo.SetActive(true);           
            }
        }
        if (type==ItemType.QuXiao)
        {
            Helper.Instance.isPvEnow = false;
            Debug.Log("关闭PvEnow");
            if (FuHUOShanXingDAOJiShi.instance != null)
            {
                FuHUOShanXingDAOJiShi.instance.DissInvoke();
            }
            CameraPosition.Instance.isReverseCamera = false;
            Helper.OnJieSuan();
            MapCreator.Instance.DestoryAllScene();
        }
        // This sits outside both type checks, so the tips are hidden after either button.
        NormalMainSet.m_sInstance.HideFuHuoTips();
    }
}
