/*
 * Creates private versus rooms in two steps. CreateRoom asks CheckEnv to connect to the fight
 * server. PrivateCreateAfterConnect then sends "pvp.room.privateCreate" with the mode, a fixed
 * room name, the player's id and token, and the equipment string. The reply handler is registered
 * only while this component is enabled, and it opens the waiting room for the returned room_id.
 * The mode is 0 for items and 1 for speed.
 */
using UnityEngine;
using SimpleJSON;
using MyNet;
public class PrivateRoomMgr : MonoBehaviour {

	public static PrivateRoomMgr Instance;



	private int m_iGameMode;
	private string roomname = "风暴英雄";

	void Awake()
	{
		Instance = this;
	}

	void OnEnable()
	{
		// Every time the component is enabled, the mode goes back to item mode.
		m_iGameMode = 0;
		GameMsgHandler.Instance.AddCustomHandler ("pvp.room.privateCreate", PrivateCreateRoomCallback);
	}

	void OnDisable()
	{
		GameMsgHandler.Instance.RemoveCustomHandler ("pvp.room.privateCreate", PrivateCreateRoomCallback);
	}



	private void PrivateCreateRoomCallback (int cmd, JSONNode json)
	{
		Debug.Log ("Private callback");
		// A reply without room_id opens nothing, and this handler does not hide the loading
		// indicator.
		if (json.HasField ("room_id")) {
			int roomId = json.GetField ("room_id").n;
			UIMgr.Instance.ShowWaitingRoomAfterConnect (m_iGameMode, 1, roomId);
		}
	}

	public void SetSpeedMode()
	{
		m_iGameMode = 1;
	}

	public void SetItemMode()
	{
		m_iGameMode = 0;
	}

	public bool JudgePassContent()
	{
		// Both content checks always pass.
		return true;



	}
	public void JudgePassContentPlus()
	{



	}


	public bool JudgeNameContent()
	{
		return true;
		
	}
	public void JudgeNameContentPlus()
	{
		
	}

	private void SetInputInfo(ref UIInput temp,string strContent)
	{
		temp.value = strContent;
		temp.label.text = strContent;
	}




	public void CreateRoom()
	{

		// This only starts the connection; the room request itself is sent by
		// PrivateCreateAfterConnect.
		CheckEnv.Instance.ConnectToFightSvr (0, 1, 0);



	}

	public void PrivateCreateAfterConnect()
	{
		UIMgr.Instance.ShowNetLoading ();
		JSONObject jsonObj = new JSONObject (JSONObject.Type.OBJECT);
		jsonObj.AddField ("type", m_iGameMode);
		jsonObj.AddField ("room_name", roomname);
		jsonObj.AddField ("user_id", MainPlayerController.Instance.m_iUserId);
		jsonObj.AddField ("token", MainPlayerController.Instance.m_strToken);
		jsonObj.AddField("attachment",Role.curModel.GetEquipString());
		SocketClient.Instance.RequestAsyn ("pvp.room.privateCreate", jsonObj);

	}









}
