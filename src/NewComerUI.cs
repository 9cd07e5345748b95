/*
 * Shows and hides the newcomer tutorial's panels, each a child of Help_Start addressed by its
 * position. The comerUI enum doubles as the child index, so its order must match the child order
 * under Help_Start; TipBox, the last value, is child 19. HideComerAllUI hides all twenty children
 * and the gesture, and runs on disable, pause and player death. Ini sets the layout used when the
 * dating intro starts.
 */
using UnityEngine;
using System;
 
public class NewComerUI : MonoBehaviour {

    public static NewComerUI Instance;
    public Transform Help_Start;//帮你掌门新手引导
    public Camera Help_StartCam;//帮你掌门新手界面的相机

    public bool IfShow(comerUI com)
    {
        // Reports the child's own active flag, not whether a parent hides it.
        if (Help_Start.GetChild((int)com).gameObject.activeSelf)
        {
            return true;
        }
        return false;
    }

    //单独设置UI的显示
    public  void ShowComerUI(comerUI com)
    {
        // SmallHelper can be hidden through HideComerUI but is never shown through this method.
        if (com != comerUI.SmallHelper)
        {
            GameObject obj = Help_Start.GetChild((int)com).gameObject;
            obj.SetActive(true);
        }
    }

    public void HideComerUI(comerUI com)
    {
        Help_Start.GetChild((int)com).gameObject.SetActive(false);
    }

    //制定UI的缺省显示
    public void HideComerAllUI()
    {
        // Loops over the enum's value count, 20, so Help_Start needs at least that many children;
        // any extra children are left alone.
        for (int i = 0; i < Enum.GetValues(typeof(comerUI)).Length; i++)
        {
            Help_Start.GetChild(i).gameObject.SetActive(false);
        }
        if(NewComerGuideRootNode.Instance != null)
        {
            NewComerGuideRootNode.Instance.HideGesturesGuide();
        }
    }

    void OnDisable()
    {
        HideComerAllUI();
    }

    public void Ini()
    {
        // Sets each of the 20 children explicitly. The black bars, select tip, waiting camera,
        // start objects, DiPan and plane are visible; the background, OpenEye, SmallHelper, all
        // tip boxes and both buttons are hidden.
        Help_Start.GetChild((int)comerUI.back).gameObject.SetActive(false);
        Help_Start.GetChild((int)comerUI.BlackUp).gameObject.SetActive(true);
        Help_Start.GetChild((int)comerUI.Blackdown).gameObject.SetActive(true);
        Help_Start.GetChild((int)comerUI.OpenEye).gameObject.SetActive(false);
        Help_Start.GetChild((int)comerUI.SmallHelper).gameObject.SetActive(false);
        Help_Start.GetChild((int)comerUI.TipBox_1).gameObject.SetActive(false);
        Help_Start.GetChild((int)comerUI.TipBox_2).gameObject.SetActive(false);
        Help_Start.GetChild((int)comerUI.TipBox_3).gameObject.SetActive(false);
        Help_Start.GetChild((int)comerUI.TipBox_4).gameObject.SetActive(false);
        Help_Start.GetChild((int)comerUI.TipBox_5).gameObject.SetActive(false);
        Help_Start.GetChild((int)comerUI.selectTip).gameObject.SetActive(true);
        Help_Start.GetChild((int)comerUI.ConfirmBtn).gameObject.SetActive(false);
        Help_Start.GetChild((int)comerUI.BeginGameBtn).gameObject.SetActive(false);
        Help_Start.GetChild((int)comerUI.Camera_waitSelecte).gameObject.SetActive(true);
        Help_Start.GetChild((int)comerUI.Start1).gameObject.SetActive(true);
        Help_Start.GetChild((int)comerUI.Start2).gameObject.SetActive(true);
        Help_Start.GetChild((int)comerUI.DiPan).gameObject.SetActive(true);
        Help_Start.GetChild((int)comerUI.Start).gameObject.SetActive(true);
        Help_Start.GetChild((int)comerUI.Plane).gameObject.SetActive(true);
        Help_Start.GetChild((int)comerUI.TipBox).gameObject.SetActive(false);
    }

    void Awake()
    {
        // Set in Awake, so Instance is null until a NewComerUI has woken.
        Instance = this;
    }

    void Start()
    {
    }

    void Update()
    {
              
    }
    void OnPauseGame()
    {
        HideComerAllUI();
    }
    void OnPlayerDie()
    {
        HideComerAllUI();
    }

    public enum comerUI//对控件的显示跟隐藏进行控制
    {
        back,//背景界面
        BlackUp,
        Blackdown,
        OpenEye,
        SmallHelper,
        TipBox_1,
        TipBox_2,
        TipBox_3,
        TipBox_4,
        TipBox_5,
        selectTip,
        ConfirmBtn,
        BeginGameBtn,
        Camera_waitSelecte,
        Start1,
        Start2,
        DiPan,
        Start,
        Plane,
        TipBox,
    }
}
