/*
 * Handles clicks on pause-menu buttons, and each item's ItemType picks the action. A click always
 * hides the pause UI and the pause panel first. It then continues, restarts or returns to role
 * selection. Last, it pushes settings changed while paused if PauseRootNode flagged them.
 */
using UnityEngine;

public class PauseUIItem : MonoBehaviour
{
    /// <summary>
    /// Every item's Awake overwrites this, so with several items it refers to the last one
    /// awakened.
    /// </summary>
    public static PauseUIItem Instance;
    //暂停界面中每个Item的种类类型
    public enum ItemType
    {
        Continue,                //继续按钮
        ReStart,                 //重新开始按钮
        BackToMainPage,          //退出按钮
    }

    public ItemType type = ItemType.Continue;

    public void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {

    }

    void OnClick()
    {
        UIMgr.Instance.HideUI(UIMgr.UIType.Pause);
        ButtonM.Instance.Pause.SetActive(false); // the canvas' pause panel, which the HUD's pause button opened with this page
        if (type == ItemType.Continue)
        {
            //继续游戏
            Helper.OnDaoJiShi();
            Helper.Instance._isPause = true;
           
            SoundManager.instance.SetMusicVolum(1);
        }
        else if (type == ItemType.ReStart)
        {
            //重新开始游戏
            ScenePath.Instance.resetTimeSpeed();
            CameraPosition.Instance.isReverseCamera = false;
            Helper.OnRestartGame();
            // The Unity bool check skips the reset when the boss loader or its combat component is
            // missing or destroyed.
            if (BossLoader.Instance && BossLoader.Instance.bossCombat)
            {
                BossLoader.Instance.bossCombat.resetBossDiff();
            }
            // Restart and exit both find this clone by its exact instantiated name. If it is
            // absent, nothing is destroyed.
            GameObject ob = GameObject.Find("MuZhiXiong_Skin(Clone)");
            if (ob != null)
                Destroy(ob);

            SoundManager.instance.SetMusicVolum(1);
            SoundManager.instance.changeBGM("Audio/Music_Scene_PVE");
            
        }
        else if (type == ItemType.BackToMainPage)
        {
            //直接退出游戏
            Helper.Instance.isPvEnow = false;
            Debug.Log("关闭PvEnow");
            CameraPosition.Instance.isReverseCamera = false;
            Helper.OnStartRoleSelect();
            SoundManager.instance.changeBGM("Audio/Music_Menu");
            SoundManager.instance.SetMusicVolum(1);
            GameObject ob = GameObject.Find("MuZhiXiong_Skin(Clone)");
            if (ob != null)
                Destroy(ob);
        }
        // Runs after every item type. The flag is cleared so the settings are pushed only once.
        if (PauseRootNode.Instance.mIsChangeSetting)
        {
            ChangeSetting();
            PauseRootNode.Instance.mIsChangeSetting = false;
            SoundManager.instance.SetMusicVolum(1);
        }
    }

    /// <summary>
    /// 调用底层
    /// </summary>
    public void ChangeSetting()
    {
        GameMessageMgr.Instance.ChangeSetting();
    }

}
