/*
 * Network side of private chat. The lazily created singleton's constructor registers four
 * GameMsgHandler handlers: the send reply, the list, the read reply and the push for a new
 * message. These handlers therefore exist only after Instance() is first called. Requests go out
 * through SocketClient.RequestAsyn. Replies are read field by field with defaults (empty strings,
 * avatar 0, user id -1), fed into ChatData, and then DialogCtrl is refreshed if it exists.
 */
using UnityEngine;
using System;
using MyNet;
using SimpleJSON;

public class ChatNet
{
	static ChatNet _instance;
	
	/// <summary>
	/// Holds the text of the pending send until its reply arrives, because that reply is built
	/// without echoing the content. A second send before the reply overwrites it.
	/// </summary>
	public string curMsg = string.Empty;


	public ChatNet ()
	{
		//注册接受响应
		GameMsgHandler.Instance.AddCustomHandler ("gamelogic.paper.send", SendOneMsgCB);
		GameMsgHandler.Instance.AddCustomHandler ("gamelogic.paper.list", ReceiveChatList);
		GameMsgHandler.Instance.AddCustomHandler ("gamelogic.paper.read", ReceiveDialog);
		GameMsgHandler.Instance.AddCustomHandler ("OnNewPaper", ReceiveOneMsg);
	}
	
	public static ChatNet Instance ()
	{
		if (_instance == null) {
			_instance = new ChatNet();
		}
		return _instance;
	}
	
	/* 发送消息 */
	public void SendOneMsg( int id, string msg )
	{
		/* 发送对象 */
		curMsg = msg;
		// curUserId is set here so SendOneMsgCB knows which dialog the reply belongs to.
		ChatData.Instance().curUserId = id;
		
		/* 发送消息 */
		JSONObject JObj = new JSONObject (JSONObject.Type.OBJECT);
		JObj.AddField ("to_user_id", id);
		JObj.AddField ("content", msg);
		SocketClient.Instance.RequestAsyn ("gamelogic.paper.send", JObj);  
	}
	
	public void SendOneMsgCB(int cmd, JSONNode j)
	{
		if ( j.HasField("result") )
		{
			// Result 0 stores the message. Any other result shows a failure tip. A reply with no
			// result field is ignored.
			int result = j.GetField( "result" ).n;
        	if ( result == 0 )
			{
				String time = string.Empty;
				if( j.HasField("send_time"))
				{
					time = j.GetField( "send_time" ).str;
					Debug.Log(time);
				}
				// Messages sent here get type 1; received ones below get type 0.
				Msg dialogMsg = new Msg(time,curMsg, 1);
				ChatData.Instance().addMsg(dialogMsg.index, dialogMsg);
				curMsg = string.Empty;
				// Reads roleID and name from the existing dialog for curUserId, so that dialog
				// must already be in allDialog, for example one created by ChangeToDialog.
				ChatData.Instance().updateDialog( ChatData.Instance().curUserId, ChatData.Instance().allDialog[ ChatData.Instance().curUserId ].roleID, ChatData.Instance().allDialog[ ChatData.Instance().curUserId ].name, dialogMsg.text, dialogMsg.time, dialogMsg.index);
				
				if ( DialogCtrl.Instance )
				{
					DialogCtrl.Instance.AddMsgItem();
					DialogCtrl.Instance.SetInput();
				}
 			}
			else
			{
				NoticeWindowsController.Instance.ShowTips("发送失败！");
			}
		}
	}
	
	/* 接收消息 */
	public void ReceiveOneMsg(int cmd, JSONNode j)
	{		
		Debug.Log(j.ToString());
		string time = string.Empty;
		if (j.HasField ("send_time"))
		{
			time = j.GetField("send_time").str;
		}
		
		string msgText = string.Empty;
		if(j.HasField ("content"))
		{
			msgText = j.GetField ("content").str; 
		}
		Msg msg = new Msg(time, msgText, 0);
		
		int roleId = 0;
		if (j.HasField ("avatar_id"))
		{
			roleId = j.GetField ("avatar_id").n;
		}
		
		string name = string.Empty;
		if ( j.HasField("send_name"))
		{
			name = j.GetField ("send_name").str;
		}
		if ( string.IsNullOrEmpty(name) )
		{
			Debug.Log("返回聊天对象名字为空");
		}
		
		// A missing user_id leaves -1, which files the message under a dialog keyed -1.
		int userid = -1;
		if ( j.HasField ("user_id"))
		{
			userid = j.GetField ("user_id").n;	
		}	
		
		//发送对话框更新
		ChatData.Instance().addMsg(msg.index, msg);
		ChatData.Instance().updateDialog( userid, roleId , name, msg.text, msg.time, msg.index);
		// The open chat view is updated only when the sender is the chat partner being shown.
		if ( ChatData.Instance().curUserId == userid) 
		{
			//judge dialog  is enable;
			if ( DialogCtrl.Instance ) 
			{
				DialogCtrl.Instance.AddMsgItem();
			}
		}
	}

	
	/* 获取对话列表 */
	public void SendGetChatList()
	{
		// The list request has no payload. The loading indicator shown here is hidden in
		// ReceiveChatList.
		SocketClient.Instance.RequestAsyn ("gamelogic.paper.list", null);  
		UIMgr.Instance.ShowNetLoading();
	}
	
