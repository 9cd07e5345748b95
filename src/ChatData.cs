/*
 * In-memory store for private chat. Dialogs are kept by user id and messages by a running index.
 * After every change, allDlgList is rebuilt newest-first by lastIndex, and the count of dialogs
 * with hasNew == 0 is recounted. The singleton is created lazily. ReadFile loads both maps from
 * ChatStore and continues numbering after the largest message key; SaveFile writes them back.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


public class ChatData
{
	static ChatData _instance;
	List<Dialog> _allDlgList;
	Dictionary<int,Dialog> _allDialog;
	Dictionary<int,Msg> _allMsg;
	/// <summary>
	/// Counts dialogs whose hasNew is 0; setMsgHasRead sets it to 1.
	/// </summary>
	int _newDialogNum;
	int _curUserId;


	//用于数据递增
	public int _msgIndex;
	
	public ChatData ()
	{
		_allDlgList = new List<Dialog> ();
		_allDialog = new Dictionary<int, Dialog>();
		_allMsg = new Dictionary<int, Msg>();
	}
	
	public static ChatData Instance ()
	{
		if (_instance == null) {
			_instance = new ChatData();
		}
		return _instance;
	}

	public List<Dialog> allDlgList {
		get { return this._allDlgList; }
		set { _allDlgList = value; }
	}
	
	public Dictionary<int,Dialog> allDialog {
		get { return this._allDialog; }
		set { _allDialog = value; }
	}
	
	public Dictionary<int,Msg> allMsg {
		get { return this._allMsg; }
		set { _allMsg = value; }
	}


	public int newDialogNum {
		get { return this._newDialogNum; }
		set { _newDialogNum = value; }
	}

	public int curUserId {
		get { return this._curUserId; }
		set { _curUserId = value; }
	}
	
	//allDialog model func
	public void addDialog( int key , Dialog val )
	{
		// Dialogs are capped at 100. At the cap, the last entry of allDlgList, which has the
		// lowest lastIndex, is dropped with its messages. Dictionary.Add throws when the key is
		// already present.
		if (_allDialog.Count >= 100)
		{
			//删除最老的一个对话
			deleteOneDialog(allDlgList[allDlgList.Count - 1].userID);
		}
		_allDialog.Add(key , val);
		sortAllDlgList(_allDialog);
		updataNewDialogNum(_allDlgList);
	}

	public void deleteOneDialog(int key)
	{
		// Messages must go first, because deleteOneDialogAllMsg reads them through the dialog that
		// is removed on the next line.
		deleteOneDialogAllMsg (key);
		_allDialog.Remove(key);
		sortAllDlgList(_allDialog);
		updataNewDialogNum(_allDlgList);
	}
	
	public void setAllDialog( Dictionary<int,Dialog> dic )
	{
		_allDialog = dic;
		sortAllDlgList(_allDialog);
		updataNewDialogNum(_allDlgList);
	}
	public void clearAllDialog()
	{
		_allMsg.Clear();
		_allDialog.Clear();
		sortAllDlgList(_allDialog);
		updataNewDialogNum(_allDlgList);
	}
	public void deleteOneDialogAllMsg( int userid )
	{
		if (!_allDialog.ContainsKey(userid))
		{
			return;
		}
		// Only messages listed in this dialog's msgList are removed from _allMsg.
		foreach(int index in _allDialog[userid].msgList)
		{
			if (_allMsg.ContainsKey(index))
			{
				_allMsg.Remove(index);
			}
		}
		_allDialog[userid].msgList.Clear();
	}
	/* 排序所有列表 */
	private void sortAllDlgList( Dictionary<int,Dialog> dic )
	{
		// The list is rebuilt from scratch. Dialogs with lastIndex 7, 3 and 12 come out in the
		// order 12, 7, 3.
		_allDlgList.Clear();
		//最大的消息在最前面
		var sortDic = from objDic in dic
			orderby objDic.Value.lastIndex descending
				select objDic;
		foreach( KeyValuePair< int , Dialog > item in sortDic )
		{
			_allDlgList.Add(item.Value);	
		}
		
	}
	
	/* 更新新信息条数 */
	private void updataNewDialogNum( List<Dialog> dlglist )
	{
		_newDialogNum = 0;
		var scanQuery = from dlg in dlglist.Cast<Dialog>()
			where dlg.hasNew == 0
				select dlg;
		foreach( Dialog dlg in scanQuery)
		{
			_newDialogNum++;
		}
	}
	
	/* 保留旧dialog */
	public void updateDialog( int userid ,int avatar_id, string nick_name, string lastMsg, string lastTime ,int index)
	{
		// A known user is updated in place. An unknown user gets a new dialog, which may evict the
		// oldest one at the cap.
		if (_allDialog.ContainsKey(userid)) 
		{
			updataOneDialog(userid, avatar_id,nick_name, lastMsg, lastTime, index);	
		}
		else
		{
			Dialog dlg = new Dialog (userid,avatar_id, nick_name, lastMsg, lastTime , index);
			addDialog(dlg.userID, dlg);
		}
	}
	/* 更新1条 dialog */
	public void updataOneDialog( int userid ,int roleId, string nick_name, string lastMsg, string lastTime, int msgindex )
	{
		_allDialog[userid].setData ( roleId, nick_name, lastMsg, lastTime, msgindex );
		// A message index of -1 means there is no local message, as with list sync or opening a
		// new chat, so the time comparison is skipped.
		if (msgindex != -1) 
		{
			CompareMsgTime(userid, msgindex);
		}
		//每次更新排序
		sortAllDlgList(_allDialog);
		updataNewDialogNum(_allDlgList);
	}
	/* 里面的实际时间跟后台传回来的时间发生错乱。所以该函数作用为相临的气泡框发出的时间相同，则最后一个进行发送时间显示 
		 * 就是实际时间大于后台的时间
		 * */
	public void CompareMsgTime( int userid, int msgindex )
	{
		// Walks back from the second-to-last entry of msgList, skipping messages with empty time.
		// If the nearest message that has a time matches the new message's time, the new one's
		// time is blanked. Example: for msgList [4, 5, 6] with msgindex 6, where 5 has no time and
		// 4 has the same time as 6, message 6 ends up with an empty time.
		int count = _allDialog[userid].msgList.Count - 1;
		while( count > 0 )
		{
			int index = _allDialog[userid].msgList[count - 1];
			if (_allMsg[index].time == string.Empty)
			{
				count--;
			}
			else
			{
				if (_allMsg[index].time == _allMsg[msgindex].time)
				{
					allMsg[msgindex].time = string.Empty;
				}
				return;
			}
		}
	}
	
	public void initMsgIndex(int index)
	{
		_msgIndex = index;
	}
	
	//getMsgIndex
	public int getCurMsgIndex()
	{
		return ++_msgIndex;
	}
	
	//allMsg model func
	public void addMsg(int key,Msg val)
	{
		_allMsg.Add(key, val);
	}
	
	
	/// <summary>
	/// Marks the chat as read, recounts new dialogs and opens the Dialog UI.
	/// </summary>
	public void ChangeToDialog(int id)
	{
		curUserId = id;
		setMsgHasRead(id);
		updataNewDialogNum(_allDlgList);
		UIMgr.Instance.ShowUI (UIMgr.UIType.Dialog);
	}
	public void ChangeToDialog(int id,string name,int avatar_id)
	{
		if (SearchDailog (id) != null) {
			curUserId = id;
			setMsgHasRead(id);
			updataNewDialogNum(_allDlgList);
			UIMgr.Instance.ShowUI (UIMgr.UIType.Dialog);
		} else 
		{
			// For a user with no dialog yet, an empty dialog is created with message index -1
			// before the UI opens.
			curUserId = id;
			updateDialog(id, avatar_id, name, string.Empty, string.Empty, -1);
			UIMgr.Instance.ShowUI (UIMgr.UIType.Dialog);
		}
	}
	
	public void setMsgHasRead( int userid )
	{
		//客户端标示已读。
		Dialog dialog = SearchDailog (userid);
		dialog.hasNew = 1;
	}

	/// <summary>
	/// 搜索建立的临时聊天。
	/// </summary>
	/// <returns>The dailog.</returns>
	/// <param name="id">Identifier.</param>
	public Dialog SearchDailog( int id )
	{
		// Linear scan that matches on Dialog.userID, not on the dictionary key.
		foreach (Dialog dialog in allDialog.Values) {
			if( dialog.userID == id)
				return dialog;
		}
		return null;
	}
	
	//从本地文件读取数据
	public void ReadFile()
	{
		//清空所有数据
		Instance().clearAllDialog();
		//从文件读取对话和聊天记录
		allMsg = ChatStore.instance().readAllMsg();
		Instance().setAllDialog(ChatStore.instance().readAllDialog());
		//计算自动累加id
		int index = 0;
		if (allMsg.Count >= 1)
		{
			var scanQuery = from d in allMsg 
				orderby d.Key
					select d;
			// The next index continues after the largest stored key: keys 3, 9 and 4 give 9, so
			// the next message is 10. With no messages the index stays 0 and the first message
			// gets 1.
			index = scanQuery.Select(d=>d.Key).Max();
		}
		initMsgIndex(index);	
	}
	public void SaveFile()
	{
		// Dialogs are written first, then messages, each through ChatStore's write-then-replace
		// path.
		ChatStore.instance().SaveAllDialog(allDialog);
		ChatStore.instance().SaveAllMsg(allMsg);
		/*文件存储方式：
		 * 对话存储，对话用户列表+userid,list<msgid>其中需要剔除没有msg的对话框存储、、、
		 * 聊天存储，聊天消息存储用msgid+msg内容.
		 */
	}
	
	public void Clear()
	{
		// Only the current chat partner is reset; dialogs and messages stay.
		curUserId = 0; 
	}
}
