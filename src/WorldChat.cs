/*
 * Sets the BiaoQingManage chat type to world chat, then calls its ChangeToZongHe switch.
 */
using UnityEngine;

public class WorldChat : MonoBehaviour
{
    public void Click()
    {
        BiaoQingManage.Instance.m_type = ChatType.ChatWorld;
        BiaoQingManage.Instance.ChangeToZongHe();
    }
}