	private void ReceiveChatList (int cmd, JSONNode j)
	{
		UIMgr.Instance.HideNetLoading();
		
		// Nothing is added when result is missing or non-zero, but the loading indicator was
		// already hidden above.
		if( j.HasField( "result" ) )
		{
			int result = j.GetField( "result" ).n;
			if (result == 0) 
			{
				if ( j.HasField("paper") )
				{
					JSONNode[] list = j.GetField("paper").list.ToArray();
					for (int i = 0; i < list.Length; i++)
					{
						string time = string.Empty;
						if (list[i].HasField("send_time"))
						{
							time = list[i].GetField("send_time").str; 
						}
						
						string msgText = string.Empty;
						if(list[i].HasField ("content"))
						{
							msgText = list[i].GetField ("content").str; 
						}
						
						int roleId = 0;
						if (list[i].HasField ("avatar_id"))
						{
							roleId = list[i].GetField ("avatar_id").n;
						}
						
						string name = string.Empty;
						if ( list[i].HasField("send_name"))
						{
							name = list[i].GetField ("send_name").str;
						}
						if ( string.IsNullOrEmpty(name) )
						{
							Debug.Log("返回聊天对象名字为空");
						}
						
						int userid = -1;
						if ( list[i].HasField ("user_id"))
						{
							userid = list[i].GetField ("user_id").n;	
						}	
						
						// Each list entry only updates the dialog summary, with index -1, so no
						// message is stored and no time comparison runs.
						ChatData.Instance().updateDialog( userid, roleId, name, msgText, time, -1 );	
					}
				}
			}
		}
	}


	
	//获取对话记录
	public void SendGetDialog( int id )
	{
		JSONObject JObj = new JSONObject (JSONObject.Type.OBJECT);  
		JObj.AddField("user_id", id);
		// curUserId is set before the request so the open dialog matches the reply.
		ChatData.Instance().curUserId = id;
		SocketClient.Instance.RequestAsyn ("gamelogic.paper.read", JObj);  
		UIMgr.Instance.ShowNetLoading();
	}
	
	public void ReceiveDialog(int cmd, JSONNode j)
	{
		// The loading indicator is hidden before parsing. Unlike the list reply, no result field
		// is checked here.
		UIMgr.Instance.HideNetLoading();
		
		Debug.Log(j.ToString());
		if ( j.HasField("paper") )
		{				
			JSONNode[] list = j.GetField("paper").list.ToArray();
			for (int i = 0; i < list.Length; i++)
			{
				string time = string.Empty;
				if (list[i].HasField("send_time"))
				{
					time = list[i].GetField("send_time").str; 
				}
				
				string msgText = string.Empty;
				if(list[i].HasField ("content"))
				{
					msgText = list[i].GetField ("content").str; 
				}
				Msg msg = new Msg(time, msgText, 0);
				int roleId = 0;
				if (list[i].HasField ("avatar_id"))
				{
					roleId = list[i].GetField ("avatar_id").n;
				}
				
				string name = string.Empty;
				if ( list[i].HasField("send_name"))
				{
					name = list[i].GetField ("send_name").str;
				}
				if ( string.IsNullOrEmpty(name) )
				{
					Debug.Log("返回聊天对象名字为空");
				}
				
				int userid = -1;
				if ( list[i].HasField ("user_id"))
				{
					userid = list[i].GetField ("user_id").n;	
				}	
				// Each returned entry is stored as a received message (type 0) and updates the
				// dialog with its own index.
				ChatData.Instance().addMsg(msg.index, msg);
				ChatData.Instance().updateDialog( userid, roleId, name, msg.text, msg.time, msg.index );	
			}
			if ( DialogCtrl.Instance )
			{
				// The view is refreshed once after all entries are stored.
				DialogCtrl.Instance.SetMsgItem();
			}
		}
		
	}
}
