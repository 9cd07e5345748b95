/*
 * Fills one row of a private room search result and copies the room id, game type, fight server
 * host and port into the row's ShowWaiting component.
 */
using UnityEngine;

public class SetResultInfo : MonoBehaviour
{
    public UILabel m_SerialLb;
    public UILabel m_RoomNameLb;
    public UILabel m_CreatorNameLb;

    public ShowWaiting m_ShowWaiting;

    public void SetPrivateResultInfo(int iNum, string RoomName, string CreatorName, int iRoomId, int GameType, string strFightIp, int iFightPort)
    {
        // iNum is zero-based, so the row shows it plus one, e.g. 0 displays 1.
        m_SerialLb.text = (iNum + 1).ToString();
        m_RoomNameLb.text = RoomName;
        m_CreatorNameLb.text = CreatorName;
        m_ShowWaiting.m_iRoomId = iRoomId;

        m_ShowWaiting.m_GameType = GameType;
        m_ShowWaiting.m_strFightIp = strFightIp;
        m_ShowWaiting.m_iFightPort = iFightPort;
    }
}
