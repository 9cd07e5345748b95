/*
 * Looks up a private room by the number typed into m_SearchPassword and joins it. SearchById
 * stores the input as the room password, sends searchRoom and shows the loading indicator.
 * SearchResultCallback is registered only while enabled; it hides the indicator, clears both error
 * labels, rebuilds m_ResultList from the rooms array and, if any room is complete, connects to the
 * fight server of the last one found. Otherwise it shows the started-game message when result is
 * 1, or else the no-room label. InRoomWaitReCall polls CheckEnv.RoomFull and shows the matching
 * messages.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using MyNet;

/// <summary>
/// Connection details for one room; the search callback always passes an empty CreatorName.
/// </summary>
public class PriResult
{
    public int RoomId;
	public  string RoomName;
	public  string CreatorName;
    public int GameType;
    public string m_strFightIp;
    public int m_iFightPort;

    public PriResult(int roomId, string roomname, string creatorname, int gametype, string FightIp, int iFightPort)
	{
        RoomId = roomId;
		RoomName = roomname;
		CreatorName = creatorname;
        GameType = gametype;
        m_strFightIp = FightIp;
        m_iFightPort = iFightPort;
	}
}

public class PrivateResultMgr : MonoBehaviour
{
	private GameObject m_SearchObj;
	private GameObject m_ResultObj;

	private List<PriResult> m_ResultList;
    public UIInput m_SearchPassword;

    public LoopSearchPrivate m_LoopSearch;
    public SetResultInfo[] m_SubResultScroll;
    /// <summary>
    /// Replaced in OnEnable by the number of scroll cells.
    /// </summary>
    private int m_iLoopNum = 5; //滚动中显示的节点数
    void Awake()
    {
        // Must run before OnEnable, which activates this Search child.
        m_SearchObj = transform.Find("Search").gameObject;
    }
	void OnEnable()
	{
        m_SearchObj.SetActive(true);
        m_iLoopNum = m_SubResultScroll.Length;
        GameMsgHandler.Instance.AddCustomHandler("gamelogic.room.searchRoom", SearchResultCallback);
	}
    void OnDisable() 
    {
        GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.room.searchRoom", SearchResultCallback);
    }

    /// <summary>
    /// Creates the list on first use and empties it on later calls, so each reply replaces the
    /// earlier results.
    /// </summary>
    private void InitResultList()
    {
        if (null == m_ResultList)
        {
            m_ResultList = new List<PriResult>();
        }
        else
        {
            m_ResultList.Clear();
        }
    }

    void SearchResultCallback(int cmd, JSONNode json)
    {
        UIMgr.Instance.HideNetLoading();
        m_SearchObj.transform.FindChild("bg").transform.FindChild("roomfull").gameObject.SetActive(false);
        m_SearchObj.transform.FindChild("bg").transform.FindChild("noroomid").gameObject.SetActive(false);

        PriResult objResult = null;
        InitResultList();

        bool bFind = false;
        if (json.HasField("rooms"))
        {
            JSONNode jsonRooms = json.GetField("rooms");
            if (null != jsonRooms && jsonRooms.type == typeof(JSONArray))
            {
                JSONNode[] roomArray = jsonRooms.list.ToArray();
                for (int i = 0; i < roomArray.Length; i++)
                {
                    // Entries missing any of these five fields are skipped.
                    if (roomArray[i].HasField("room_id")
                        && roomArray[i].HasField("room_name")
                        && roomArray[i].HasField("pattern")
                        && roomArray[i].HasField("host")
                        && roomArray[i].HasField("port"))
                    {
                        bFind = true;
                        int roomId = roomArray[i].GetField("room_id").n;
                        string roomname = roomArray[i].GetField("room_name").str;
                        int gameType = roomArray[i].GetField("pattern").n;
                        string strFightIp = roomArray[i].GetField("host").str;
                        int iFightPort = roomArray[i].GetField("port").n;
                        objResult = new PriResult(roomId, roomname, string.Empty, gameType, strFightIp, iFightPort);
                        m_ResultList.Add(objResult);
                    }
                }
            }
        }
          
        // When several rooms come back, objResult holds the last complete one, and that is the
        // room joined.
        if (bFind)
        {
            if (null != objResult)
            {
                CheckEnv.Instance.ConnectToFightSvrAfterSearch(objResult.GameType, 2, objResult.RoomId, objResult.m_strFightIp, objResult.m_iFightPort);
            }
            return;
        }
        // With no usable room, result 1 shows the started-game text in the roomfull label; any
        // other reply shows the noroomid label.
        if (json.HasField("result") && json.GetField("result").n == 1)
        {
            m_SearchObj.transform.FindChild("bg").transform.FindChild("roomfull").gameObject.GetComponent<UILabel>().text = "该房间已开始游戏，请更换房间或者稍后再试！";
            m_SearchObj.transform.FindChild("bg").transform.FindChild("roomfull").gameObject.SetActive(true);
        }
        else
        {
            m_SearchObj.transform.FindChild("bg").transform.FindChild("noroomid").gameObject.SetActive(true);
        }
    }

	// 转换到结果界面
	void ChangeToResult()
	{
		m_SearchObj.SetActive(false);
	}
    
    /// <summary>
    /// Maps a list index onto the fixed pool of scroll cells by modulo; with 5 cells, index 7 goes
    /// to cell 2. Indexes past the end of the list are ignored. m_ResultList is created by the
    /// first search reply, so this needs one first.
    /// </summary>
    public void SetResultInfo(int iIndex)
    {
        int iArrayIndex = iIndex % m_iLoopNum;
        if (iIndex >= m_ResultList.Count)
        {
            return;
        }
        m_SubResultScroll[iArrayIndex].SetPrivateResultInfo(iIndex, m_ResultList[iIndex].RoomName, m_ResultList[iIndex].CreatorName, m_ResultList[iIndex].RoomId, m_ResultList[iIndex].GameType, m_ResultList[iIndex].m_strFightIp, m_ResultList[iIndex].m_iFightPort);
    }

	//按ID查找房间
	public void SearchById()
	{
		string room_id = m_SearchPassword.value;
		// An empty entry sends nothing.
		if (room_id.Length == 0)
		{
			return;
		}
        // The typed value is kept as the room password before the request goes out.
        MainPlayerController.Instance.m_strRoomPassword = room_id;
		JSONObject SendJson = new JSONObject(JSONObject.Type.OBJECT);
		SendJson.AddField("room_id", room_id);
        SocketClient.Instance.RequestAsyn("gamelogic.room.searchRoom", SendJson);
		UIMgr.Instance.ShowNetLoading();
	}

    IEnumerator InRoomWaitReCall()
    {
        float timec = 0;
        // States 0 and 2 keep polling every 0.1 seconds.
        while (CheckEnv.Instance.RoomFull == 2 || CheckEnv.Instance.RoomFull == 0)
        {
            yield return new WaitForSeconds(0.1f);
            timec += 0.2f;
            if (timec == 3f)
            {
                UIMgr.Instance.HideNetLoading();
                yield return null;
            }
        }

        // 11 shows the room-full text, 18 only hides the loading indicator, and 1 shows the
        // fight-server-full text. Each yield return null pauses for one frame, and execution then
        // continues to the following checks.
        if (CheckEnv.Instance.RoomFull == 11)
        {
            UIMgr.Instance.HideNetLoading();
            m_SearchObj.transform.FindChild("bg").transform.FindChild("roomfull").gameObject.GetComponent<UILabel>().text = "该房间已满，请更换房间或者稍后再试！";
            m_SearchObj.transform.FindChild("bg").transform.FindChild("roomfull").gameObject.SetActive(true);
            yield return null;
        }

        if (CheckEnv.Instance.RoomFull == 18)
        {
            UIMgr.Instance.HideNetLoading();
            yield return null;
        }

        if (CheckEnv.Instance.RoomFull == 1)
        {
            UIMgr.Instance.HideNetLoading();
            m_SearchObj.transform.FindChild("bg").transform.FindChild("roomfull").gameObject.GetComponent<UILabel>().text = "该对战服务器已满，请更换服务器或者稍后再试！";
            m_SearchObj.transform.FindChild("bg").transform.FindChild("roomfull").gameObject.SetActive(true);
            yield return null;
        }
    }
}
