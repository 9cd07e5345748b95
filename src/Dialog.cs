/*
 * One private chat partner as ChatData and ChatStore (dialog.json) keep it: the partner, the last
 * message, and the indexes of its messages in ChatData.allMsg. hasNew is 0 while the dialog holds
 * something unread and 1 once read (ChatData.setMsgHasRead). A message index of -1 means no local
 * message (list sync, or a chat opened before any message). The empty constructor is for JSonTable.
 */
using System.Collections.Generic;

public class Dialog
{
	public int userID;
	public int roleID;
	public string name;
	public int hasNew;
	public string lastMsg;
	public string lastTime;
	public int lastIndex = -1;
	public List<int> msgList = new List<int>();

	public Dialog ()
	{
	}

	public Dialog (int userid, int avatarId, string name, string lastMsg, string lastTime, int index)
	{
		this.userID = userid;
		setData(avatarId, name, lastMsg, lastTime, index);
	}

	public void setData (int roleId, string name, string lastMsg, string lastTime, int msgIndex)
	{
		this.roleID = roleId;
		// a reply without a name keeps the one already known
		if (!string.IsNullOrEmpty(name))
		{
			this.name = name;
		}
		this.lastMsg = lastMsg;
		this.lastTime = lastTime;
		if (msgIndex != -1)
		{
			msgList.Add(msgIndex);
			lastIndex = msgIndex;
		}
		// new until the dialog view shows it
		hasNew = 0;
	}
}
