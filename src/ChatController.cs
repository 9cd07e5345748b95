/*
 * Chat list screen. It asks the server for the chat list on Start and saves ChatData when
 * disabled. SetDialogItemInfo fills one of 8 reused view items by taking the list index modulo 8:
 * index 10 goes to item 2 and shows allDlgList[10].
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatController : MonoBehaviour
{
	//占位卡牌数量
	public const int _dialogScrollItemCount = 8;
	
	public DialogItemData[] _dialogScrollArr;
	public UILoopChatScrollView _loopChatScrollView;

	void Awake ()
	{
		// the conversations kept under the player's folder
		ChatData.Instance().ReadFile();
	}

	void Start ()
	{
		ChatNet.Instance().SendGetChatList();
	}

	void OnEnable ()
	{
	
	}

	void OnDisable ()
	{
		//界面关闭时存储
		ChatData.Instance().SaveFile();
	}

	public void SetDialogItemInfo( int iIndex )
	{
		List<Dialog> allDlgList = ChatData.Instance().allDlgList;
		if (iIndex >= allDlgList.Count)
		{
			return;
		}
		int index = iIndex % _dialogScrollItemCount;
		if (index >= allDlgList.Count)
		{
			return;
		}
		_dialogScrollArr[ index ].setDialog( allDlgList[ iIndex ] );
	}
}
