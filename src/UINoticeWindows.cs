/*
 * Button handlers for the notice window. The pending entries and their count live on
 * NoticeWindowsController. Each handler reloads them with IniData, removes the head entry,
 * decrements the count, writes both back and hides the window with a scale-out. Yes and Enter run
 * the head entry's callback first, No also calls ShowUIRemoveCB, and HideWithTime closes the
 * window like the close button after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MyNet;

public class UINoticeWindows : MonoBehaviour
{
    private static UINoticeWindows sInstance;
    public GameObject mLabel;
    public GameObject mYesButton;
    public GameObject mNoButton;
    public GameObject mEnterButton;
	public GameObject mClosePageButton;
	
    private List<NoticeWindowsMap> mNoticeWindowsList = new List<NoticeWindowsMap>();
    private int m_reference_count;
    
    public static UINoticeWindows Instance
    {
        get { return sInstance; }
    }

    private void Awake()
    {
        mLabel = transform.FindChild("Label").gameObject;
        mYesButton = transform.FindChild("YesButton").gameObject;
        mNoButton = transform.FindChild("NoButton").gameObject;
        mEnterButton = transform.FindChild("EnterButton").gameObject;
		mClosePageButton = transform.FindChild("ClosePageButton").gameObject;
		
        UIEventListener.Get(mYesButton).onClick = YesButton;
        UIEventListener.Get(mNoButton).onClick = NoButton;
        UIEventListener.Get(mEnterButton).onClick = YesButton;
        UIEventListener.Get(mClosePageButton).onClick = ClosePageButton;
        sInstance = this;
    }

    public void IniData()
    {
        // The list is taken by reference, so removals below change the controller's list directly;
        // the count is an int copy and needs the write-back.
        mNoticeWindowsList = NoticeWindowsController.Instance.mNoticeWindowsList;
        m_reference_count = NoticeWindowsController.Instance.m_notice_reference_count;
    }

    private void YesButton(GameObject o)
    {
        IniData();
        if(mNoticeWindowsList.Count > 0)
        {
            NoticeButtonFunc function = null;
            function = mNoticeWindowsList[0].mFunction;

            // The callback runs before the entry is removed, so the head is still in the list
            // while it runs.
            if (function != null)
                function();
            mNoticeWindowsList.Remove(mNoticeWindowsList[0]);
        }

        // The count drops by one even when the list was empty.
        --m_reference_count;
        NoticeWindowsController.Instance.mNoticeWindowsList = mNoticeWindowsList;
        NoticeWindowsController.Instance.m_notice_reference_count = m_reference_count;
        UIMgr.Instance.HideUI(UIMgr.UIType.NoticeWindows,UIMgr.ActionType.ScaleOutBack);
    }

    private void NoButton(GameObject o)
    {
        IniData();
        if (mNoticeWindowsList.Count > 0)
        {
            mNoticeWindowsList.Remove(mNoticeWindowsList[0]);
        }
        
        --m_reference_count;
        NoticeWindowsController.Instance.mNoticeWindowsList = mNoticeWindowsList;
        NoticeWindowsController.Instance.m_notice_reference_count = m_reference_count;

        // Only the No path calls ShowUIRemoveCB before hiding.
        UIMgr.Instance.ShowUIRemoveCB(UIMgr.UIType.NoticeWindows);
        UIMgr.Instance.HideUI(UIMgr.UIType.NoticeWindows,UIMgr.ActionType.ScaleOutBack);
    }
	
	private void ClosePageButton(GameObject o)
    {
        IniData();
        if(mNoticeWindowsList.Count > 0)
        {
            mNoticeWindowsList.Remove(mNoticeWindowsList[0]);
        }
        --m_reference_count;
        NoticeWindowsController.Instance.mNoticeWindowsList = mNoticeWindowsList;
        NoticeWindowsController.Instance.m_notice_reference_count = m_reference_count;
        UIMgr.Instance.HideUI(UIMgr.UIType.NoticeWindows,UIMgr.ActionType.ScaleOutBack);
    }
	
	IEnumerator HideWithTime(float f)
    {
        // A delay of zero or less does nothing and leaves the window open.
        if (f > 0)
        {
            yield return new WaitForSeconds(f);

            GameObject go = null;
            // A null GameObject is passed because ClosePageButton ignores its argument.
            ClosePageButton(go);
        }
    }
}
