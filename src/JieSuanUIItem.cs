/*
 * Handles the three buttons on the result screen. Close always returns to role select, while
 * QuShenJi returns there and ChongWan restarts a game only when forced guide is off. Awake also
 * disables the replay button's collider during forced guide.
 */
using UnityEngine;

public class JieSuanUIItem : MonoBehaviour {

    public enum ItemType
    {
        Close,
        QuShenJi,
        ChongWan,
    }

    public ItemType type;

    void Awake()
    {
        // The replay button is found by its object name rather than by its type.
        if (transform.name == "btn_PlayAgain")
        {
            if (CheckEnv.Instance.IsForceGuide)
            {
                //禁用再玩一次按钮
                transform.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

    void OnClick()
    {
        if (type == ItemType.Close)
        {
            Helper.OnStartRoleSelect();
        }else if (type == ItemType.QuShenJi)
        {
            if (!CheckEnv.Instance.IsForceGuide)
            {
                Helper.OnStartRoleSelect();
            }
        }else if (type==ItemType.ChongWan)
        {
            if (!CheckEnv.Instance.IsForceGuide)
            {

                // Replay clears the two leftover model clones found by name and re-enables the
                // player's shadow. It then starts the game, puts the camera at a fixed pose and
                // resets FuHuoUIItem's shared statics. Finally it switches to the PvE music, calls
                // FuHuoNet.startgame(0) and hides the result UI.
                ZhuceRootNode.IsGoPVE = true;
                GameObject roleObj = GameObject.Find("G_T01(Clone)");
                GameObject titi = GameObject.Find("B_Naked(Clone)");
                if (roleObj != null)
                {
                    Destroy(roleObj);
                }
                if (titi != null)
                {
                    Destroy(titi);
                }
                if (MainPlayerController.Instance.Shadow)
                {
                    MainPlayerController.Instance.Shadow.SetActive(true);
                }

                Helper.OnStartGame();
                CameraPosition.Instance.setCamViewPosition(new Vector3(8.52f, 1.11f, 3.71f));
                CameraPosition.Instance.setCamViewRotation(-6.019989f, -90.0f, 0.0f);
                // These shared statics persist between games, so they are reset here before the
                // next run reads them.
                FuHuoUIItem.zuanshinum = 6;
                FuHuoUIItem.tagtag = 3;
                SoundManager.instance.changeBGM("Audio/Music_Scene_PVE");
                FuHuoNet.f_Instance.startgame(0);
                UIMgr.Instance.HideUI(UIMgr.UIType.JieSuan);
            }
        }
    }
}
