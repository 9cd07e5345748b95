/*
 * Lobby and game-flow controller for UI buttons, exposed through a static Instance. Role choice
 * and ownership persist in PlayerPrefs: one key holds the selected role id, and that key with a
 * role number appended holds 1 once the role is bought. Awake marks role 1 as owned, shows the
 * selected role in the lobby and creates the main player in single-player mode. The button
 * handlers toggle panels, run the loading bar, show ads, and start, revive, pause or leave a run
 * through Helper, CameraPosition and SoundManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class ButtonM : MonoBehaviour
{
    public Slider progress;

    public Text progressValue;

    public GameObject btn;

    public GameObject Texts;

    public GameObject uuRoot;

    public Camera MainCamxx;

    /// <summary>
    /// Only the first ButtonM to wake sets Instance; later ones still run the rest of Awake.
    /// </summary>
    public static ButtonM Instance;
    public Transform rolePos;
    /// <summary>
    /// Flipped by btn_shop and compared by ui_be against its start snapshot.
    /// </summary>
    public bool Btn_Shop=false;
    public GameObject mainset;
    public GameObject dating;
    public GameObject dating1;
    public GameObject shop1;
    public GameObject jiesuan;
    public GameObject fuhuodaojishi;
    public GameObject fuhuo;
    public GameObject Pause;
    public GameObject Setting;
    /// <summary>
    /// Role ids start at 1, and role n maps to showrole[n - 1].
    /// </summary>
    public int role2017id = 1;
    public List<GameObject> showrole = new List<GameObject>();
    public void showdatingrole()
    {
        // The saved id must lie between 1 and showrole.Count or the index throws. The chosen model
        // is reparented under rolePos with zero offset, scale 200 and a 180 degree turn about Y.
        // Models shown earlier are not hidden here.
        role2017id = GetRoleId();
        showrole[role2017id - 1].gameObject.SetActive(true);
        showrole[role2017id - 1].transform.parent = rolePos;
        showrole[role2017id-1].transform.localPosition = Vector3.zero;
        showrole[role2017id - 1].transform.localScale =Vector3.one*200f;
        showrole[role2017id - 1].transform.localEulerAngles = new Vector3(0, 180, 0);
    }
    public void SetRoleId(int idx)
    {
        this.role2017id = idx;
        // Saved under the same key GetRoleId reads, where a missing value defaults to role 1.
        PlayerPrefs.SetInt ("ppllaayyid",idx);
    }
    public int GetRoleId()
    {
        role2017id = PlayerPrefs.GetInt ("ppllaayyid", 1);
        return role2017id;
    }
    public void SetRoleIdBUY(int idx)
    {
        // The ownership key is the selection key followed by the role number, so role 3 and role
        // 30 get different keys.
        PlayerPrefs.SetInt ("ppllaayyid"+idx.ToString (), 1);
    } 
    public int GetRoleIdBUY(int idx)
    {
       int a= PlayerPrefs.GetInt ("ppllaayyid"+idx.ToString (),0);
        return a;
    }
    void Awake()
    {
        if(Instance == null)
        {
            Instance = this;
        }
       // Marks role 1 as owned on first launch, so the default selection of 1 counts as bought.
       if(GetRoleIdBUY(1)==0)
        {
            SetRoleIdBUY(1);
        }
        showdatingrole();
        // A new main player replaces the previous one each time Awake runs.
        Player.MainPlayer = new Player(1, -1, -1);
        GameMessageMgr.Instance.mIsSingleModel = true;
    }
    public void btn_shop()
    {
        Btn_Shop =!Btn_Shop;
    }
    public void ppp()
    {
        StopCoroutine(LoadingScene());
        StartCoroutine(LoadingScene());
        btn.SetActive(false);
        Texts.SetActive(false);
        progress.gameObject.SetActive(true);
        admobdemo.showInterstitial();
    }
    public void startgame()
    {
        mainset.SetActive(true);
        Destroy(Player.MainPlayer.chooseModel.gameObject);
        MainCamxx.enabled = true;
        CameraPosition.Instance.mMainCamera = Camera.main;
        admobdemo.showInterstitial();
        admobdemo.showbanner();
        Helper.OnRestartGame();
        SoundManager.instance.stopAllMusic();
        SoundManager.instance.SetMusicVolum(1);
        SoundManager.instance.changeBGM("Audio/Music_Scene_PVE");
        CameraPosition.Instance.ExcuteTrigger(CameraPosition.Instance.gameObject.GetComponent<CameraEffectTrigger>());
        dating.SetActive(false);
    }
    private void setProgressValue(int value)
    {
        this.progress.value =(float) value;
        progressValue.text = value.ToString() + "%";
    }
    IEnumerator LoadingScene()
    {
            int displayProgress = 0;
            int toProgress = 0;
            // The bar moves 2 percent every 0.1 seconds, so it reaches 100 after 50 steps, about
            // five seconds. It then hides itself and uuRoot.
            while (toProgress < 100)
            {
                 yield return new WaitForSeconds(0.1f);
                toProgress = toProgress+2;
                setProgressValue(toProgress);
            }
       
            this.progress.gameObject.SetActive(false);
        uuRoot.gameObject.SetActive(false);
    }
    public void CancleHuofu()
    {
        // Declining revival stops the countdown, clears the PvE flag and goes to the result. It
        // then destroys the scene and shows an interstitial one second later.
        fuhuodaojishi.SetActive(false);
        Helper.Instance.isPvEnow = false;
        if (FuHUOShanXingDAOJiShi.instance!=null)
        {
            FuHUOShanXingDAOJiShi.instance.DissInvoke();
        }
        CameraPosition.Instance.isReverseCamera = false;
        Helper.OnJieSuan();
        MapCreator.Instance.DestoryAllScene();
        // Invoke looks delayshowad up by name, so renaming that method silently stops the delayed
        // ad.
        Invoke("delayshowad", 1f);
    }
    void delayshowad() {
        admobdemo.showInterstitial();
    }
    public void fuHuo()
    {
        if (FuHUOShanXingDAOJiShi.instance != null)
        {
            FuHUOShanXingDAOJiShi.instance.DissInvoke();
        }
        // The reward video plays only when online and a video is loaded. Otherwise the run goes
        // straight to the result with a delayed interstitial. The countdown panel is hidden in
        // both cases.
        if (!admobdemo.IsNoNet&&admobdemo.SureLoadADvid)
        {
            admobdemo.showRewardVideo();
        }
        else
        {
            Invoke("delayshowad", 1f);
            Helper.OnJieSuan();
        }
            fuhuodaojishi.SetActive(false);
    }
    public void Settings(bool open)
    {
        Setting.SetActive(open);
    }
    public void Pauses(bool open)
    {
        // Only opening pauses the game; closing just hides the panel here.
        if (open)
        {
            Helper.OnPauseGame();
        }        
        Pause.SetActive(open);
    }
    public void showvideo()
    {
        admobdemo.showRewardVideo();
    }
    // the result's regret exit: the run ends and the lobby comes back, whose start runs again
    public void backdating()
    {
        jiesuan.SetActive(false);
        mainset.SetActive(false);
        ScenePath.Instance.StopPlaying();
        Helper.OnQuitGame();
        dating.SetActive(true);
    }
}
