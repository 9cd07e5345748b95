/*
 * Drives the single-player overlay pages under this node. Awake finds the four page roots and the
 * two audio toggle buttons, matches the button sprites to the music and sound-effect flags held by
 * GameMessageMgr, and publishes itself through the static Instance. ChangeUI shows exactly one
 * page: it hides all four, then enables the one whose enum value indexes mScneList. HideUI hides
 * one page and leaves the others alone. The two toggle handlers flip the shared flags and read the
 * button's current sprite as the on/off state.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// RootNode上挂的 所有的单机界面的脚本
/// </summary>
public class SinglePageRootNode : MonoBehaviour 
{
    /// <summary>
    /// 单机游戏的状态
    /// </summary>
    public enum SceneType
    {
        timeout, // time out  时间到
        notice, // 小词条页面  对局提醒页面
        pause, // 游戏暂停页面  包括消息页面和设置页面
        end // 游戏结算页面
    }

    private static SinglePageRootNode sInstance;
    private Transform mtimeout;
    private Transform mNotice;
    private Transform mPause;
    private Transform mEnd;
    /// <summary>
    /// The order must match SceneType (timeout, notice, pause, end), because ChangeUI and HideUI
    /// index this list with the enum's integer value.
    /// </summary>
    private List<Transform> mScneList; // 场景列表
	private GameObject mBackMusic;//背景音乐按钮
    private GameObject mGameMusic;//游戏音效按钮

    private string opensound = "Gongy_butt_18";
    private string closesound = "Gongy_butt_17";


    void Awake()
    {
		mBackMusic = transform.FindChild("Pause").FindChild("SetBackButton").gameObject;
		mGameMusic = transform.FindChild("Pause").FindChild("SetGameButton").gameObject;
		// The sprites must be set from the flags here because the click handlers read the current
		// state from the sprite name, not from the flag.
		if(GameMessageMgr.Instance.mIsPlayMusic){
			UIChildController.ButtonChangeSprite(mBackMusic,opensound);
		}else{
			UIChildController.ButtonChangeSprite(mBackMusic,closesound);
		}
		if(GameMessageMgr.Instance.mIsPlaySoundEffect){
			UIChildController.ButtonChangeSprite(mGameMusic,opensound);
		}else{
			UIChildController.ButtonChangeSprite(mGameMusic,closesound);
		}
		UIEventListener.Get(mBackMusic).onClick =BackMusic;
		UIEventListener.Get(mGameMusic).onClick = GameMusic;
        mtimeout = transform.FindChild("TimeOutWithSingleModel");
        mNotice = transform.FindChild("Notice");
        mPause = transform.FindChild("Pause");
        mEnd = transform.FindChild("End");
        mScneList = new List<Transform>() { mtimeout,mNotice, mPause,mEnd };
        sInstance = this;
    }
	//背景音乐
	private void BackMusic(GameObject o){
		// The open sprite means music is on, so a click turns it off, stops all music and switches
		// to the closed sprite. Any other sprite turns music back on and resumes it.
		if(mBackMusic.GetComponent<UISprite>().spriteName==opensound){
			GameMessageMgr.Instance.mIsPlayMusic=false;
			UIChildController.ButtonChangeSprite(mBackMusic,closesound);
            SoundManager.instance.stopAllMusic();
		}
		else{
			GameMessageMgr.Instance.mIsPlayMusic=true;
			UIChildController.ButtonChangeSprite(mBackMusic,opensound);
            SoundManager.instance.resumeMusic();
		}
	}


	//游戏音效
	private void GameMusic(GameObject o){
		// Same toggle as BackMusic, but it only flips the sound-effect flag and makes no playback
		// call.
		if(mGameMusic.GetComponent<UISprite>().spriteName==opensound){
			GameMessageMgr.Instance.mIsPlaySoundEffect=false;
			UIChildController.ButtonChangeSprite(mGameMusic,closesound);
		}
		else{
			GameMessageMgr.Instance.mIsPlaySoundEffect=true;
			UIChildController.ButtonChangeSprite(mGameMusic,opensound);
		}
	}

    public static SinglePageRootNode Instance
    {
        get { return sInstance; }
    }

    public void ChangeUI(SceneType type)
    {
        foreach (Transform tran in mScneList)
            tran.gameObject.SetActive(false);
        // Example: SceneType.pause casts to 2, which selects mPause from the list built in Awake.
        mScneList[(int)type].gameObject.SetActive(true);
    }

    public void HideUI(SceneType type)
    {
        if (mScneList[(int)type] != null)
            mScneList[(int)type].gameObject.SetActive(false);
    }

}
