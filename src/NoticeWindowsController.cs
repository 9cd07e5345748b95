/*
 * Keeps one notice window and a stack of short tips. Notices go into mNoticeWindowsList, unique by
 * text, and the window is filled only while m_notice_reference_count is zero, with ContinueShow
 * re-showing the head of the list. Tips are instantiated from a prefab and indexed in mTipsList,
 * and their on-screen order is kept in mCurrentTipsList so TipsRefresh can stack up to three.
 * Callers reach it through Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class NoticeWindowsController
{
    public List<NoticeWindowsMap> mNoticeWindowsList = new List<NoticeWindowsMap>();

	/// <summary>
	/// The private ShowNotice fills the window only while this is 0 and raises it when it does;
	/// this class never lowers it.
	/// </summary>
	public int m_notice_reference_count;

	public List<GameObject> mTipsList = new List<GameObject>();
	/// <summary>
	/// Number of live tips; ShowTips raises it and HideTips lowers it.
	/// </summary>
	private int m_tips_reference_count;

	/// <summary>
	/// Indices into mTipsList of live tips, oldest first.
	/// </summary>
	public List<int> mCurrentTipsList = new List<int>();

	/// <summary>
	/// Created eagerly; Instance builds one only if this is null.
	/// </summary>
	private static NoticeWindowsController sInstance = new NoticeWindowsController();

    private void ShowNotice(string str,WindowsType type)
    {
		// While a notice is up, further calls only leave their entry in the list. Other
		// WindowsType values keep the buttons from the last notice.
		if (m_notice_reference_count == 0)
        {
			if (type == WindowsType.one_button) {
				UINoticeWindows.Instance.mYesButton.SetActive (false);
				UINoticeWindows.Instance.mNoButton.SetActive (false);
				UINoticeWindows.Instance.mEnterButton.SetActive (true);
			} else if (type == WindowsType.two_button) {
				UINoticeWindows.Instance.mYesButton.SetActive (true);
				UINoticeWindows.Instance.mNoButton.SetActive (true);
				UINoticeWindows.Instance.mEnterButton.SetActive (false);
			}

			m_notice_reference_count++;
			UINoticeWindows.Instance.mLabel.GetComponent<UILabel>().text = str;

			// 隐藏 show公告事件
			UIMgr.Instance.ShowUIRegisterCB(UIMgr.UIType.NoticeWindows, UIMgr.ActionType.ScaleInBack, ContinueShow);
            //调整公告窗口在场景上的位置
            Vector3 tempPos = UINoticeWindows.Instance.transform.localPosition;
            UINoticeWindows.Instance.transform.localPosition = new Vector3(tempPos.x, tempPos.y, 0f);
		}
   
    }

	public void ShowNotice(string str, NoticeButtonFunc func,WindowsType type)        //显示自定义点击事件的公告窗口
    {
        GameObject temp = UIMgr.Instance.GetPanel(UIMgr.UIType.NoticeWindows);       //获取公告的Panel

		UINoticeWindows.Instance.IniData ();
        NoticeWindowsMap mNoticeTempWindows = new NoticeWindowsMap();
        mNoticeTempWindows.mText = str;
        mNoticeTempWindows.mFunction = func;
		mNoticeTempWindows.mWindowsType = type;

		// A text already queued isn't added again, so the earlier entry's callback stays and the
		// new func is ignored.
		bool exists = false;
		for (int i = 0; i < mNoticeWindowsList.Count; ++i) {
			if (mNoticeWindowsList [i].mText == str) {
				exists = true;
				break;
			}
		}
		if (!exists) {
			mNoticeWindowsList.Add(mNoticeTempWindows);
		}

		ShowNotice(str,type);
    }

	public void ShowNotice(string str,float time,WindowsType type)
	{
		// Queues with no callback, then runs the window's HideWithTime coroutine with the given
		// time.
		ShowNotice(str , null ,type );

		UINoticeWindows.Instance.StartCoroutine("HideWithTime",time);
	}

	public void ContinueShow()
    {
        // Re-shows the first queued entry without removing it; it is drawn only if the window
        // count is 0.
        if (mNoticeWindowsList.Count > 0)
        {
            GameObject temp = UIMgr.Instance.GetPanel(UIMgr.UIType.NoticeWindows);
            NoticeWindowsMap map = mNoticeWindowsList[0];
			ShowNotice(map.mText, map.mFunction,map.mWindowsType);
        }
    }
		
	public void ShowTips(string str)
	{
		++m_tips_reference_count;

		GameObject tips = Object.Instantiate(Resources.Load("UI/NoticeWindows/Tips")) as GameObject;
		ExClass.AddChild(UIMgr.Instance.gameObject, tips);

		tips.transform.localScale = new Vector3 (5, 5, 5);
		tips.SetActive (true);
		tips.GetComponent<UITips> ().SetTips (str);

		mTipsList.Add (tips);
		// Each tip keeps its index in mTipsList, which never shrinks here, so stored indices and
		// UITips.Tags stay valid after a destroy.
		mCurrentTipsList.Add (mTipsList.Count - 1);


		// A fourth live tip makes the oldest start hiding at once.
		if (m_tips_reference_count > 3) 
		{
			mTipsList[mCurrentTipsList[0]].GetComponent<UITips>().HideThis();	
		}

		tips.GetComponent<UITips> ().Tags = mTipsList.Count - 1;
		tips.GetComponent<UITips>().HideThis (1.0f);

		TipsRefresh ();
	}


	public void HideTips(int i)
	{
		// Destroys tip i but drops the oldest entry of mCurrentTipsList, so tips are expected to
		// hide in the order they were shown.
		--m_tips_reference_count;
		iTween.FadeTo (mTipsList [i], 0, 1f);
		Object.Destroy (mTipsList [i]);
		mCurrentTipsList.Remove (mCurrentTipsList [0]);

		TipsRefresh ();
	}

	public void TipsRefresh()
	{
		// Stacks live tips 200 apart from y 280, oldest lowest, at z -5000; with more than three
		// no branch matches and nothing moves.
		int i = m_tips_reference_count;

		if (i == 0)
			return;

		if (i == 1) 
		{
			mTipsList [mCurrentTipsList [0]].transform.localPosition = new Vector3 (0,280,-5000);
	
		} 
		else if (i == 2) 
		{
			mTipsList [mCurrentTipsList [0]].transform.localPosition = new Vector3 (0,280,-5000);
		
			mTipsList [mCurrentTipsList [1]].transform.localPosition = new Vector3 (0, 280+200,-5000);
		} 
		else if (i == 3) 
		{
			Debug.Log(" mCurrentTips : " + mCurrentTipsList[0] + "," + mCurrentTipsList[1] + "," + mCurrentTipsList[2] );
			mTipsList [mCurrentTipsList [0]].transform.localPosition = new Vector3 (0,280,-5000);

			mTipsList [mCurrentTipsList [1]].transform.localPosition = new Vector3 (0, 480,-5000);

			mTipsList [mCurrentTipsList [2]].transform.localPosition = new Vector3 (0, 680,-5000);
			
		}
	}

    public static NoticeWindowsController Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new NoticeWindowsController();
            }
            return sInstance;
        }
    }
}
