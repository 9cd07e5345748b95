/*
 * Drives the pause panel. Awake finds the child widgets by path and wires the music and
 * sound-effect toggles. OnEnable syncs the toggle sprites and the target score each time the panel
 * is shown, and Update refreshes the live score label every frame. The toggles flip flags on
 * GameMessageMgr, start or stop the matching audio and set mIsChangeSetting. The static Instance
 * is the last panel that ran Awake.
 */
using UnityEngine;

public class PauseRootNode : MonoBehaviour {
    private GameObject mMusicButton;
    private GameObject mSoundEffectButton;
    private UILabel mLabel_score;
    private UILabel mLabel_target;
    private UILabel mLabel_target2;
    private UIProgressBar mProgressBar_score;
    private static PauseRootNode sInstance;
    /// <summary>
    /// Set by either toggle and never cleared in this class.
    /// </summary>
    public bool mIsChangeSetting = false;

    void Awake()
    {
        mMusicButton = transform.Find("YinYue").gameObject;
        mSoundEffectButton = transform.Find("YinLiang").gameObject;
        mLabel_score = transform.Find("Container_target/Container_score/label_score").GetComponent<UILabel>();
        mLabel_target = transform.Find("Container_target/Container_score/label_target").GetComponent<UILabel>();
        mLabel_target2 = transform.Find("Container_target/word").GetComponent<UILabel>();
        mProgressBar_score = transform.Find("Container_target/newTarget/progressBar_score").GetComponent<UIProgressBar>();

        UIEventListener.Get(mMusicButton).onClick = MusicButtonCB;
        UIEventListener.Get(mSoundEffectButton).onClick = SoundEffectButtonCB;

        sInstance = this;
    }

    void OnEnable()
    {
        // Icons are rebuilt from GameMessageMgr's flags on every enable, so they follow the flags
        // rather than whatever the last showing left; true maps to Gongy_butt_18 and false to
        // Gongy_butt_17, the same mapping the toggle callbacks use.
        if (GameMessageMgr.Instance.mIsPlayMusic == true)
        {
            string iconNameAtlas = "Gongy_butt_18";
            UIChildController.ButtonChangeSprite(mMusicButton, iconNameAtlas);
        }
        else
        {
            string iconNameAtlas = "Gongy_butt_17";
            UIChildController.ButtonChangeSprite(mMusicButton, iconNameAtlas);
        }

        if (GameMessageMgr.Instance.mIsPlaySoundEffect == true)
        {
            string iconNameAtlas = "Gongy_butt_18";
            UIChildController.ButtonChangeSprite(mSoundEffectButton, iconNameAtlas);
        }
        else
        {
            string iconNameAtlas = "Gongy_butt_17";
            UIChildController.ButtonChangeSprite(mSoundEffectButton, iconNameAtlas);
        }

        mLabel_target2.text = CreateTask.Instance.mCurrentStateTask.task.Score.ToString();
        mLabel_target.text = CreateTask.Instance.mCurrentStateTask.task.Score.ToString();
        // Fill is current score over target score, e.g. 300 of 1200 gives 0.25; it is set only on
        // enable, while the score label alone updates each frame.
        mProgressBar_score.value = ((float)ScoreMgr.Instance.GetSingleScore() / (float) CreateTask.Instance.mCurrentStateTask.task.Score);
    }

    void Update()
    {
        mLabel_score.text = ScoreMgr.Instance.GetSingleScore().ToString();
    }

    void SoundEffectButtonCB(GameObject o)
    {
        string iconNameAtlas = "Gongy_butt_17";
        string iconNameAtlas2 = "Gongy_butt_18";
        // The flag flips first, so the branch below tests the new value: turning on shows
        // Gongy_butt_18 and starts effects, turning off shows Gongy_butt_17 and stops them.
        GameMessageMgr.Instance.mIsPlaySoundEffect = !GameMessageMgr.Instance.mIsPlaySoundEffect;
        if (GameMessageMgr.Instance.mIsPlaySoundEffect)
        {
            UIChildController.ButtonChangeSprite(mSoundEffectButton, iconNameAtlas2);
            SoundMgr.Instance.PlaySoundEffect();
        }
        else
        {
            UIChildController.ButtonChangeSprite(mSoundEffectButton, iconNameAtlas);
            SoundMgr.Instance.StopSoundEffect();
        }
        mIsChangeSetting = true;
    }

    void MusicButtonCB(GameObject o)
    {
        string iconNameAtlas = "Gongy_butt_17";
        string iconNameAtlas2 = "Gongy_butt_18";
        GameMessageMgr.Instance.mIsPlayMusic = !GameMessageMgr.Instance.mIsPlayMusic;
        if (GameMessageMgr.Instance.mIsPlayMusic)
        {
            UIChildController.ButtonChangeSprite(mMusicButton, iconNameAtlas2);
            SoundManager.instance.resumeMusic();
        }
        else
        {
            UIChildController.ButtonChangeSprite(mMusicButton, iconNameAtlas);
            SoundManager.instance.stopAllMusic();
        }
        mIsChangeSetting = true;
    }

    public static PauseRootNode Instance
    {
        get { return sInstance; }
    }
}
