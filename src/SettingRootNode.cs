/*
 * Settings panel for music and sound effects. Each enable reloads the saved on and off states from
 * SoundMgr and shows the matching button of each on/off pair. OpenMusic and OpenSound start or
 * stop playback and swap the pair. Two callback methods instead flip flags on GameMessageMgr and
 * change a button sprite.
 */
using UnityEngine;

public class SettingRootNode : MonoBehaviour {
	/// <summary>
	/// Each on button is paired with its _close counterpart, and the code keeps exactly one of each
	/// pair active.
	/// </summary>
	public GameObject mSoundEffectButton;
	public GameObject mMusicButton;
	
	public GameObject mSoundEffectButton_close;
	public GameObject mMusicButton_close;
	
	public bool issetting = false;
	
	/// <summary>
	/// 音乐放还是关
	/// </summary>
	bool ismusic = true;
	/// <summary>
	/// 声音放还是关
	/// </summary>
	bool issound = true;
		void Awack()
		{
			issetting = true;
		}
		public static SettingRootNode instance;
		void Start()
		{
			issetting = true;
		}
		/// <summary>
		/// Runs on every activation, so reopening the panel reflects the saved settings rather than
		/// whatever the buttons last showed.
		/// </summary>
		void OnEnable()
		{
			init ();
		}
		/// <summary>
		/// 初始化 声音 和音乐 的状态
		/// </summary>
		public void init()
		{
			ismusic = SoundMgr.Instance.getmusicsave ();
			issound = SoundMgr.Instance.getsoundsave ();
			mMusicButton.SetActive (ismusic);
			// Both pairs are set from the same saved value. For example, ismusic false hides
			// mMusicButton and shows mMusicButton_close.
			mMusicButton_close.SetActive (	!ismusic);
			mSoundEffectButton_close.SetActive (!issound);
			mSoundEffectButton.SetActive (issound);
		}
		
		/// <summary>
		/// 打开背景音乐
		/// </summary>
		/// <param name="open">If set to <c>true</c> open.</param>
		public void OpenMusic(bool open)
		{
			if(open==false)
			{
				SoundMgr.Instance.StopMusic ();
			}
			else
			{
				SoundMgr.Instance.PlayMusic();
			}
			// The buttons follow the open argument itself, not a value read back from SoundMgr.
			mMusicButton.SetActive (open);
			mMusicButton_close.SetActive (	!open);
		}
		
		/// <summary>
		/// 打开游戏音效
		/// </summary>
		/// <param name="open">If set to <c>true</c> open.</param>
		public void OpenSound(bool open)
		{
			if (open == true) {
				SoundMgr.Instance.PlaySoundEffect ();
			} else {
				SoundMgr.Instance.StopSoundEffect ();
			}
			mSoundEffectButton.SetActive (open);
			mSoundEffectButton_close.SetActive (!open);
		}


		void HelpButtonCB(GameObject o)
		{
		}
		
		void AboutButtonCB(GameObject o)
		{
		}
		/// <summary>
		/// 游戏音效按钮，在设置里的
		/// </summary>
		/// <param name="o">O.</param>
		void SoundEffectButtonCB(GameObject o)
		{
			// Toggles the shared sound-effect flag and shows sprite Gongy_butt_18 when it becomes
			// true, or Gongy_butt_17 when false. It does not touch the _close object.
			Debug.Log("soundEffectButtonCB");
			string close = "Gongy_butt_17";
			string open = "Gongy_butt_18";
			
			GameMessageMgr.Instance.mIsPlaySoundEffect =! GameMessageMgr.Instance.mIsPlaySoundEffect;
			Debug.Log("bool:"+GameMessageMgr.Instance.mIsPlaySoundEffect);
			if(GameMessageMgr.Instance.mIsPlaySoundEffect == true)
			{
				Debug.Log("open_sound");
				UIChildController.ButtonChangeSprite(this.mSoundEffectButton, open);
			}
			else
			{
				Debug.Log("close_sound");
				UIChildController.ButtonChangeSprite(this.mSoundEffectButton, close);
			}
		}
				
		void MusicButtonCB(GameObject o)
		{
			string close = "Gongy_butt_17";
			string open = "Gongy_butt_18";
		
			// Flipping the flag decides both the sprite and the playback call. When true, music
			// resumes through SoundManager; when false, all music stops.
			GameMessageMgr.Instance.mIsPlayMusic =! GameMessageMgr.Instance.mIsPlayMusic;
			if(GameMessageMgr.Instance.mIsPlayMusic == true)
			{
				Debug.Log("GameMessageMgr.Instance.mIsPlayMusic bool::"+GameMessageMgr.Instance.mIsPlayMusic);
				UIChildController.ButtonChangeSprite(this.mMusicButton, open);
				SoundManager.instance.resumeMusic();
			}
			else
			{
				UIChildController.ButtonChangeSprite(this.mMusicButton, close);
				SoundManager.instance.stopAllMusic();
			}
		}
		
		//关闭按钮
		void CloseButtonCB(GameObject o)
		{
		}
	
		public void changeSetting(){
		}
}
