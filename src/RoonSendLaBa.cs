/*
 * On click, sends the input as a LaBa message, resets the input label and records one LaBa use
 * statistic.
 */
using UnityEngine;

public class RoonSendLaBa : MonoBehaviour
{
    void OnClick()
    {
        RoomChatControl.Instance.m_type = ChatType.ChatLaBa;
        RoomChatControl.Instance.SendData();
        RoomChatControl.Instance.InPutValueNormal();

        GameDataStatistics.Intance.LaBaUseCountData();
    }
}
