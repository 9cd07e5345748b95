/*
 * The private chat view (UIType.Dialog) with the partner ChatData.curUserId. It shows the stored
 * messages as bubbles, asks the server for the partner's unread ones (ChatNet.SendGetDialog), and
 * sends what is typed through ChatNet; ChatNet calls back AddMsgItem, SetInput and SetMsgItem.
 * Whatever it shows counts as read.
 */
using UnityEngine;

public class DialogCtrl : MonoBehaviour
{
	public static DialogCtrl Instance;

	public UIChatView m_ChatView;
	public UIInput m_Input;
	public UILabel m_LabelName;

	void Awake ()
	{
		Instance = this;
	}

	void Start ()
	{
		int userId = ChatData.Instance().curUserId;
		Dialog dialog = ChatData.Instance().SearchDailog(userId);
		if (m_LabelName && dialog != null)
		{
			m_LabelName.text = dialog.name;
		}
		SetMsgItem();
		ChatNet.Instance().SendGetDialog(userId);
	}

	/* 发送按钮 */
	public void SendMsg ()
	{
		string text = m_Input.value;
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		ChatNet.Instance().SendOneMsg(ChatData.Instance().curUserId, text);
	}

	/* 关闭 */
	public void Close ()
	{
		ChatData.Instance().SaveFile();
		ChatData.Instance().Clear();
		UIMgr.Instance.HideUI(UIMgr.UIType.Dialog);
	}

	/* 发送成功后清空输入 */
	public void SetInput ()
	{
		m_Input.value = string.Empty;
	}

	/* 显示最新一条消息 */
	public void AddMsgItem ()
	{
		Dialog dialog = ChatData.Instance().SearchDailog(ChatData.Instance().curUserId);
		if (dialog == null || dialog.msgList.Count == 0)
		{
			return;
		}
		AddBubble(dialog, dialog.msgList[dialog.msgList.Count - 1]);
		ChatData.Instance().setMsgHasRead(dialog.userID);
	}

	/* 显示全部消息 */
	public void SetMsgItem ()
	{
		m_ChatView.Clear();
		Dialog dialog = ChatData.Instance().SearchDailog(ChatData.Instance().curUserId);
		if (dialog == null)
		{
			return;
		}
		foreach (int index in dialog.msgList)
		{
			AddBubble(dialog, index);
		}
		ChatData.Instance().setMsgHasRead(dialog.userID);
	}

	void AddBubble (Dialog dialog, int index)
	{
		Msg msg;
		if (!ChatData.Instance().allMsg.TryGetValue(index, out msg))
		{
			return;
		}
		// type 1 is the player's own message
		if (msg.type == 1)
		{
			m_ChatView.Add(1, msg.time, "img_touxiang_0" + Role.curRoleID, MainPlayerController.Instance.m_strUserName, MainPlayerController.Instance.m_iUserId, msg.text);
		}
		else
		{
			m_ChatView.Add(0, msg.time, "img_touxiang_0" + dialog.roleID, dialog.name, dialog.userID, msg.text);
		}
	}
}
