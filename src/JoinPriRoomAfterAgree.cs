/*
 * Handles the button that accepts a private room invite. It hides the invite tip and asks the
 * server whether the room id held in AdminTools still exists. On the reply it either connects to
 * that room's fight server or shows why it can't. The search handler is registered just before the
 * request and removes itself on the first reply. Two helper coroutines report room-full states
 * from CheckEnv.RoomFull and re-enable the button after a second.
 */
using System.Collections;
using UnityEngine;

public class JoinPriRoomAfterAgree : MonoBehaviour
{
    private UIButton m_btn;
    private UILabel m_Tip;

    void Awake()
    {
        m_btn = transform.GetComponent<UIButton>();
        // The tip label is a sibling named tips, reached through the parent.
        m_Tip = transform.parent.FindChild("tips").GetComponent<UILabel>();
    }

    void OnDisable()
    {
    }

    void OnEnable()
    {
        // Each time the panel is shown, the button is made clickable again.
        m_btn.enabled = true;
    }

    public void JoinPriRoom()
    {
        UIMgr.Instance.HideUI(UIMgr.UIType.InviteTip1);

        // The handler is added before the request so the reply is caught; a room id of 0 sends no
        // request.
        MyNet.GameMsgHandler.Instance.AddCustomHandler("gamelogic.room.searchRoom", SearchResultCallback);

        if (AdminTools.Instance.m_TipRoomId == 0)
            return;

        JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
        json.AddField("room_id", AdminTools.Instance.m_TipRoomId);
        MyNet.SocketClient.Instance.RequestAsyn("gamelogic.room.searchRoom", json);
    }

    //server之后返回 查找房间是否存在
    private void SearchResultCallback(int cmd, SimpleJSON.JSONNode json)
    {
        // Removed first, so each reply is handled once whichever branch follows.
        MyNet.GameMsgHandler.Instance.RemoveCustomHandler("gamelogic.room.searchRoom", SearchResultCallback);

        PriResult iPriReuslt = null;
        bool bFound = false;
        if (json.HasField("rooms"))
        {
            SimpleJSON.JSONNode jTemp = json.GetField("rooms");
            //房间存在
            if (jTemp != null && jTemp.type == typeof(SimpleJSON.JSONArray))
            {
                SimpleJSON.JSONNode[] jArray = jTemp.list.ToArray();

                for (int i = 0; i < jArray.Length; i++)
                {
                    // Entries missing any of the five fields are skipped; if several qualify, the
                    // last one overwrites iPriReuslt.
                    if (jArray[i].HasField("room_id") &&
                        jArray[i].HasField("room_name") &&
                        jArray[i].HasField("pattern") &&
                        jArray[i].HasField("host") &&
                        jArray[i].HasField("port"))
                    {
                        bFound = true;
                        int iRoomID = jArray[i].GetField("room_id").n;
                        string RoomName = jArray[i].GetField("room_name").str;
                        int RoomGameType = jArray[i].GetField("pattern").n;
                        string strFightIp = jArray[i].GetField("host").str;
                        int iFightPort = jArray[i].GetField("port").n;
                        iPriReuslt = new PriResult(iRoomID, RoomName, string.Empty, RoomGameType, strFightIp, iFightPort);
                    }
                }
            }
        }

        if (bFound == true)//房间在才去连服务器测试。
        {
            if (iPriReuslt != null)
            {
                // Passes 2 as the second argument, along with the type, id, host and port taken
                // from the entry.
                CheckEnv.Instance.ConnectToFightSvrAfterSearch(iPriReuslt.GameType, 2, iPriReuslt.RoomId,iPriReuslt.m_strFightIp,iPriReuslt.m_iFightPort);
                return;
            }
        }

        //房间已开始游戏
        if (json.HasField("result") && json.GetField("result").n == 1)
        {
            // Reached only when no usable room was found: result 1 means the game has already
            // started, and any other reply is reported as the room no longer existing.
            UIMgr.Instance.HideNetLoading();
            NoticeWindowsController.Instance.ShowTips("该房间已开始游戏，请更换房间或者稍后再试！");
            return;
        }

        //房间不存在
        UIMgr.Instance.HideNetLoading();
        NoticeWindowsController.Instance.ShowTips("该房间已不存在！");

    }

    

    //该房间真的满了，服务器是第一位的
    private IEnumerator InRoomWaitReCall()
    {
        float timec = 0f;
        // Polls every 0.1 s while RoomFull is 0 or 2; once it leaves those values, 11 reports the
        // room as full and 1 the fight server as full.
        while (CheckEnv.Instance.RoomFull == 2 || CheckEnv.Instance.RoomFull == 0)
        {
            yield return new WaitForSeconds(0.1f);
            timec += 0.2f;
            if (timec == 3.0f)
            {
                yield return null;
            }
        }

        if (AdminTools.Instance.GetGameStatus() == APPSTATUS.GAMING)
        {
            yield return null;
        }

        if (CheckEnv.Instance.RoomFull == 11)
        {
            UIMgr.Instance.HideNetLoading();
            NoticeWindowsController.Instance.ShowTips("该房间已满，请更换房间或者稍后再试！");
            yield return null;
        }

        if (CheckEnv.Instance.RoomFull == 1)
        {
            UIMgr.Instance.HideNetLoading();
            NoticeWindowsController.Instance.ShowTips("该对战服务器已满，请更换服务器或者稍后再试！");
            yield return null;
        }
    }
    private IEnumerator MakeBtnFalse()
    {
        yield return new WaitForSeconds(1.0f);

        // After one second the button is clickable again and the tip is hidden.
        m_btn.enabled = true;
        m_Tip.gameObject.SetActive(false);

    }
}
